/*
 * Animates the finish character and ends the level as a loss when a Block-tagged body hits it
 * while the game is running. SetRoleState, also called by Hero, picks the animation: 0 is the
 * People1 entry in animStr, 1 is People2 and 2 is People3. Update sends the animator back to state
 * 0 once the chosen clip has played through. The loss is reported to GameScene 1.2 seconds after
 * the hit.
 */
using UnityEngine;
using Utils;
/// <summary>
/// 胜利的角色表现
/// </summary>
public class FinshRole : MonoBehaviour {

    private Animator anim;
    private AnimatorStateInfo info;
    private string[] animStr = {  "People1", "People2", "People3"  };
    private bool isFinsh;
    private int state;
    void Start () {
        state = 0;
        isFinsh = false;
        anim = GetComponent<Animator>();
    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        // isFinsh ensures that only the first qualifying hit triggers the loss sequence.
        if (!GameScene.Singleton.isGameOver() &&collision.gameObject.CompareTag("Block") && !isFinsh)
        {
            isFinsh = true;
            SoundControl.Singleton.PlayAudioByName("fail");
            SetRoleState(2);
            GameScene.Singleton.SetGameOver(true);
            Invoke("GameFall", 1.2f);
        }
    }
    void GameFall()
    {
        GameScene.Singleton.GameSuccess(false);
    }

    /// <summary>
    /// _state must be 0, 1 or 2, because Update uses it to index animStr.
    /// </summary>
    public void SetRoleState(int _state)
    {
        state = _state;
        anim.SetInteger("state", _state);
    }

    // Update is called once per frame
    void Update () {
        info = anim.GetCurrentAnimatorStateInfo(0);
        string indexType = "Base Layer." + animStr[state];
        if (info.normalizedTime >= 1.0f && info.IsName(indexType))
        {
            // Only the animator parameter is reset. The state field keeps its value, so later
            // frames keep checking the same clip name.
            anim.SetInteger("state",0);
        }
    }
}
