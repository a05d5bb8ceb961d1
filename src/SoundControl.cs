/*
 * Keeps one audio object alive across scenes. It holds a looping music source that can be switched
 * on and off and plays fire-and-forget sound effects, both loaded by name from Resources/Sounds.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour
{

    private static SoundControl m_Singleton;
    public AudioSource audiosource;
    private bool isSound = true;

    void Awake()
    {
        // Any later copy, such as one from reloading a scene that contains this object, destroys
        // itself, so the first instance and its music survive.
        if (m_Singleton != null)
        {
            Destroy(this.gameObject);
            return;
        }
        m_Singleton = this;
        audiosource = this.gameObject.AddComponent<AudioSource>();
        audiosource.playOnAwake = false;
        DontDestroyOnLoad(this.gameObject);
    }

    public static SoundControl Singleton
    {
        get { return m_Singleton; }
    }

    public void SetSoundEnabled(bool flag)
    {
        isSound = flag;
        if (isSound)
        {
            // Turning sound back on restarts whatever clip is assigned. Turning it off stops the
            // music, and isSound then blocks new effects and music.
            this.audiosource.Play();
        }
        else
        {
            this.audiosource.Stop();
        }
    }

    public void PlayAudioByName(string name)
    {
        if(isSound)
        {
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Sounds/" + name), Camera.main.transform.position);
        }
    }
    
    public bool IsMusicPlaying()
    {
        return audiosource.isPlaying;
    }

    public void PlayMusicByName(string name)
    {
        if (isSound)
        {
            AudioClip clip= Resources.Load<AudioClip>("Sounds/" + name);
            if (audiosource.isPlaying)
                audiosource.Stop();
            audiosource.clip = clip;
            audiosource.loop = true;
            audiosource.Play();
        }
    }
}
