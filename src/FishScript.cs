/*
 * Drives one fish: on start it picks a random speed, size and facing, then swims back and forth
 * along one axis until it is baited. Start runs as a coroutine that chains MoveObject legs and
 * mirrors the sprite through localScale after each leg. MoveObject writes the next heading into
 * direction, which the loop reads on its next pass. Once baited is true, Update stops all
 * coroutines every frame, which ends the swim loop. A trigger contact with the bait while the
 * hook's HOOK_STATE is "caughting" unfreezes the rigidbody and sets a strong gravity scale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class FishScript : MonoBehaviour
{
    private GameObject hook;
    private GameObject bait;
    private BaitScript baitScript;
    private SpriteRenderer spriteR;
    private Rigidbody2D rigidbodyComponent;

    /// <summary>
    /// Not assigned in this class; once true, Update stops all coroutines, ending the swim loop.
    /// </summary>
    public bool baited;
    public int price;
    public int depthMin;
    public int depthMax;
    public bool shinyAvailable;
    public Sprite shinySprite;

    [HideInInspector]
    public bool isShiny;

    public enum FishCategory { RARE, REGULAR, SHINY };
    public FishCategory fishCategory;

    private MoveScript moveScp;

    private int randomDirection;
    private float randomScale;

    /// <summary>
    /// Current heading: "left", "right", "up" or "down". SetRandomProperty picks the first value,
    /// and MoveObject sets it to the opposite of the leg it runs.
    /// </summary>
    public string direction = "left";
    /// <summary>
    /// Units per second, replaced in SetRandomProperty by a value from 0.5 to 4.
    /// </summary>
    private float initSpeed = 4;
    /// <summary>
    /// Seconds per swim leg. MoveObject advances its progress by deltaTime / duration, so 3 gives
    /// legs of about three seconds unless a horizontal leg ends early.
    /// </summary>
    public float duration = 3.0f;
    public string fishName = "nemo";
    public float speedRotation = 10;

    private IEnumerator moveObject;

    private bool connectToBait = false;
    private GameObject baitCollider;

    private bool moveFish;

    [HideInInspector]
    public bool justDragged = false;

    IEnumerator Start()
    {
        justDragged = false;
        if(rigidbodyComponent == null)
        {
            rigidbodyComponent = GetComponent<Rigidbody2D>();
        }

        // Rolled in the range 0–99 before SetRandomProperty, which reads it to choose the facing.
        randomDirection = Random.Range(0, 100);

        // Objects tagged Hook and Bait must exist when the fish starts, because OnTriggerEnter2D
        // uses the MoveScript and BaitScript taken from them.
        hook = GameObject.FindWithTag("Hook");
        bait = GameObject.FindWithTag("Bait");
        moveScp = hook.gameObject.GetComponent<MoveScript>();
        spriteR = this.gameObject.GetComponent<SpriteRenderer>();
        baitScript = bait.gameObject.GetComponent<BaitScript>();

        SetRandomProperty();

        moveFish = true;
        // Each pass runs two opposite legs and flips the scale after each, so the fish ends facing
        // the way it began. Only the four handled directions contain a yield, so any other value
        // leaves this loop with nothing to wait on.
        while (!baited)
        {
            if (direction == "left")
            {
                yield return StartCoroutine(MoveObject("left", initSpeed));
                // Negating x mirrors the sprite horizontally; vertical legs flip y instead.
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                yield return StartCoroutine(MoveObject("right", initSpeed));
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
            }
            else if (direction == "right")
            {
                yield return StartCoroutine(MoveObject("right", initSpeed));
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                yield return StartCoroutine(MoveObject("left", initSpeed));
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
            }
            else if (direction == "up")
            {
                yield return StartCoroutine(MoveObject("up", initSpeed));
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * -1, transform.localScale.z);
                yield return StartCoroutine(MoveObject("down", initSpeed));
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * -1, transform.localScale.z);
            }
            else if (direction == "down")
            {
                yield return StartCoroutine(MoveObject("down", initSpeed));
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * -1, transform.localScale.z);
                yield return StartCoroutine(MoveObject("up", initSpeed));
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * -1, transform.localScale.z);
            }
        }
    }

    IEnumerator MoveObject(string direct, float speed)
    {
        float i = 0.0f;
        // For example, duration 3 gives a rate of 1/3, so i reaches 1 after three seconds' worth
        // of frames.
        float rate = 1.0f / duration;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;

            if (direct == "left")
            {
                // Translate moves in the object's local space by speed * deltaTime, keeping speed
                // in units per second whatever the frame rate.
                transform.Translate(Vector3.left * (speed * Time.deltaTime));
                // Writing the opposite heading here means Start's next pass begins with the leg
                // that reverses this one.
                direction = "right";
                // A horizontal leg ends as soon as the fish is more than 4 units from x 0, so fish
                // near the edge turn back early; vertical legs have no such limit.
                if (Mathf.Abs(transform.position.x) > 4) yield break;
            }
            else if (direct == "right")
            {
                transform.Translate(Vector3.right * (speed * Time.deltaTime));
                direction = "left";
                if (Mathf.Abs(transform.position.x) > 4) yield break;
            }
            else if (direct == "up")
            {
                transform.Translate(Vector3.up * (speed * Time.deltaTime));
                direction = "down";
            }
            else if (direct == "down")
            {
                transform.Translate(Vector3.down * (speed * Time.deltaTime));
                direction = "up";
            }

            // Waits one frame between steps.
            yield return null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (baited)
        {
            // Shiny fish hide their first child when baited, so the prefab must have at least one
            // child or GetChild(0) throws.
            if(fishCategory == FishScript.FishCategory.SHINY)
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }

            // Stops Start's swim loop and any running MoveObject leg; this runs on every frame
            // while baited.
            StopAllCoroutines();
        }
    }

    void FixedUpdate()
    {
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        var baitBehaviour = otherCollider.gameObject.GetComponent<BaitScript>();

        // The bait is only taken up while the hook is catching and the bait still has room, with
        // catchCount below maxCatch.
        if (baitBehaviour != null
            && moveScp.HOOK_STATE == "caughting"
            && baitScript.catchCount < baitScript.maxCatch)
        {
            baitCollider = otherCollider.gameObject;
            connectToBait = true;

            moveFish = false;
        }

        // This check ignores the catch limit above. Any contact with a Bait-tagged object carrying
        // BaitScript during catching frees all rigidbody constraints and sets gravity scale to
        // 100, so physics takes over the fish.
        if(baitBehaviour != null
            && moveScp.HOOK_STATE == "caughting"
            && otherCollider.tag == "Bait")
        {
            this.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            this.GetComponent<Rigidbody2D>().gravityScale = 100f;
        }
    }

    void setUpward()
    {
        if (this.fishName == "crab" || this.fishName == "yellowcrab") 
        {

        }
        else if (this.direction == "left")
        {
            transform.Rotate(0, 0, 90, Space.World);
        }
        else if (this.direction == "right")
        {
            transform.Rotate(0, 0, -90, Space.World);
        }
        else if (this.direction == "up")
        {
            transform.Rotate(0, 0, -90, Space.World);
        }
        else if (this.direction == "down")
        {
            transform.Rotate(0, 0, 90, Space.World);
        }
    }

    void SetRandomProperty()
    {
        // Speed and a uniform size are rolled separately for each fish.
        initSpeed = Random.Range(0.5f, 4.0f);
        randomScale = Random.Range(0.3f, 0.5f);

        // Side-swimming species face left with a negative x scale when randomDirection is 51–99,
        // and right when it is 0–50. Names not listed in any branch keep the prefab's scale and
        // the default "left" heading.
        if (this.fishName == "nemo"
            || this.fishName == "yellownemo"
            || this.fishName == "greenfish"
            || this.fishName == "mackerel"
            || this.fishName == "shrimp"
            || this.fishName == "yellowshrimp"
            || this.fishName == "redfish"
            || this.fishName == "blueredfish"
            || this.fishName == "yellowblueredfish")
        {
            if (randomDirection > 50)
            {
                direction = "left";
                transform.localScale = new Vector3(-randomScale, randomScale, 0);
            }
            else if (randomDirection <= 50)
            {
                direction = "right";
                transform.localScale = new Vector3(randomScale, randomScale, 0);
            }
        }
        else if (this.fishName == "lobster")
        {
            // Lobsters swim vertically: they are rotated 90 degrees for up, or -90 degrees with a
            // flipped y scale for down.
            if (randomDirection > 50)
            {
                direction = "up";
                transform.localScale = new Vector3(randomScale, randomScale, 0);
                transform.Rotate(0, 0, 90, Space.World);
            }
            else if (randomDirection <= 50)
            {
                direction = "down";
                transform.localScale = new Vector3(randomScale, -randomScale, 0);
                transform.Rotate(0, 0, -90, Space.World);
            }
        }
        else if (this.fishName == "crab" || this.fishName == "yellowcrab")
        {
            if (randomDirection > 50)
            {
                direction = "left";
                transform.localScale = new Vector3(-randomScale, randomScale, 0);
            }
            else if (randomDirection <= 50)
            {
                direction = "right";
                transform.localScale = new Vector3(randomScale, randomScale, 0);
            }
        }
    }
}
