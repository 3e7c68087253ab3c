using UnityEngine;

/// <summary>
/// Moves the main camera by a small random offset each frame for a set time, then puts it back where
/// it rests.
/// </summary>
public class ScreenShake : MonoBehaviour
{
    public float shakeAmount = 0.2f;

    float shakeTimer = 0f;
    Vector3 restPosition;

    // Use this for initialization
    void Start()
    {
        restPosition = Camera.main.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (shakeTimer > 0)
        {
            shakeTimer -= Time.deltaTime;
            if (shakeTimer > 0)
            {
                Camera.main.transform.position = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0f);
            }
            else
            {
                Camera.main.transform.position = restPosition;
            }
        }
    }

    public void SetScreenShake(float shakeTime)
    {
        shakeTimer = shakeTime;
    }
}
