using UnityEngine;
using Utils;
public class BoardIce : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnMouseDown()
    {
		SoundControl.Singleton.PlayAudioByName("destroy_ice");
        this.gameObject.SetActive(false);
        GameScene.Singleton.TapElementCount();
    }
}
