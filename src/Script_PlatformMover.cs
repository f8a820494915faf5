/*
 * Gives a spawned platform a random colour mode, moves it left each physics step, and keeps its
 * box colliders enabled only while the player's mode matches, so only same-coloured platforms are
 * solid.
 */
using UnityEngine;

public class Script_PlatformMover : MonoBehaviour
{
    public float mode;
    // Start is called before the first frame update
    void Start()
    {
        // The integer overload excludes 2, giving 0 or 1; 0 is then remapped to -1 to match the
        // player's modes.
        mode = Random.Range(0, 2);
        if (mode == 1)
        {
            GetComponent<SpriteRenderer>().color = Color.red;
        }
        else
        {
            mode = -1;
            GetComponent<SpriteRenderer>().color = Color.blue;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.x <= -15f)
        {
            Destroy(gameObject);
        }
        foreach (BoxCollider2D collider in GetComponents<BoxCollider2D>())
        {
            if (Script_Movement.mode != mode)
            {
                collider.enabled = false;
            }
            else
            {
                collider.enabled = true;
            }
        }
    }

    void FixedUpdate()
    {
        transform.position += new Vector3(-Script_Calculator.speed, 0, 0);
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name.Equals("Deleter"))
        {
            Destroy(gameObject);
        }
    }
}
