/*
 * Runs a start countdown that splits countDown into three equal phases. It shows the two, one and
 * go sprites in turn and plays each phase's sound once. During the go phase it unfreezes both
 * MovePoles. With the default of 2 s, each phase lasts about 0.667 s.
 */
using UnityEngine;

public class CountdownHandler : MonoBehaviour
{
    public Sprite twoSprite;
    public Sprite oneSprite;
    public Sprite goSprite;

    public GameObject poleOne;
    public GameObject poleTwo;

    public AudioClip countSound;
    public AudioClip goSound;

    public float countDown = 2f;
    float countdownInterval;

    /// <summary>
    /// One flag per phase, so each sound plays only on the first frame of its phase.
    /// </summary>
    bool[] soundBoolArray = new bool[3];

    // Use this for initialization
    void Start()
    {
        countdownInterval = countDown / 3;
    }

    // Update is called once per frame
    void Update()
    {
        countDown -= Time.deltaTime;
        // Default trace: two shows while countDown is between 1.333 and 0.667, one between 0.667
        // and 0, and go between 0 and -0.667. Because the comparisons are strict, a frame landing
        // exactly on a boundary changes nothing.
        if (countDown < 2 * countdownInterval && countDown > countdownInterval)
        {
            if (!soundBoolArray[0])
            {
                AudioSource.PlayClipAtPoint(countSound, new Vector3(0, 0, -10));
                soundBoolArray[0] = true;
            }

            GetComponent<SpriteRenderer>().sprite = twoSprite;
        }
        else if (countDown < countdownInterval && countDown > 0)
        {
            if (!soundBoolArray[1])
            {
                AudioSource.PlayClipAtPoint(countSound, new Vector3(0, 0, -10));
                soundBoolArray[1] = true;
            }

            GetComponent<SpriteRenderer>().sprite = oneSprite;
        }
        else if (countDown < 0 && countDown > -countdownInterval)
        {
            if (!soundBoolArray[2])
            {
                AudioSource.PlayClipAtPoint(goSound, new Vector3(0, 0, -10));
                soundBoolArray[2] = true;
            }

            GetComponent<SpriteRenderer>().sprite = goSprite;
            // Called on every frame of the go phase; repeated calls only set the frozen flag false
            // again.
            poleOne.GetComponent<MovePoles>().UnFreezePoles();
            poleTwo.GetComponent<MovePoles>().UnFreezePoles();
        }
        else if (countDown < -countDown)
        {
            gameObject.SetActive(false);
        }
    }
}
