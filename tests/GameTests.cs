/*
 * Checks the game's rules against the scene that Program.Build makes. Time advances either by
 * single engine frames or by Program.Play lines of fifty frames each. Many facts set positions
 * directly, so that a box overlap, and its trigger message, happens on the next frame. Win chains
 * two such moves: the umbrella onto the hat, then onto the man.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each fact, so each one starts from a freshly reset and
    /// rebuilt scene.
    /// </summary>
    readonly gameManager gm = Program.Build();

    /// <summary>
    /// First throws when no object matches. For the three rain drops it returns the first one
    /// built, at (-15, 20).
    /// </summary>
    static GameObject Find(string name) => Engine.scene.First(g => g.name == name);

    static void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Play(gm, line);
        }
    }

    void Win()
    {
        gm.umbrella.transform.position = gm.hat.transform.position;
        // One frame is enough, since Engine.Frame runs the overlap check in its physics step.
        Frames();
        gm.umbrella.transform.position = gm.mainGuy.transform.position;
        Frames();
    }

    [Fact]
    public void SpaceOpensAndClosesTheUmbrella()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        var rb = gm.umbrella.GetComponent<Rigidbody2D>();
        Play(" ");
        Assert.Equal((0.5f, 5f, "open"), (rb.gravityScale, rb.drag, gm.umbrella.GetComponent<SpriteRenderer>().sprite.name));
        Play(" ");
        Assert.Equal((1f, 0f, "closed"), (rb.gravityScale, rb.drag, gm.umbrella.GetComponent<SpriteRenderer>().sprite.name));
        // The expected text joins lines with \n, so it matches WriteLine's output only where
        // Environment.NewLine is \n.
        Assert.Contains("umbrella is open\nsound: open\numbrella is closed\nsound: close", output.ToString());
    }

    [Fact]
    public void HorizontalTiltsAndPushesTheUmbrella()
    {
        Play("d");
        Assert.True(gm.umbrella.transform.position.x > 0);
        Assert.True(gm.umbrella.transform.eulerAngles.z > 0);
    }

    [Fact]
    public void UmbrellaClosesWhenTiltedPastNinetyDegreesEitherWay()
    {
        var control = gm.umbrella.GetComponent<umbrellaControl>();
        foreach (var (z, open) in new[] { (0.5f, true), (0.866f, false), (-0.866f, false) })
        {
            Play(" ");
            // A z rotation by θ has z = sin(θ/2) and w = cos(θ/2). So 0.5 gives 60°, 0.866 gives
            // 120°, and -0.866 with w = 0.5 gives eulerAngles of 240°, which is -120°.
            gm.umbrella.transform.rotation = new Quaternion(0, 0, z, MathF.Sqrt(1 - z * z));
            Frames(2);
            Assert.Equal(open, control.open);
            control.open = false;
        }
    }

    [Fact]
    public void WindPushesAlongItsTurnedDirection()
    {
        // z = w = 0.7071 turns the wind 90° about z. The umbrella goes to the wind box's centre so
        // the two overlap.
        Find("wind").transform.rotation = new Quaternion(0, 0, 0.7071f, 0.7071f);
        gm.umbrella.transform.position = new Vector3(6, 9, 0);
        Frames(10);
        Assert.True(gm.umbrella.transform.position.x < 5.9f);
    }

    [Fact]
    public void OnlyThePlayerCatchesTheHat()
    {
        // The man's box overlaps the hat here, so this frame checks that the hat ignores him.
        gm.mainGuy.transform.position = gm.hat.transform.position;
        Frames();
        Assert.True(gm.hat.activeSelf);
        gm.umbrella.transform.position = gm.hat.transform.position;
        Frames();
        Assert.False(gm.hat.activeSelf);
        Assert.True(gm.umbrella.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(gm.umbrellaHasHat);
    }

    [Fact]
    public void BringingTheHatToTheManWins()
    {
        gm.umbrella.transform.position = gm.mainGuy.transform.position;
        Frames();
        Assert.False(gm.gameOverWinText.activeSelf);
        Assert.True(gm.umbrella.activeSelf);
        Win();
        Assert.True(gm.gameOverWinText.activeSelf && gm.replayButton.activeSelf);
        Assert.True(gm.mainGuy.transform.GetChild(0).gameObject.activeSelf && gm.mainGuy.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(gm.umbrella.activeSelf);
    }

    [Fact]
    public void TouchingTheSidewalkLoses()
    {
        // Two seconds with no input let the umbrella fall from y = 10 onto the sidewalk's box.
        Play("", "");
        Assert.True(gm.gameOverLossText.activeSelf && gm.replayButton.activeSelf);
        Assert.False(gm.umbrella.activeSelf);
    }

    [Fact]
    public void ReplayResetsTheRoundOnce()
    {
        Win();
        gm.ButtonPressed();
        Frames();
        Assert.False(gm.gameOverWinText.activeSelf || gm.replayButton.activeSelf || gm.mainGuy.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(gm.hat.activeSelf && gm.umbrella.activeSelf);
        Assert.False(gm.umbrellaHasHat || gm.umbrella.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal((new Vector3(0, 10, -2), Quaternion.identity), (gm.umbrella.transform.position, gm.umbrella.transform.rotation));
        Frames();
        Assert.True(gm.umbrella.transform.position.y < 10);
    }

    [Fact]
    public void TheManTurnsBackAtEitherEdge()
    {
        var guy = gm.mainGuy.GetComponent<pedestrianControlUmbrellaGuy>();
        // 9.99 and -9.99 sit just inside the ±10 edges, so one second of walking reaches the edge
        // where the man must turn.
        gm.mainGuy.transform.position = new Vector3(9.99f, 1.5f, 0);
        Play("");
        Assert.True(guy.speed < 0 && gm.mainGuy.transform.position.x < 10);
        gm.mainGuy.transform.position = new Vector3(-9.99f, 1.5f, 0);
        Play("");
        Assert.True(guy.speed > 0 && gm.mainGuy.transform.position.x > -10);
    }

    [Fact]
    public void PedestriansFillEachSideUpToPedCountEveryFiveSeconds()
    {
        Play("", "", "", "", "");
        var left = GameObject.FindGameObjectsWithTag("pedestrian_L");
        var right = GameObject.FindGameObjectsWithTag("pedestrian_R");
        Assert.Equal((3, 3), (left.Length, right.Length));
        Assert.All(left, p => Assert.Equal(10f, p.transform.position.x));
        Assert.All(right, p => Assert.Equal(-10f, p.transform.position.x));
        // Removing one left pedestrian leaves a gap that the next five seconds must refill to
        // three.
        GameObject.Destroy(left[0]);
        Play("", "", "", "", "");
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("pedestrian_L").Length);
    }

    [Fact]
    public void PedestriansWalkAndDespawnPastTheirEdge()
    {
        Play("", "", "", "", "");
        Frames();
        var left = GameObject.FindGameObjectsWithTag("pedestrian_L")[0];
        var right = GameObject.FindGameObjectsWithTag("pedestrian_R")[0];
        Assert.InRange(left.GetComponent<pedestrianControl>().speed, -1.3f, -1f);
        Assert.True(left.transform.position.x < 10 && right.transform.position.x > -10);
        // Each pedestrian is placed just short of the edge it walks toward, so one frame carries
        // it past and it is removed.
        left.transform.position = new Vector3(-9.99f, 1, 0);
        right.transform.position = new Vector3(9.99f, 1, 0);
        Frames();
        Assert.DoesNotContain(left, Engine.scene);
        Assert.DoesNotContain(right, Engine.scene);
    }

    [Fact]
    public void RainWrapsToTheTopAndTheLeft()
    {
        var drop = Find("rain");
        // The drop is placed just inside x = 20 and y = 0, so one frame of movement crosses both
        // limits and wraps it to x = -20 and y = 60.
        drop.transform.position = new Vector3(19.99f, 0.01f, 0);
        Frames();
        Assert.Equal(new Vector3(-20, 60, 0), drop.transform.position);
    }
}
