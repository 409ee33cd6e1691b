/*
 * Steers the umbrella from the Horizontal axis and toggles it open or shut with Space. Each frame
 * it applies torque and a sideways force, closes the umbrella when it tips past sideways, and then
 * sets gravity, drag and sprite from the open state.
 */
using UnityEngine;

public class umbrellaControl : MonoBehaviour
{
    public Vector3 center;
    public float turnSpeed = 5f;
    public float dirForce = 1f;

    public bool open = false;
    public float openGrav = 0.5f;
    public float openDrag = 5f;
    public float closeGrav = 1f;
    public float closeDrag;

    public Sprite closeSprite;
    public Sprite openSprite;

    public AudioClip sound_open;
    public AudioClip sound_close;

    private AudioSource audioThing;

    private SpriteRenderer spriteThing;
    private Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Moves the body's center of mass to the set point, which changes how the torque below
        // turns it.
        rb.centerOfMass = center;

        spriteThing = GetComponent<SpriteRenderer>();
        audioThing = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        float horizontal = Input.GetAxis("Horizontal");
        
        rb.AddTorque(turnSpeed * horizontal);
        rb.AddForce(new Vector3(dirForce * horizontal, 0, 0));

        // eulerAngles.z runs from 0 to 360, so this range means tipped past horizontal; at z 180
        // the umbrella is upside down and is forced shut.
        if (transform.eulerAngles.z > 90 && transform.eulerAngles.z < 270)
        {
            Debug.Log("rotation over limit! umbrella closed");
            open = false;
        }

        // This runs after the tilt check, so a press while tipped opens the umbrella for one frame
        // before the next Update closes it again.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            open = !open;

            if (open)
            {
                Debug.Log("umbrella is open");
                audioThing.PlayOneShot(sound_open, 0.5f);
            }
            else
            {
                Debug.Log("umbrella is closed");
                audioThing.PlayOneShot(sound_close, 0.5f);
            }
            
        }

        // With the defaults, opening halves gravity from 1 to 0.5 and raises drag to 5, so the
        // umbrella falls more slowly.
        if (open)
        {
            rb.gravityScale = openGrav;
            rb.drag = openDrag;

            spriteThing.sprite = openSprite;
        }
        else
        {
            rb.gravityScale = closeGrav;
            rb.drag = closeDrag;

            spriteThing.sprite = closeSprite;
        }


    }
}
