/*
 * Toggleable fan that repeatedly pushes nearby bodies. Each click flips isOpen, mirrors it into
 * the animator's isBomb flag, and either starts calling BombBomb every 0.1 seconds or cancels it.
 * Each call gathers Rigidbody2D children of the Hero and Board containers within half of
 * m_RangeSize.x. It then gives each one a fixed-size impulse pointing away from the fan. Unlike
 * the bombs, blocks are not affected and the fan never deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utils;
public class Fan : MonoBehaviour {

    private Animator anim;
    private AnimatorStateInfo info;
    // 范围大小
    [SerializeField]
    protected Vector3 m_RangeSize = new Vector3(4f, 4f, 0);
    // 范围偏移
    [SerializeField]
    protected Vector3 m_RangeOffset = new Vector3(0, 0, 0);
    // 是否显示范围框
    public bool m_Smart = true;

    public float BombForce = 4;

    private bool isOpen;
    void Start()
    {
        anim = gameObject.transform.Find("Bomb").gameObject.GetComponent<Animator>();
        isOpen = false;
    }
    void Update()
    {
        
    }

    IEnumerator fan()
    {
        for (int i = 0; i < 15; i++)
        {
            Debug.Log("FAN");
            BombBomb();
            yield return null;
        }
    }
    // 开始动画
    void OnMouseDown()
    {
        SoundControl.Singleton.PlayAudioByName("wind_release");
        Vibrator.Singleton.setVibrator();
        isOpen = !isOpen;
        if(isOpen == true)
        {
            // The first push happens at once, then one every 0.1 seconds while the fan stays open.
            // BombBomb is found by its string name.
            InvokeRepeating("BombBomb", 0.0f, 0.1f);
        }
        else
        {
            // Cancels every pending Invoke on this component, not only the repeating push.
            CancelInvoke();
        }
        anim.SetBool("isBomb", isOpen);
    }
    // 尝试炸掉周围物体
    void BombBomb()
    {
        ArrayList bombList = GetBombAllForObject();
        for (int i = 0; i < bombList.Count; i++)
        {
            GameObject _bombObj = (GameObject)bombList[i];
            BombToGameObject(_bombObj);
        }
    }
    // 是否是炸弹范围
    bool IsBombArea(GameObject obj)
    {
        // Vector2.Distance drops z, so only the x–y distance is compared against the radius.
        float distance = Vector2.Distance(obj.transform.position, this.transform.position);
        if (distance <= m_RangeSize.x / 2)
        {
            return true;
        }
        return false;
    }

    // 获取炸弹可以炸掉的所有物体
    ArrayList GetBombAllForObject()
    {
        ArrayList _list = new ArrayList(100);
        // The fan must sit under a container whose parent has children named Board and Hero. Only
        // those two containers are searched.
        GameObject blocks = this.gameObject.transform.parent.gameObject;
        GameObject items = blocks.transform.parent.gameObject;
        GameObject board = items.transform.Find("Board").gameObject;
        GameObject hero = items.transform.Find("Hero").gameObject;
        //遍历heros
        foreach (Transform o in hero.gameObject.transform)
        {
            // 是否是刚性物体
            if (o.gameObject.GetComponent<Rigidbody2D>())
            {
                if (IsBombArea(o.gameObject))
                {
                    _list.Add(o.gameObject);
                }
            }
        }
        // 遍历Board(板子)
        foreach (Transform o in board.transform)
        {
            // 是否是刚性物体
            if (o.gameObject.GetComponent<Rigidbody2D>())
            {
                if (IsBombArea(o.gameObject))
                {
                    _list.Add(o.gameObject);
                }
            }
        }
        return _list;
    }

    void BombToGameObject(GameObject gameObj)
    {
        Vector3 vt = this.transform.position - gameObj.transform.position;
        vt = vt.normalized;
        // The impulse has magnitude BombForce whatever the distance, for example 4 units away from
        // the fan. Because it is added each tick, a body in range keeps accelerating. A body at
        // the fan's exact position gets a zero direction and no push.
        vt *= -BombForce;
        Debug.Log(vt);
        
        if (gameObj.GetComponent<Rigidbody2D>())
        {
            gameObj.GetComponent<Rigidbody2D>().AddForce(vt, ForceMode2D.Impulse);
        }
       
    }

    // 绘制显示物体
    void OnDrawGizmos()
    {
        if (m_Smart == true)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(transform.position + m_RangeOffset, m_RangeSize);
        }
    }
}
