/*
 * Controls one player's pole, left or right. While unfrozen it bounces vertically between
 * topHeight and bottomHeight. A new touch on its own half of the screen starts a poke, sliding the
 * pole toward x 0 and then back to its edge at ±5.86. A Stationary wall stops a poke and snaps the
 * pole against it, while a Stone is pushed ahead until StoneHandler reports a new state. Update
 * and the collision callback share isPokingIn and alreadyCheckedCollisionThisFrame.
 */
using UnityEngine;

public class MovePoles : MonoBehaviour
{
    public float topHeight = -4.0f;
    public float bottomHeight = 5.0f;
    public float speed = 5.0f;
    public float pokeSpeed = 5.0f;
    public bool trueForLeft_falseForRight = true;
    public bool isInitiallyGoingUp = false;

    public float pressAgainDelay = 0.2f;

    public AudioClip hitWallSound;

    /// <summary>
    /// True means y is decreasing toward topHeight.
    /// </summary>
    private bool isMovingUp = false;
    private bool pokeMode = false;
    private bool isPokingIn = false;
    private bool alreadyCheckedCollisionThisFrame = false;
    private float pressAgainTimer = 0f;

    private bool freezePoles = false;

    // Use this for initialization
    void Start()
    {
        // Starting frozen keeps the pole still until UnFreezePoles is called, as CountdownHandler
        // does on go.
        isMovingUp = isInitiallyGoingUp;
        freezePoles = true;

        if (trueForLeft_falseForRight)
        {
            transform.position = new Vector3(-5.86f, transform.position.y, transform.position.z);
        }
        else
        {
            transform.position = new Vector3(5.86f, transform.position.y, transform.position.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Reset each frame, so a wall contact only blocks stone pushing for the frame it happened
        // in.
        alreadyCheckedCollisionThisFrame = false;

        // Counts time since the last poke fully retracted; it is zeroed only then, so
        // pressAgainDelay (0.2 s by default) is measured from that moment.
        pressAgainTimer += Time.deltaTime;

        if (freezePoles)
        {
            // A frozen pole cannot keep poking in, so any poke in progress becomes a retraction.
            isPokingIn = false;
        }

        if (!freezePoles)
        {
            // A poke needs four things: no poke already running, the delay elapsed, the mouse
            // button held, and a touch that began this frame on this pole's side.
            if (!pokeMode && pressAgainTimer > pressAgainDelay && Input.GetMouseButton(0) && CanIMovePoleRightNow())
            {
                pokeMode = true;
                isPokingIn = true;
                GetComponent<AudioSource>().Play();
            }
        }

        if (!freezePoles && !pokeMode)
        {
            MoveUpAndDown();
        }
        else
        {
            // A poke and a frozen pole both land here; a frozen pole already at its edge just
            // clears pokeMode.
            if (isPokingIn)
            {
                // Poking in continues until the pole reaches the center line x 0, then switches to
                // retracting.
                if ((transform.position.x < 0 && trueForLeft_falseForRight) || (transform.position.x > 0 && !trueForLeft_falseForRight))
                {
                    if (trueForLeft_falseForRight)
                    {
                        transform.position = new Vector3(transform.position.x + Time.deltaTime * pokeSpeed, transform.position.y, transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(transform.position.x - Time.deltaTime * pokeSpeed, transform.position.y, transform.position.z);
                    }
                }
                else
                {
                    isPokingIn = false;
                }
            }
            else
            {
                // Retracting continues until the pole is back at its starting x of -5.86 or 5.86;
                // the last step can pass it by up to pokeSpeed * deltaTime.
                if ((transform.position.x > -5.86 && trueForLeft_falseForRight) || (transform.position.x < 5.86f && !trueForLeft_falseForRight))
                {
                    if (trueForLeft_falseForRight)
                    {
                        transform.position = new Vector3(transform.position.x - Time.deltaTime * pokeSpeed, transform.position.y, transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(transform.position.x + Time.deltaTime * pokeSpeed, transform.position.y, transform.position.z);
                    }
                }
                else
                {
                    pokeMode = false;
                    // Zeroing the timer here starts the press-again delay.
                    pressAgainTimer = 0;
                }
            }
        }
    }

    void OnCollisionStay2D(Collision2D collisionInfo)
    {
        if (collisionInfo.collider.tag == "Stationary")
        {
            // Hitting a wall ends the poke in and marks this frame so the stone branch below is
            // skipped.
            isPokingIn = false;
            alreadyCheckedCollisionThisFrame = true;
            // The sound plays on each stay callback for as long as the wall is touched.
            AudioSource.PlayClipAtPoint(hitWallSound, new Vector3(0, 0, -10));

            GameObject other = collisionInfo.collider.gameObject;
            float objectExtensionX = GetComponent<Collider2D>().bounds.extents.x;
            float otherExtensionX = other.GetComponent<Collider2D>().bounds.extents.x;
            if (trueForLeft_falseForRight)
            {
                // Places the pole so its collider edge meets the wall's. Example: wall center 2,
                // wall extent 0.5 and pole extent 0.25 give x 1.25 for the left pole.
                transform.position = new Vector3(collisionInfo.collider.GetComponent<Collider2D>().bounds.center.x - objectExtensionX - otherExtensionX, transform.position.y, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(collisionInfo.collider.GetComponent<Collider2D>().bounds.center.x + objectExtensionX + otherExtensionX, transform.position.y, transform.position.z);
            }
        }

        if (!alreadyCheckedCollisionThisFrame && isPokingIn && collisionInfo.collider.tag == "Stone")
        {
            GameObject other = collisionInfo.collider.gameObject;
            float objectExtensionX = GetComponent<Collider2D>().bounds.extents.x;
            float otherExtensionX = other.GetComponent<Collider2D>().bounds.extents.x;
            if (trueForLeft_falseForRight)
            {
                // Puts the stone just past the pole's inner edge plus a small gap. Example: pole
                // center 0, pole extent 0.5 and stone extent 0.3 give 0.875 for the left pole.
                collisionInfo.collider.transform.position = new Vector3(GetComponent<Collider2D>().bounds.center.x + objectExtensionX + otherExtensionX + 0.075f, other.transform.position.y, other.transform.position.z);
            }
            else
            {
                collisionInfo.collider.transform.position = new Vector3(GetComponent<Collider2D>().bounds.center.x - objectExtensionX - otherExtensionX - 0.1f, other.transform.position.y, other.transform.position.z);
            }

            // Once the stone reports a new state, the poke in stops and the pole retracts.
            if (other.GetComponent<StoneHandler>().CheckIfInNewState(trueForLeft_falseForRight))
            {
                isPokingIn = false;
            }
        }
    }

    /// <summary>
    /// Moves by speed * deltaTime and reverses on passing a bound, reflecting the overshoot.
    /// Example: topHeight -4, y -3.9 and step -0.2 reach -4.1, an overshoot of -0.1, so y becomes
    /// -3.9 and isMovingUp turns false.
    /// </summary>
    void MoveUpAndDown()
    {
        if (isMovingUp)
        {
            float distanceToMove = -1f * speed * Time.deltaTime;
            if (transform.position.y + distanceToMove < topHeight)
            {
                float diffAmount = (transform.position.y + distanceToMove) - topHeight;
                transform.position = new Vector3(transform.position.x, topHeight - diffAmount, transform.position.z);
                isMovingUp = false;
            }
            else
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + distanceToMove, transform.position.z);
            }
        }
        else
        {
            float distanceToMove = 1f * speed * Time.deltaTime;
            if (transform.position.y + distanceToMove > bottomHeight)
            {
                float diffAmount = (transform.position.y + distanceToMove) - bottomHeight;
                transform.position = new Vector3(transform.position.x, bottomHeight - diffAmount, transform.position.z);
                isMovingUp = true;
            }
            else
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + distanceToMove, transform.position.z);
            }
        }
    }

    /// <summary>
    /// Sets isPokingIn directly, for either side.
    /// </summary>
    public void SetIsPokingRight(bool val)
    {
        isPokingIn = val;
    }

    public void FreezePoles()
    {
        freezePoles = true;
    }

    public void UnFreezePoles()
    {
        freezePoles = false;
    }

    /// <summary>
    /// Returns how many screen pixels one world unit spans horizontally, measured between world x 0
    /// and x 1 on the main camera.
    /// </summary>
    float GetDeadzone()
    {
        float distToScreenEdge = Camera.main.WorldToScreenPoint(new Vector2(0, 0)).x;
        float distToInnerLedge = Camera.main.WorldToScreenPoint(new Vector2(1, 0)).x;

        return distToInnerLedge - distToScreenEdge;
    }

    bool CanIMovePoleRightNow()
    {
        // Only touches in their Began phase count, so holding a finger down does not start new
        // pokes.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                // Touch began, check if it is on LeftPlayer
                if (trueForLeft_falseForRight)
                {
                    // pixelWidth / 2 is integer division. With a width of 1080 and a 100-pixel
                    // deadzone, the left pole accepts touches below x 440 and the right pole above
                    // 640; the band between starts neither.
                    if (Input.GetTouch(i).position.x < (Camera.main.pixelWidth / 2) - GetDeadzone())
                    {
                        return true;
                    }
                }
                if (!trueForLeft_falseForRight)
                {
                    if (Input.GetTouch(i).position.x > (Camera.main.pixelWidth / 2) + GetDeadzone())
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
}
