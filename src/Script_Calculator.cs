using UnityEngine;

public class Script_Calculator : MonoBehaviour
{
    /// <summary>
    /// Shared by every mover; grows by acceleration each physics step and resets when the scene
    /// starts.
    /// </summary>
    public static float speed = 0.2f;
    public static float acceleration = 0.0001f;
    // Start is called before the first frame update
    void Start()
    {
        speed = 0.2f;
    }

    void FixedUpdate()
    {
        // At the default 50 steps per second, speed rises by 0.005 per second.
        speed += acceleration;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
