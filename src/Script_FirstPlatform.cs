/*
 * Moves a starting platform left by the shared speed each physics step, recolours it each frame to
 * the player's mode, and destroys it past x = -50 or on touching the object named Deleter.
 */
using UnityEngine;

public class Script_FirstPlatform : MonoBehaviour
{
    private float mode;
    // Update is called once per frame
    void Update()
    {
        if (transform.position.x <= -50f)
        {

            Destroy(gameObject);
        }
        if (Script_Movement.mode == 1)
        {
            mode = 1;
            GetComponent<SpriteRenderer>().color = Color.red;
        }
        else
        {
            mode = -1;
            GetComponent<SpriteRenderer>().color = Color.blue;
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
