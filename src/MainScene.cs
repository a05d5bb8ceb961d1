/*
 * Runs the title screen. Start restores the saved audio and vibration settings, updates the on/off
 * icons, loads ads with a banner and logs flow step 1. The toggle buttons flip the persisted value
 * and reapply it; StartGame loads "Scene1" and SelectLevel loads "BigLevelScene" through
 * rawIamgeControl.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/**
游戏主场景控制
 */
public class MainScene : MonoBehaviour
{
	public RawIamgeControl rawIamgeControl;
	public GameObject audioOpen;
	public GameObject audioClose;
	public GameObject vibratOpen;
	public GameObject vibratClose;
	
	
	private static MainScene m_Singleton;
	void Start()
	{
		Debug.Log("MainScene");
		Debug.Log("SaveGameData.GetNewHandData(1): "+SaveGameData.GetNewHandData(1));
		// Reapplying writes the same value back to SaveGameData and requests main music.
		SetAudioEnabled(SaveGameData.GetAudioData());
		SetVibratEnabled(SaveGameData.GetVibratData());
		InitAd();
		StatGame.Singleton.SetNewHand(1, "GameFlow_Step_1_MainInit");
	}
	void InitAd()
	{
		DOGlobalAD.Singleton.LoadAllAd();
		DOGlobalAD.Singleton.ShowBannerAd();
	}
	// 音频button
    public void SetAudioButton()
    {
        SoundControl.Singleton.PlayAudioByName("click");
        // The toggle starts from the saved value, not from which icon is active.
        bool flag = !SaveGameData.GetAudioData();
        SetAudioEnabled(flag);
		StatGame.Singleton.SetEvent("MainScene_SetAudio", "flag: " + flag);
    }
	// 音频开关
	public void SetAudioEnabled(bool flag){
		// Exactly one of the open/close icons is active afterwards.
		if (flag)
		{
			audioOpen.SetActive(true);
			audioClose.SetActive(false);
		}else{
			audioOpen.SetActive(false);
			audioClose.SetActive(true);
		}
		// Music is requested on every call, before the sound flag is applied for the new setting.
		SoundControl.Singleton.PlayMusicByName("main_music");
		SaveGameData.SetAudioData(flag);
		SoundControl.Singleton.SetSoundEnabled(flag);
	}
	// 设置震动
    public void SetVibratButton()
    {
        SoundControl.Singleton.PlayAudioByName("click");
        // Same pattern as audio: invert the saved value, then apply and persist it.
        bool flag = !SaveGameData.GetVibratData();
        SetVibratEnabled(flag);
		StatGame.Singleton.SetEvent("MainScene_SetVibrat", "flag: " + flag);
    }
	// 设置震动开关
	public void SetVibratEnabled(bool flag)
	{
		if (flag)
		{
			vibratOpen.SetActive(true);
			vibratClose.SetActive(false);
		}
		else
		{
			vibratOpen.SetActive(false);
			vibratClose.SetActive(true);
		}
		// The setting is persisted before the vibrator is told, so both agree after each call.
		SaveGameData.SetVibratData(flag);
		Utils.Vibrator.Singleton.SetVibratorEnabled(flag);
	}

	// Update is called once per frame
	void Update()
	{
	}
	// 开始游戏
	public void StartGame()
	{
		// The scene load is requested first and the start sound plays after it.
		rawIamgeControl.LoadSceneForName("Scene1");
        SoundControl.Singleton.PlayAudioByName("start_game");
		StatGame.Singleton.SetEvent("MainScene_StartGame", "StartGame");
		StatGame.Singleton.SetNewHand(2, "GameFlow_Step_2_StartGame");
	}
	// 选择关卡
	public void SelectLevel()
	{
		SoundControl.Singleton.PlayAudioByName("click");
		rawIamgeControl.LoadSceneForName("BigLevelScene");
		StatGame.Singleton.SetEvent("MainScene_SelectLevel", "SelectLevel");
	}
	void Awake()
	{

		// A later duplicate destroys its own GameObject and keeps the existing Singleton.
		if (m_Singleton != null)
		{
			Destroy(this.gameObject);
			return;
		}
		m_Singleton = this;
	}
	void OnDestroy()
	{
		Debug.Log("destroy");
	}
	public static MainScene Singleton
	{
		get
		{
			return m_Singleton;
		}
	}

	/// <summary>
	/// Only focus gain is forwarded to DOGlobalAD.
	/// </summary>
	void OnApplicationFocus(bool hasFocus)
	{
		if(hasFocus)
		{
			DOGlobalAD.Singleton.ApplicationFocus();
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{ 
		// Only the start of a pause is forwarded; resuming is not.
		if(pauseStatus)
		{
			DOGlobalAD.Singleton.ApplicationPause();
		}
	}
}
