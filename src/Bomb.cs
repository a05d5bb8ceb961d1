/*
 * Tap-triggered bomb: a click plays a sound, vibrates, starts the explosion animation, pushes
 * nearby bodies away at once and reports the tap to GameScene. GetBombAllForObject gathers targets
 * from the children of Hero, Board and the bomb's own parent. BombToGameObject then overwrites
 * each target's velocity. Update hides the bomb after the Bomb_2 animator state has played through
 * once.
 */
using System.Collections;
using UnityEngine;
using Utils;
public class Bomb : MonoBehaviour {

    private Animator anim;
    private AnimatorStateInfo info;
    // 范围大小
    [SerializeField]
    protected Vector3 m_RangeSize = new Vector3(0.5f, 0.5f, 0);
    // 范围偏移
    [SerializeField]
    protected Vector3 m_RangeOffset = new Vector3(0, 0, 0);
    // 是否显示范围框
    public bool m_Smart = true;
    
    public float BombForce = 4;

    void Start ()
    {
        // Requires a child named Bomb that carries an Animator, because Update reads anim every
        // frame.
        anim = gameObject.transform.Find("Bomb").gameObject.GetComponent<Animator>();
    }
    void Update()
    {
        info = anim.GetCurrentAnimatorStateInfo(0);
        // normalizedTime reaches 1 at the end of the first pass through Bomb_2, so the bomb
        // vanishes as soon as that clip has played once.
        if (info.normalizedTime >= 1.0f && info.IsName("Base Layer.Bomb_2"))
        {
            anim.SetBool("isBomb", false);
            this.gameObject.SetActive(false);
        }
    }
    // 开始动画
    void OnMouseDown ()
    {
        SoundControl.Singleton.PlayAudioByName("bomb");
        Vibrator.Singleton.setVibrator();
        anim.SetBool("isBomb",true);
        // The push happens on the click itself, not when the animation ends.
        BombBomb();
        GameScene.Singleton.TapElementCount();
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
        float distance = Vector3.Distance(obj.transform.position, this.transform.position);
        // Only m_RangeSize.x is used, as a radius of x/2 around the bomb's position. m_RangeOffset
        // and the y size change only the gizmo. The default 0.5 gives a radius of 0.25.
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
        // Expects the bomb to sit under a blocks container whose parent also has children named
        // Board and Hero. The bomb is itself a child of blocks, so it is listed too if it has a
        // Rigidbody2D.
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

        // 遍历Blocks(砖块)
        foreach (Transform o in blocks.transform)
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
        float distance = Vector3.Distance(gameObj.transform.position, this.transform.position);
        Vector3 vt = this.transform.position - gameObj.transform.position;
        vt = vt.normalized;
        // The direction points from the bomb to the target and is scaled by BombForce times the
        // distance left to the edge, so closer bodies fly faster. With a radius of 0.25 and a
        // force of 4, a body 0.05 away gets speed 4 × 0.2 = 0.8, and a body on the edge gets 0. A
        // body at the bomb's exact position has a zero direction and is stopped.
        vt = vt * (-BombForce) * (m_RangeSize.x/2-distance);
        vt = new Vector3(vt.x, vt.y, 0);
        if (gameObj.GetComponent<Rigidbody2D>())
        {
            gameObj.GetComponent<Rigidbody2D>().velocity = vt;
        }
        // Vibrates once for each pushed body, on top of the vibration in OnMouseDown.
        Vibrator.Singleton.setVibrator();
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
