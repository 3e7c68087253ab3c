/*
 * Runs the fallback ad screen. Each button plays the press sound and loads the title scene, and
 * the find-out button opens an external page first. PositionButtons lays the screen out when
 * BlockTransitionHandler brings it into view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BlinkAdHandler : MonoBehaviour
{
    public GameObject skipButton;
    public GameObject findOutButton;
    public AudioClip pressSound;
    public GameObject scaleToWidthHolder;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    
    }

    public void OnFindOutMoreClick()
    {
        AudioSource.PlayClipAtPoint(pressSound, new Vector3(0, 0, -10));
        Application.OpenURL("http://studio.example");
        SceneManager.LoadScene("Scenes/TitleScreen");
    }

    public void OnSkipClick()
    {
        AudioSource.PlayClipAtPoint(pressSound, new Vector3(0, 0, -10));
        SceneManager.LoadScene("Scenes/TitleScreen");
    }

    public void PositionButtons()
    {
        // Restores the camera size that ScaleToWidth saved, then places both buttons at fixed
        // local positions.
        scaleToWidthHolder.GetComponent<ScaleToWidth>().returnToDefaultWidth();
        skipButton.transform.localPosition = new Vector3(-148f, -224f, 0f);
        findOutButton.transform.localPosition = new Vector3(151f, -219f, 0f);
    }
}
