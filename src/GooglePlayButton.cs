/*
 * Handles one Play Games button. At start it shows either the sign-in icon or the achievements
 * icon, depending on whether a user is authenticated. A click signs in, swapping the icons and
 * playing a success or failure sound, or opens the achievements UI when a user is already signed
 * in.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class GooglePlayButton : MonoBehaviour
{
    public AudioClip successSound;
    public AudioClip failureSound;
    public bool loggedIn = false;

    public GameObject googleGamesIcon;
    public GameObject acheivementsIcon;

    const float FontSizeMult = 0.05f;

    // Use this for initialization
    void Start()
    {
        PlayGamesPlatform.Activate();
        if (Social.localUser.authenticated)
        {
            googleGamesIcon.SetActive(false);
        }
        else
        {
            acheivementsIcon.SetActive(false);
        }
    }

    public void OnGoogleClick()
    {
        PlayGamesPlatform.Activate();

        if (Social.localUser.authenticated == false)
        {
            // The callback runs once authentication finishes; on failure the icons stay as they
            // were, so the button still offers sign-in.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    googleGamesIcon.SetActive(false);
                    acheivementsIcon.SetActive(true);

                    AudioSource.PlayClipAtPoint(successSound, new Vector3(0, 0, -10));
                }
                else
                {
                    AudioSource.PlayClipAtPoint(failureSound, new Vector3(0, 0, -10));
                }
            });
        }
        else
        {
            Social.ShowAchievementsUI();
        }
    }
}
