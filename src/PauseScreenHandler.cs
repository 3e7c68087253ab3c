/*
 * Pauses and resumes play from buttons or Escape. Pausing mutes the persistent music, saves the
 * current time scale and sets it to 0; resuming restores both. The main-menu button restores
 * normal speed, pitch and volume before starting the block exit. RestartSequence reads
 * GetIsGamePaused to hold off its own time-scale changes.
 */
using UnityEngine;

public class PauseScreenHandler : MonoBehaviour
{

    public GameObject pauseMenu;

    public AudioClip pressSound;

    public GameObject blockTransition;

    bool isPaused = false;
    /// <summary>
    /// Saved on pause so that resuming brings back a doubled or halved scale set by RestartSequence
    /// rather than always 1.
    /// </summary>
    float previousTimeScale = 1;

    // Use this for initialization
    void Start()
    {
        pauseMenu.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isPaused)
            {
                OnPauseClick();
            }
            else
            {
                OnResumeClick();
            }
        }
    }

    public void OnPauseClick()
    {
        if (!isPaused)
        {
            // turn off music if try to pause
            GameObject.Find("MusicHolder").GetComponent<DontDestroyMan>().SetVolume(0);

            AudioSource.PlayClipAtPoint(pressSound, new Vector3(0, 0, -10));

            isPaused = true;

            previousTimeScale = Time.timeScale;
            Time.timeScale = 0;
            pauseMenu.SetActive(true);
        }
    }

    public void OnResumeClick()
    {
        // turn music back on if press this
        GameObject.Find("MusicHolder").GetComponent<DontDestroyMan>().SetVolumeToDefault();

        AudioSource.PlayClipAtPoint(pressSound, new Vector3(0, 0, -10));

        isPaused = false;

        Time.timeScale = previousTimeScale;

        pauseMenu.SetActive(false);
    }

    public void OnMainMenuClick()
    {
        // Resets the pitch that RestartSequence changes during its speed effects.
        GameObject.FindGameObjectWithTag("GameMusic").GetComponent<AudioSource>().pitch = 1.0f;

        // turn music back on if press this
        GameObject.Find("MusicHolder").GetComponent<DontDestroyMan>().SetVolumeToDefault();

        AudioSource.PlayClipAtPoint(pressSound, new Vector3(0, 0, -10));

        // The scale must be nonzero here: the block transition moves by Time.deltaTime, so at
        // scale 0 it would never fall.
        Time.timeScale = 1;

        blockTransition.GetComponent<BlockTransitionHandler>().exitingScreen = true;
    }

    public bool GetIsGamePaused()
    {
        return isPaused;
    }
}
