/*
 * Moves a covering block vertically to hide scene changes. At y 0 it covers the screen, and while
 * idle it rises at 30 units per second up to y 13. When exitingScreen is set, it falls back to 0,
 * shakes the screen, plays its sound once and waits waitTimer seconds. It then loads
 * nameOfExitScene, or, with triggerAdInstead, sends one analytics event and either shows an ad and
 * loads the title scene or, when no ad is ready, moves blinkAd into view. CreateAd and
 * PauseScreenHandler drive it by setting its public fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class BlockTransitionHandler : MonoBehaviour
{
    public bool exitingScreen = false;
    public string nameOfExitScene; // ignored when triggerAdInstead is true
    public bool triggerAdInstead = false;
    public float waitTimer = 0.5f;
    public GameObject blinkAd;

    private bool playedSound = false;
    private bool sentAdMetrics = false;

    // Use this for initialization
    void Start()
    {
        // Starting at 0 makes the scene open covered; the rise then reveals it in about 13/30 ≈
        // 0.43 s.
        transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        if (exitingScreen)
        {
            if (transform.position.y <= 0)
            {
                if (!playedSound)
                {
                    GameObject.Find("ScreenShaker").GetComponent<ScreenShake>().SetScreenShake(0.5f);
                    GetComponent<AudioSource>().Play();
                    playedSound = true;
                }

                // Clamps any overshoot from the last 30 * deltaTime step so the block rests
                // exactly at 0 during the wait.
                transform.position = new Vector3(transform.position.x, 0f, transform.position.z);

                waitTimer -= Time.deltaTime;
                if (waitTimer < 0)
                {
                    if (!triggerAdInstead)
                    {
                        SceneManager.LoadScene(nameOfExitScene);
                    }
                    else
                    {
                        Dictionary<string, object> parameters = new Dictionary<string, object>
                        {
                            { "watchedAd", true }
                        };

                        // Sent once, though this branch runs every frame the BlinkAd is shown.
                        if (!sentAdMetrics)
                        {
                            Analytics.CustomEvent("AdWatchMetrics", parameters);
                            sentAdMetrics = true;
                        }

                        if (Advertisement.IsReady())
                        {
                            Advertisement.Show();
                            SceneManager.LoadScene("Scenes/TitleScreen");
                        }
                        else
                        {
                            // Placing blinkAd at the origin brings it on screen, and
                            // PositionButtons also resets the camera size changed by ScaleToWidth.
                            blinkAd.transform.position = new Vector3(0, 0);
                            blinkAd.GetComponent<BlinkAdHandler>().PositionButtons();
                        }
                    }
                }
            }
            else
            {
                // From the idle height of 13 the fall takes about 0.43 s; CreateAd shortens it by
                // first setting the height to 7 or 5.
                transform.position = new Vector3(transform.position.x, transform.position.y - 30 * (Time.deltaTime), transform.position.z);
            }
        }
        else
        {
            if (transform.position.y < 13)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + 30 * (Time.deltaTime), transform.position.z);
            }
        }
    }

    /// <summary>
    /// Teleports the block vertically; CreateAd uses it to choose where the exit fall starts.
    /// </summary>
    public void DebugSetAtHeight(float height)
    {
        transform.position = new Vector3(transform.position.x, height, transform.position.z);
    }
}
