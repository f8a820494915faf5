using UnityEngine;

public class Script_HighScore : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives the scene reload on death but not a restart of the game.
    /// </summary>
    public static int hscore;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // Compared every frame, so the best score is captured before the reload sets score back to
        // zero.
        if (Script_Score.score > hscore)
        {
            hscore = Script_Score.score;
        }
        GetComponent<UnityEngine.UI.Text>().text = "" + hscore;
    }
}
