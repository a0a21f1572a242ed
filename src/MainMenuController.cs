/*
 * Drives the main menu. It mirrors the sound and music settings into toggles, and it opens one
 * panel at a time together with a backdrop button. It also starts the race. Picking phone controls
 * loads the track at once. Picking CB controls hides the menu and shows five countdown sprites 1.5
 * seconds apart before loading. Setting changes are written to the settings singleton, which
 * persists across scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour 
{
	public GameObject info_panel = null;
    public GameObject settings_panel = null;
    public GameObject controls_panel = null;
    public GameObject menu_panel = null;
    public GameObject fake_button = null;

    public Toggle sound;
    public Toggle music;
    public Image image = null;

    public Sprite []timerSprites;

    private ShareController shareController = null;
    /// <summary>
    /// Holds the panel opened by the last Show method; ShowUI and HideUI act on it, so one of those
    /// Show methods must run first.
    /// </summary>
    private GameObject open_panel = null;

    void Awake()
    {
        shareController = this.gameObject.GetComponent<ShareController>();
        // The toggles are read from the settings here, so the menu shows values kept across scene
        // loads.
        sound.isOn = SettingsController.Instance.IsActiveSound;
        music.isOn = SettingsController.Instance.IsActiveMusic;

        menu_panel.SetActive(true);
    }
  	
	void OnDestroy()
    {
        Destroy(this);
    }

	public void ShowSettings()
	{
		// Remembered so that HideUI closes the same panel.
		open_panel = settings_panel;
        ShowUI();
	}

	public void ShowTutorialInfo()
	{
		open_panel = info_panel;
        ShowUI();
	}

    public void ShowControlsPanel()
    {
        open_panel = controls_panel;
        ShowUI();
    }

    public void ShowUI()
    {
        open_panel.SetActive(true);
        // The backdrop button appears and disappears together with the panel.
        fake_button.SetActive(true);
    }

    public void HideUI()
    {
        open_panel.SetActive(false);
        fake_button.SetActive(false);
    }

    public void RedirectToTribeSite()
    {
        Application.OpenURL("http://www.studio.example");
    }

    public void DisableCB()
    {
        SettingsController.Instance.IsActiveCBCamera = false;
    }

    public void EnableCB()
    {
        SettingsController.Instance.IsActiveCBCamera = true;
    }

    public void ChangeSoundState()
    {
        // Flips the stored flag, then syncs the toggle to the new value.
        SettingsController.Instance.IsActiveSound = SettingsController.Instance.IsActiveSound ? false : true;
        sound.isOn = SettingsController.Instance.IsActiveSound;
    }

    public void ChangeMusicState()
    {
        SettingsController.Instance.IsActiveMusic = SettingsController.Instance.IsActiveMusic ? false : true;
        music.isOn = SettingsController.Instance.IsActiveMusic;
        // Applies the new flag to the main theme that is already playing.
        SettingsController.Instance.ChangeStateMusic();
    }

    public void ChangeControlsPhoneState()
    {
        if (SettingsController.Instance.IsActiveCBCamera)
        {
            SettingsController.Instance.IsActiveCBCamera = false;
        }

        PrepareToStartRace(false);
    }

    public void ChangeControlsCBState()
    {
        if (!SettingsController.Instance.IsActiveCBCamera)
        {
            SettingsController.Instance.IsActiveCBCamera = true;
        }

        PrepareToStartRace(true);
    }

    /// <summary>
    /// Facebook screenshot share
    /// </summary>
    public void FacebookShare()
	{
        shareController.ShareScreehshot();

    }

    /// <summary>
    /// Prepares to start race dpeneds on camera type and controls type.
    /// </summary>
    /// <param name="isCBCamera">If set to <c>true</c> is cb camera.</param>
    private void PrepareToStartRace(bool isCBCamera)
    {
        // Closes whichever panel is currently open.
        HideUI();
       
        if (isCBCamera)
        {
            menu_panel.SetActive(false);
            image.enabled = true;

            // The coroutine is started by name, so it must keep the name WaitTime.
            StartCoroutine("WaitTime");
        }
        else
        {
            Application.LoadLevel("Track");
        }

    }

    /// <summary>
    /// Show the countdown sprites before switching to track scene
    /// </summary>
    private IEnumerator WaitTime()
    {
        // Each pass waits 1.5 scaled seconds and then shows sprite i. So timerSprites needs at
        // least 5 entries, and the track loads about 7.5 seconds after the call.
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(1.5f);
            image.sprite = timerSprites[i];
        }

        Application.LoadLevel("Track");
    }
}
