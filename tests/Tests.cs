using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state: the tests share one class, and each begins a new game.
public class Tests
{
    /// <summary>
    /// Registered once, so every reload in the instance constructor builds the same scene as index
    /// 0.
    /// </summary>
    static Tests() => Engine.scenes.Add(Program.BuildScene);

    public Tests()
    {
        // Engine.Load leaves statics untouched, so the best score is zeroed here; otherwise one
        // test's best would show up in another.
        Script_HighScore.hscore = 0;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Uses Last because objects kept across a reload stay ahead of the new scene's objects in the
    /// list; gives null when no object has that name.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.LastOrDefault(o => o.name == name);

    static string Text(string name) => Find(name).GetComponent<Text>().text;

    static void Run(int frames, Func<bool> done = null)
    {
        for (int i = 0; i < frames && done?.Invoke() != true; i++)
        {
            Engine.Frame();
        }
    }

    // Runs frames until a new object of that name is in the scene.
    static GameObject Await(string name, GameObject previous = null)
    {
        // Waits at most 300 frames, which is 6 s of game time. Passing the earlier clone makes it
        // wait for the next one; on timeout it returns whatever Find gives.
        Run(300, () => Find(name) != null && Find(name) != previous);
        return Find(name);
    }

    [Fact]
    public void LeftClickJumpsOnceMoreInMidAirAndNoMoreUntilLanding()
    {
        GameObject player = Find("Player");
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        AudioSource sound = player.GetComponent<AudioSource>();
        Script_Movement movement = player.GetComponent<Script_Movement>();
        Run(2);
        Assert.Equal(100.002f, movement.jumpForce, 4);
        // A click on the ground jumps, a second click in mid-air jumps again, and a third does
        // not; the Run(5) between clicks keeps the player in the air.
        foreach (bool jumps in new[] { true, true, false })
        {
            sound.played = false;
            Engine.Frame(0);
            Assert.Equal(jumps, sound.played);
            Assert.Equal(jumps, body.velocity.y == movement.jumpForce);
            Run(5);
        }
        Assert.InRange(sound.pitch, 0.8f, 1.2f);
        Run(60);
        Engine.Frame(0);
        Assert.Equal(movement.jumpForce, body.velocity.y);
    }

    [Fact]
    public void RightClickSwitchesColourAndOnlyPlatformsOfThatColourAreSolid()
    {
        GameObject player = Find("Player");
        Engine.Frame(1);
        Assert.Equal(Color.red, player.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.red, Find("FirstPlatform").GetComponent<SpriteRenderer>().color);
        GameObject platform = Await("Platform(Clone)");
        Engine.Frame();
        foreach (bool same in new[] { true, false })
        {
            // Right-clicks only when the match between the player's mode and the platform's mode
            // differs from what this pass wants: matching in the first pass, differing in the
            // second.
            Engine.Frame(Script_Movement.mode == platform.GetComponent<Script_PlatformMover>().mode == same ? new int[0] : new[] { 1 });
            Assert.All(platform.GetComponents<BoxCollider2D>(), box => Assert.Equal(same, box.enabled));
            player.transform.position = platform.transform.position + new Vector3(0, 2, 0);
            Run(10);
            Assert.Equal(same, player.transform.position.y > platform.transform.position.y);
        }
    }

    [Fact]
    public void PlatformsSpawnScrollLeftEverFasterAndAreRemoved()
    {
        // With no player, no fall can reload the scene mid-test; the deleter is parked at y 100,
        // away from every platform.
        MonoBehaviour.Destroy(Find("Player"));
        GameObject first = Find("FirstPlatform"), deleter = Find("Deleter");
        deleter.transform.position = new Vector3(0, 100, 0);
        float x = first.transform.position.x;
        Engine.Frame();
        // After one frame the speed has grown by one acceleration step, while the first platform
        // has moved left by the old 0.2.
        Assert.Equal(0.2f + Script_Calculator.acceleration, Script_Calculator.speed, 6);
        Assert.Equal(x - 0.2f, first.transform.position.x, 4);
        GameObject one = Await("Platform(Clone)");
        Assert.InRange(Time.timeSinceLevelLoad, 5f, 5.05f);
        Assert.Equal(new Vector3(10, -2, 0), one.transform.position);
        Assert.InRange(one.transform.localScale.x, 8, 24);
        float most = Script_Calculator.speed * 3;
        GameObject two = Await("Platform(Clone)", one);
        float offset = 10 - two.transform.position.x;
        Assert.InRange(offset, 1e-5f, most);
        Assert.Equal(-2 + offset, two.transform.position.y, 4);
        Assert.DoesNotContain(one, Engine.objects);
        Assert.DoesNotContain(first, Engine.objects);
        deleter.transform.position = two.transform.position;
        Engine.Frame();
        Assert.DoesNotContain(two, Engine.objects);
    }

    [Fact]
    public void StarsAppearEveryThreeSecondsAndDriftLeftUntilRemoved()
    {
        GameObject star = Await("Star(Clone)");
        Assert.InRange(Time.timeSinceLevelLoad, 3f, 3.05f);
        Assert.Equal(10, star.transform.position.x);
        Assert.InRange(star.transform.position.y, -5, 16);
        Assert.InRange(star.transform.localScale.x, 0.01f, 0.5f);
        Assert.InRange(star.transform.rotation.z, 0, 0.39f);
        Engine.Frame();
        float step = 10 - star.transform.position.x;
        Engine.Frame();
        Assert.Equal(10 - 2 * step, star.transform.position.x, 4);
        star.transform.position = new Vector3(-7.99f, 0, 0);
        Engine.Frame();
        Assert.DoesNotContain(star, Engine.objects);
    }

    [Fact]
    public void ScoreCountsTenASecondSinceTheSceneLoaded()
    {
        // 125 frames are 2.5 s, so ten a second gives 25.
        Run(125);
        Assert.Equal("25", Text("Score"));
    }

    [Fact]
    public void HighScoreKeepsTheBestAcrossTheReloadAfterAFall()
    {
        GameObject best = Find("HighScore");
        Run(100);
        Find("Player").transform.position = new Vector3(-3, -5, 0);
        // The reload takes one frame, as the last test shows; the next 50 frames are 1 s and give
        // a score of 10, while the best stays at the 20 from 100 frames.
        Run(51);
        Assert.Equal("10", Text("Score"));
        Assert.Equal("20", best.GetComponent<Text>().text);
        Assert.Contains(best, Engine.objects);
    }

    [Fact]
    public void FallingToMinusFiveReloadsSceneZero()
    {
        GameObject player = Find("Player");
        Run(50);
        // Switches colour before the fall, so that the reset of mode and colour after the reload
        // can be seen.
        Engine.Frame(1);
        player.transform.position = new Vector3(-3, -5, 0);
        Engine.Frame();
        Assert.DoesNotContain(player, Engine.objects);
        Engine.Frame();
        Assert.Equal(0.2f, Script_Calculator.speed, 3);
        Assert.Equal("0", Text("Score"));
        Assert.Equal(-1, Script_Movement.mode);
        Assert.Equal(Color.blue, Find("Player").GetComponent<SpriteRenderer>().color);
    }
}
