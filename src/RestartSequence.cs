/*
 * Runs a round's timing and its ending. After a 10-second grace period it randomly switches the
 * game to double or half speed for a while and adjusts the music pitch to match. Once
 * InitiateDeathSequence is called, it restores normal speed and shows winner and loser icons if
 * ScoreBoard says the match is ending. It then drops its block, shakes the screen, and either
 * clears the score and loads the ad scene or reloads the current scene. Nothing here runs while
 * PauseScreenHandler reports a pause.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartSequence : MonoBehaviour
{
    public bool deathSequence = false;
    float speedUpTimer;
    public float deathTimer = 1f;
    public float waitTimer = 0.5f;
    public float speedUpTimerMax = 10f;
    public float slowDownTimerMax = 2.5f;
    float noModAtStartTimer = 10f;

    bool playedSound = false;

    public GameObject pauseScriptHolder;

    public GameObject winnerIcon;
    public GameObject loserIcon;

    bool checkedForWinner = false;

    public AudioClip winSound;

    // Use this for initialization
    void Start()
    {
        // Overrides the inspector value, so the block waits 2 s after a death, or 3 s when the
        // match ends.
        deathTimer = 2;
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);

        winnerIcon.SetActive(false);
        loserIcon.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Both timers use scaled time, so they stand still while the pause screen holds timeScale
        // at 0.
        speedUpTimer -= Time.deltaTime;
        noModAtStartTimer -= Time.deltaTime;
        if (!pauseScriptHolder.GetComponent<PauseScreenHandler>().GetIsGamePaused())
        {
            if (noModAtStartTimer < 0)
            {
                // Integer Random.Range excludes its upper bound, so only 9996 to 9999 pass. That
                // is a 4 in 10000 chance per frame for each effect, and if both fire in one frame
                // the slow-down wins.
                if (Random.Range(0, 10000) > 9995)
                {
                    // speedUpTimer counts scaled time, so 10 scaled seconds at scale 2 last about
                    // 5 real seconds; the slow-down's 2.5 at scale 0.5 also lasts about 5.
                    speedUpTimer = speedUpTimerMax;
                    Time.timeScale = 2f;
                    GameObject.FindGameObjectWithTag("GameMusic").GetComponent<AudioSource>().pitch = 1.41418870640035f;
                }

                if (Random.Range(0, 10000) > 9995)
                {
                    speedUpTimer = slowDownTimerMax;
                    Time.timeScale = 0.5f;
                    GameObject.FindGameObjectWithTag("GameMusic").GetComponent<AudioSource>().pitch = 0.7937098088283632f;
                }
            }

            // Runs every frame while the timer is negative, holding the scale at 1 outside a speed
            // effect.
            if (speedUpTimer < 0)
            {
                Time.timeScale = 1;
                GameObject.FindGameObjectWithTag("GameMusic").GetComponent<AudioSource>().pitch = 1f;
            }

            if (deathSequence)
            {
                // Forced every frame so a speed effect cannot change the death timing.
                Time.timeScale = 1;
                speedUpTimer = 0;
                GameObject.FindGameObjectWithTag("GameMusic").GetComponent<AudioSource>().pitch = 1f;

                if (!checkedForWinner)
                {
                    // The winner check runs only once, although deathSequence stays set on every
                    // later frame.
                    checkedForWinner = true;

                    GameObject scoreBoard = GameObject.FindGameObjectWithTag("ScoreBoardTag");
                    if (scoreBoard.GetComponent<ScoreBoard>().AmIAboutToQuit())
                    {
                        // The extra second keeps the winner and loser icons on screen longer
                        // before the block falls.
                        deathTimer += 1f;
                        winnerIcon.SetActive(true);
                        loserIcon.SetActive(true);
                        AudioSource.PlayClipAtPoint(winSound, new Vector3(0, 0, -10));
                        if (!scoreBoard.GetComponent<ScoreBoard>().IfSo_DidLeftWin())
                        {
                            // The icons' default positions show the left player winning; when the
                            // right player won, they move to swapped local positions.
                            winnerIcon.transform.localPosition = new Vector3(193.6f, 32.6f, winnerIcon.transform.localPosition.z);
                            loserIcon.transform.localPosition = new Vector3(-181.7f, 32.6f, loserIcon.transform.localPosition.z);
                        }
                    }
                }

                deathTimer -= Time.deltaTime;
                if (deathTimer < 0)
                {
                    if (transform.position.y <= 0)
                    {
                        if (!playedSound)
                        {
                            GameObject.Find("ScreenShaker").GetComponent<ScreenShake>().SetScreenShake(0.5f);
                            GetComponent<AudioSource>().Play();
                            playedSound = true;
                        }

                        // Clamps overshoot so the block rests exactly at 0 during the wait.
                        transform.position = new Vector3(transform.position.x, 0f, transform.position.z);

                        waitTimer -= Time.deltaTime;
                        if (waitTimer < 0)
                        {
                            GameObject scoreBoard = GameObject.FindGameObjectWithTag("ScoreBoardTag");
                            bool shouldIQuit = scoreBoard.GetComponent<ScoreBoard>().SaveScoreAndShouldIQuit();

                            // True ends the match, so the saved score is cleared before the ad
                            // scene loads; otherwise the same scene reloads for another round.
                            if (shouldIQuit)
                            {
                                scoreBoard.GetComponent<ScoreBoard>().ResetSavedPlayerScore();
                                SceneManager.LoadScene("Scenes/Ad");
                            }
                            else
                            {
                                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                            }
                        }
                    }
                    else
                    {
                        // Falls from its current height at 30 units per second, for example about
                        // 0.43 s from y 13.
                        transform.position = new Vector3(transform.position.x, transform.position.y - 30 * (Time.deltaTime), transform.position.z);
                    }
                }
            }
            else
            {
                if (transform.position.y < 13)
                {
                    // When no death is running, the block rises to 13, taking about 0.43 s from
                    // the starting y of 0.
                    transform.position = new Vector3(transform.position.x, transform.position.y + 30 * (Time.deltaTime), transform.position.z);
                }
            }
        }
    }

    public void InitiateDeathSequence()
    {
        deathSequence = true;
    }
}
