// The start: it does the Unity editor's part for the scripts in src/, building scene 0 in code with
// the values an inspector would give and playing it on the engine stand-in in stubs/.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, with the values an inspector would set, and drives it from the
/// console. Main registers BuildScene as scene 0 and loads it. Each input line gives a frame count
/// and the buttons to press in the first of those frames. After the run it prints the score texts,
/// the player, each object named like a platform and the number of stars. The platform and the star
/// are made and then lifted out of the scene so that the spawners can use them as prefabs.
/// </summary>
public static class Program
{
    // The first platform carries the player until a spawned one comes.
    public static void BuildScene()
    {
        // The bools after the width choose the boxes: the player gets one solid box, the platform
        // gets a solid box and a trigger, and the star gets none.
        GameObject player = Make("Player", -3, -1, 1, false), platform = Make("Platform", 0, -2, 16, false, true), star = Make("Star", 0, 0, 1);
        player.AddComponent<AudioSource>();
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        body.gravityScale = 60;
        // Sets the non-public rb field by reflection, as the inspector would. If the script had no
        // field of that name, GetField would return null and this line would throw.
        typeof(Script_Movement).GetField("rb", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(player.AddComponent<Script_Movement>(), body);
        Make("FirstPlatform", 28, -2, 64, false, true).AddComponent<Script_FirstPlatform>();
        platform.AddComponent<Script_PlatformMover>();
        star.AddComponent<Script_StarMover>().speedMul = 1;
        // Out of the scene, platform and star get no frames, messages or collisions until
        // Instantiate copies them back in.
        Engine.objects.RemoveAll(o => o == platform || o == star);
        Make("Spawner", 10, -2, 1).AddComponent<Script_Spawner>().platformPrefab = platform;
        Make("BackgroundSpawner", 10, 0, 1).AddComponent<Script_BackgroundSpawner>().starPrefab = star;
        Make("Deleter", -70, -2, 1, true);
        new GameObject("Calculator").AddComponent<Script_Calculator>();
        new GameObject("Score").AddComponent<Text>().gameObject.AddComponent<Script_Score>();
        new GameObject("HighScore").AddComponent<Text>().gameObject.AddComponent<Script_HighScore>();
    }

    // A sprite with boxes; a trigger is taller than a solid box, so that a player on it is inside it.
    static GameObject Make(string name, float x, float y, float width, params bool[] triggers)
    {
        GameObject made = new GameObject(name) { transform = { position = new Vector3(x, y, 0), localScale = new Vector3(width, 1, 1) } };
        made.AddComponent<SpriteRenderer>();
        foreach (bool trigger in triggers)
        {
            BoxCollider2D box = made.AddComponent<BoxCollider2D>();
            box.isTrigger = trigger;
            // A platform at y -2 has its solid top at -1.5, so a player resting on it is centred
            // at -1. That distance of 1 is under 0.5 + 0.7, so the player is inside the trigger.
            box.size = new Vector2(1, trigger ? 1.4f : 1);
        }
        return made;
    }

    static string Shown(GameObject o) => $"({o.transform.position.x:0.0}, {o.transform.position.y:0.0}) {(o.GetComponent<SpriteRenderer>().color.r > 0 ? "red" : "blue")}";

    static string Text(string name) => Engine.objects.Last(o => o.name == name).GetComponent<Text>().text;

    public static void Main()
    {
        Engine.scenes.Add(BuildScene);
        SceneManager.LoadScene(0);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // A word that is not an integer becomes -1, which the check below rejects; for example
            // "3 0 1" gives [3, 0, 1].
            int[] numbers = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(w => int.TryParse(w, out int n) ? n : -1).ToArray();
            if (numbers.Length == 0 || numbers[0] < 1 || numbers.Skip(1).Any(b => b is not 0 and not 1))
            {
                Console.WriteLine("type <frames> [button ...]; buttons 0 (jump) and 1 (switch colour) are pressed in the first frame");
                continue;
            }
            for (int i = 0; i < numbers[0]; i++)
            {
                Engine.Frame(numbers.Skip(1).Where(b => i == 0).ToArray());
            }
            GameObject player = Engine.objects.Last(o => o.name == "Player");
            AudioSource sound = player.GetComponent<AudioSource>();
            Console.WriteLine($"score {Text("Score")} best {Text("HighScore")} | player {Shown(player)}{(sound.played ? " jump sound" : "")}" + string.Concat(Engine.objects.Where(o => o.name.Contains("Platform"))
                .Select(o => $" | platform {Shown(o)} width {o.transform.localScale.x:0.0}{(o.GetComponent<BoxCollider2D>().enabled ? "" : " open")}")) + $" | stars {Engine.objects.Count(o => o.name == "Star(Clone)")}");
            sound.played = false;
        }
    }
}
