/*
 * Keeps one music object alive across scene loads. The first instance starts its AudioSource and
 * survives loads, and any later copy destroys itself. PauseScreenHandler mutes and restores it
 * through SetVolume and SetVolumeToDefault.
 */
using UnityEngine;

public class DontDestroyMan : MonoBehaviour
{
    public static DontDestroyMan staticMusic;

    float defaultVolume;

    private void Awake()
    {
        // Read before the duplicate check, so SetVolumeToDefault restores the volume configured on
        // this object's AudioSource.
        defaultVolume = gameObject.GetComponent<AudioSource>().volume;

        if (staticMusic != null && staticMusic != this)
        {
            Destroy(gameObject);
        }
        else
        {
            staticMusic = this;

            gameObject.GetComponent<AudioSource>().Play();

            DontDestroyOnLoad(transform.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetVolume(float volume)
    {
        gameObject.GetComponent<AudioSource>().volume = volume;
    }

    public void SetVolumeToDefault()
    {
        gameObject.GetComponent<AudioSource>().volume = defaultVolume;
    }
}
