/*
 * Hides white Text at start. Once activateBlinking is called, it toggles the alpha between 0 and 1
 * every blinkInterval seconds, so the text first appears one second after activation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BlinkText : MonoBehaviour
{
    const float blinkInterval = 1f;
    bool startBlinking = false;

    float blinkCountDown;

    // Use this for initialization
    void Start()
    {
        blinkCountDown = blinkInterval;
        gameObject.GetComponent<Text>().color = new Color(1, 1, 1, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (startBlinking)
        {
            blinkCountDown -= Time.deltaTime;
            if (blinkCountDown < 0)
            {
                blinkCountDown = blinkInterval;
                // The alpha is only ever set to exactly 0 or 1, so this exact comparison reliably
                // picks the opposite state.
                if (gameObject.GetComponent<Text>().color.a == 0)
                {
                    gameObject.GetComponent<Text>().color = new Color(1, 1, 1, 1);
                }
                else
                {
                    gameObject.GetComponent<Text>().color = new Color(1, 1, 1, 0);
                }
            }
        }
    }

    public void activateBlinking()
    {
        startBlinking = true;
    }
}
