/*
 * Singleton behind the in-race menu buttons: it forwards navigation to the gameplay controller,
 * pauses by showing the menu and freezing time, and resumes by hiding the menu and restoring time.
 * It also holds the two snow-wind particle systems that the sled registers through SetParticles
 * and that the curve triggers play and stop.
 */
using UnityEngine;

public class GameUIController : SA_Singleton<GameUIController> {
	/// <summary>
	/// The finish particles component polls this flag and clears it.
	/// </summary>
	public bool enableFinishParticles = false;
	public GameObject GameMenu = null;

	ParticleSystem right_snow_wind = null;
    ParticleSystem left_snow_wind = null;

	void OnDestroy()
	{
		Destroy (this);
	}

	public void GoToMainMenu()
	{
		GamePlayController.Instance.GoToMainMenu();
	}

	public void RestartLevel()
	{
		GamePlayController.Instance.RestartLevel();
	}

	public void GoPlay()
    {
        if (SettingsController.Instance.IsActiveCBCamera)
        {
            GamePlayController.Instance.cbCamera.SetActive(true);
        }

        GameMenu.GetComponent<Animator>().SetBool("Visible", false);

        Time.timeScale = 1;
	}

	public void Pause()
	{
        GameMenu.SetActive(true);
		GameMenu.GetComponent<Animator>().SetBool("Visible", true);
        // A time scale of zero halts scaled-time movement until GoPlay sets it back to 1.
        Time.timeScale = 0f;
	}

    /// <summary>
    /// Play snow wind particles
    /// </summary>
    public void PlayRightSnowWind()
    {
        // Both wind fields stay null until SetParticles has run.
        right_snow_wind.Play();
    }

    public void PlayLeftSnowWind()
    {
        left_snow_wind.Play();
    }

    /// <summary>
    /// Stop snow wind particles
    /// </summary>
    public void StopRightSnowWind()
    {
        right_snow_wind.Stop();
    }

    public void StopLeftSnowWind()
    {
        left_snow_wind.Stop();
    }

    /// <summary>
    /// Sets the particles in current instance.
    /// </summary>
    /// <param name="rightParticles">Right particles.</param>
    /// <param name="leftParticles">Left particles.</param>
    public void SetParticles(ParticleSystem rightParticles, ParticleSystem leftParticles)
    {
        right_snow_wind = rightParticles;
        left_snow_wind = leftParticles;
    }
}
