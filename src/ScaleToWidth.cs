using UnityEngine;

/// <summary>
/// Keeps a fixed world width visible across screen shapes by resizing the camera every frame.
/// </summary>
public class ScaleToWidth : MonoBehaviour
{
    public float screenWorldWidth = 4.4f;

    private float defaultOrthoGraphicSize;

    // Use this for initialization
    void Start()
    {
        defaultOrthoGraphicSize = Camera.main.orthographicSize;
    }

    // Update is called once per frame
    void Update()
    {
        // The size is half the visible height: width 4.4 with aspect 0.5 gives size 4.4.
        Camera.main.orthographicSize = screenWorldWidth / Camera.main.aspect / 2;
    }

    /// <summary>
    /// Only holds until the next Update unless this component is disabled.
    /// </summary>
    public void returnToDefaultWidth()
    {
        Camera.main.orthographicSize = defaultOrthoGraphicSize;
    }
}
