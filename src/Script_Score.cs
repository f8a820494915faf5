using UnityEngine;

public class Script_Score : MonoBehaviour
{
    public static int score;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Ten points per second since the scene loaded; for example 12.37 seconds gives 123.
        score = ((int)(Time.timeSinceLevelLoad * 10));

        GetComponent<UnityEngine.UI.Text>().text = "" + score;

        
    }
}
