/*
 * Drives a choice between an ad button and a spare button; Escape also triggers the spare path
 * until either is used. Each path reports Play Games progress when a user is signed in, moves both
 * buttons off screen and starts a BlockTransitionHandler exit. The ad path sets triggerAdInstead
 * so the block ends in an ad. The spare path lets the block load its configured exit scene and
 * sends a watchedAd false analytics event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using GooglePlayGames;

public class CreateAd : MonoBehaviour
{
    public GameObject spareButton;
    public GameObject adButton;
    public GameObject blockTransition;
    public AudioClip pressSound;

    /// <summary>
    /// Cleared by both handlers, so Escape cannot fire the spare path after a choice is made.
    /// </summary>
    private bool hasNotTriggeredAd = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (hasNotTriggeredAd && Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickSpare();
        }
    }

    public void OnClick()
    {
        // Progress and events are only reported for a signed-in user, and the empty callbacks
        // ignore the outcome.
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_1", 100.0f, (bool success) => { });
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_2", 1, (bool success) => { });
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_3", 1, (bool success) => { });
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_4", 1, (bool success) => { });
            PlayGamesPlatform.Instance.Events.IncrementEvent("EVENT_ID_1", 1);
        }

        hasNotTriggeredAd = false;
        AudioSource.PlayClipAtPoint(pressSound, new Vector3(0, 0, -10));
        print("you should be watching ads now!");

        // Starting the fall at 7 instead of the idle 13 shortens the drop to about 7/30 ≈ 0.23 s
        // before the block's waitTimer runs.
        blockTransition.GetComponent<BlockTransitionHandler>().DebugSetAtHeight(7);
        // With this flag set, the block itself sends the watchedAd true event once its wait ends.
        blockTransition.GetComponent<BlockTransitionHandler>().triggerAdInstead = true;

        blockTransition.GetComponent<BlockTransitionHandler>().exitingScreen = true;

        // Moving both buttons to y -20 takes them off screen so neither can be pressed again; the
        // x comes from this object's transform.
        spareButton.transform.position = new Vector3(transform.position.x, -20, transform.position.z);
        adButton.transform.position = new Vector3(transform.position.x, -20, transform.position.z);
    }

    public void OnClickSpare()
    {

        if (Social.localUser.authenticated)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_5", 100.0f, (bool success) => { });
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_6", 1, (bool success) => { });
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_7", 1, (bool success) => { });
            PlayGamesPlatform.Instance.Events.IncrementEvent("EVENT_ID_2", 1);
        }

        hasNotTriggeredAd = false;
        AudioSource.PlayClipAtPoint(pressSound, new Vector3(0, 0, -10));
        print("sending analytics");

        // Height 5 gives a fall of about 5/30 ≈ 0.17 s.
        blockTransition.GetComponent<BlockTransitionHandler>().DebugSetAtHeight(5);
        blockTransition.GetComponent<BlockTransitionHandler>().triggerAdInstead = false;

        blockTransition.GetComponent<BlockTransitionHandler>().exitingScreen = true;

        spareButton.transform.position = new Vector3(transform.position.x, -20, transform.position.z);
        adButton.transform.position = new Vector3(transform.position.x, -20, transform.position.z);

        Dictionary<string, object> parameters = new Dictionary<string, object>
        {
            { "watchedAd", false }
        };

        // Sent on each call, whereas BlockTransitionHandler limits the ad path's event to once.
        Analytics.CustomEvent("AdWatchMetrics", parameters);

    }
}
