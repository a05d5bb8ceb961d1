/*
 * PlayEffect hides the star by deactivating its whole object.
 */
using UnityEngine;

// 关卡里的星星：被英雄碰到后消失，只算一次
public class Star : MonoBehaviour
{
    public void PlayEffect()
    {
        this.gameObject.SetActive(false);
    }
}
