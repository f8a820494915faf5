using UnityEngine;

public class Script_StarMover : MonoBehaviour
{
    private float speed;
    public float speedMul;
    // Start is called before the first frame update
    void Start()
    {
        // Fixed at spawn: bigger stars, and stars spawned later, move faster.
        speed = 0.01f + transform.localScale.x*speedMul*(Script_Calculator.speed*3)/2;
    }

    // Update is called once per frame
    void Update()
    {
        // Per frame, not per physics step, so star speed depends on frame rate.
        transform.position += new Vector3(-speed, 0, 0);
        if(transform.position.x <= -8f)
        {
            Destroy(gameObject);
        }
    }
}
