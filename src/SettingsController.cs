/*
 * Singleton holding the camera, sound and music switches. Its object survives scene loads, so the
 * values set in the menu carry into the track. On Start it adds an audio source with the main
 * theme and loops it if music is on. ChangeStateMusic later stops or replays the theme to match
 * the flag.
 */
using UnityEngine;

public class SettingsController : SA_Singleton<SettingsController> 
{
    public bool IsActiveCBCamera
    {
        get { return _isActiveCBCamera; }
        set { _isActiveCBCamera = value; }
    }

    public bool IsActiveSound
    {
        get { return _isActiveSound; }
        set { _isActiveSound = value; }
    }

    public bool IsActiveMusic
    {
        get { return _isActiveMusic; }
        set { _isActiveMusic = value; }
    }

    private bool _isActiveCBCamera = false;
    /// <summary>
    /// Sound and music default to on; the CB camera defaults to off.
    /// </summary>
    private bool _isActiveSound = true;
    private bool _isActiveMusic = true;
    private AudioSource mainTheme;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start () 
    {
        this.gameObject.AddComponent<AudioSource>();
        mainTheme = this.gameObject.GetComponent<AudioSource>();
        mainTheme.clip = ResourcesManager.LoadMusic();
        if (IsActiveMusic)
        {
            mainTheme.loop = true;
            mainTheme.Play();
        }
    }

    public void ChangeStateMusic()
    {
        if (!IsActiveMusic)
        {
            mainTheme.Stop();
        }
        else
        {
            mainTheme.Play();
        }
    }
}
