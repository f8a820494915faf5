/*
 * Drives the player: a left click jumps when grounded or once more in the air, a right click flips
 * the shared mode that platforms read, and falling to y <= -5 reloads scene 0. Grounding comes
 * from trigger contacts, and jumpForce slowly grows each physics step.
 */
using UnityEngine;

public class Script_Movement : MonoBehaviour
{
    [SerializeField]
    private Rigidbody2D rb;
    public float jumpForce = 100;
    private bool isGrounded;
    private bool jumpInput;
    private bool doubleJump;
    public static float mode;
    private AudioSource audio;
    private SpriteRenderer spriteRenderer;
    // Start is called before the first frame update
    void Start()
    {
        mode = -1;
        audio = GetComponent<AudioSource>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }


    void Update()
    {
        if (transform.position.y <= -5f)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (isGrounded)
            {
                // Setting velocity, not adding force, gives every jump the same upward speed and
                // zeroes horizontal speed.
                rb.velocity = new Vector2(0, jumpForce);
                audio.pitch = Random.Range(0.8f, 1.2f);
                audio.Play();
            }
            else if (doubleJump)
            {
                rb.velocity = new Vector2(0, jumpForce);
                audio.pitch = Random.Range(0.8f, 1.2f);
                audio.Play();
                doubleJump = false;
            }
        }
        if (Input.GetMouseButtonDown(1))
        {
            // Starting at -1 and multiplying by -1 keeps mode in {-1, 1}.
            mode *= -1;
        }

        if(mode == -1)
        {
            spriteRenderer.color = Color.blue;
        }
        else if (mode == 1)
        {
            spriteRenderer.color= Color.red;
        }
    }
    void FixedUpdate()
    {
        // With acceleration 0.0001 this adds 0.001 per step, e.g. 100 becomes 100.05 after 50
        // steps.
        jumpForce += Script_Calculator.acceleration*10;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        doubleJump = true;
        isGrounded = true;
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        isGrounded = false;
    }
}
