using UnityEngine;

/// <summary>
/// Winner screen; left is the default and is swapped to the right position when LeftPlayerWon is 0.
/// </summary>
public class DetectWhoWon : MonoBehaviour
{
    public GameObject leftWin;
    public GameObject rightWin;

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("LeftPlayerWon") == 0)
        {
            leftWin.transform.position = rightWin.transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
