/*
 * Handles the player piece's outcome through physics contacts. Touching a Finish-tagged object
 * launches the hero away, puts the finish character in its win pose, plays a random win sound and
 * ends the game. Touching a Block before finishing sets the lose pose instead. Either way,
 * GameScene gets the result 1.2 seconds later through a name-based Invoke. Stars count only while
 * the game runs and before the finish. Once the hero moves fast enough, it asks GameScene to hide
 * its hints.
 */
using UnityEngine;
using Utils;
public class Hero : MonoBehaviour {

    Rigidbody2D rb;
    private Vector2 moveVector = new Vector2(0.5f, 0.5f);
    private bool isFinsh;
    private FinshRole finshRole;

    private string winsound;

    private bool isMove;

    public bool GetTapTap()
    {
        return false;
    }

    void Start () {
        rb = GetComponent<Rigidbody2D>();
        isFinsh = false;
        // Expects a sibling of the hero's parent named Finishs with a child Finish that carries a
        // FinshRole.
        finshRole = transform.parent.parent.Find("Finishs").Find("Finish").GetComponent<FinshRole>();
        // The integer Random.Range excludes its upper bound, so the sound is win1, win2 or win3.
        winsound = "win" + Random.Range(1,4);
        isMove = false;
    }
	
	// Update is called once per frame
	void Update () {

    }

    void FixedUpdate()
    {
        // A squared speed of at least 1 means a speed of at least 1 unit per second.
        if (rb.velocity.sqrMagnitude >= 1.0f)
        {
            StartMove();
        }
    }

    void StartMove()
    {
        // isMove becomes true only once HideAllHint returns true. Until then the request repeats
        // on every fast physics step.
        if (!isMove && GameScene.Singleton.HideAllHint())
        {
            isMove = true;
        }
    }

    void OnRectTransformDimensionsChange()
    {
        StartMove();
    }

    void OnCollisionEnter2D (Collision2D collision)
    {
        if (!GameScene.Singleton.isGameOver())
        {
            if (collision.gameObject.CompareTag("Finish"))
            {
                isFinsh = true;
                Vector3 vt = transform.position - collision.gameObject.transform.position;
                vt = vt.normalized;
                // The bounce points from the finish to the hero, lifted by 0.2 and scaled by 8.
                // Example: a hero directly left of the finish gives (-1, 0), then (-1, 0.2), then
                // a velocity of (-8, 1.6).
                vt.y = vt.y + 0.2f;
                vt = vt * 8;
                vt = new Vector3(vt.x, vt.y, 0);
                gameObject.GetComponent<Rigidbody2D>().velocity = vt;
                finshRole.SetRoleState(1);
                Vibrate();
                SoundControl.Singleton.PlayAudioByName(winsound);
                GameScene.Singleton.SetGameOver(true);
                Invoke("GameSuccess", 1.2f);
            }

            // isFinsh keeps a Block contact after reaching the finish from turning the win into a
            // loss. SetGameOver in the finish branch blocks later contacts anyway.
            if (collision.gameObject.CompareTag("Block") && !isFinsh)
            {
                GameScene.Singleton.SetGameOver(true);
                SoundControl.Singleton.PlayAudioByName("fail");
                finshRole.SetRoleState(2);
                Invoke("GameFall", 1.2f);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!GameScene.Singleton.isGameOver())
        {
            if (collision.gameObject.CompareTag("Star") && !isFinsh)
            {
                Debug.Log(collision.gameObject);
                collision.gameObject.GetComponent<Star>().PlayEffect();
                GetStar();
            }
        }
    }

    void GetStar()
    {
        Vibrate();
        GameScene.Singleton.SetStarAdd();
    }

    void GameSuccess()
    {
        GameScene.Singleton.GameSuccess(true);
        Debug.Log("GameSuccess");
    }

    void GameFall()
    {
        GameScene.Singleton.GameSuccess(false);
    }

    void Vibrate()
    {
        Vibrator.Singleton.setVibrator();
    }
    void OnMouseDown()
    {
    }
}
