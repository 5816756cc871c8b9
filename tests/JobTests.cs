/*
 * Runs each job of the aquarium, and then the rules the jobs rest on, by feeding the start's
 * commands to a fresh Aquarium and reading everything it prints. Play swaps Console.Out for a
 * StringWriter, so every echoed command, log line and HUD line lands in one string. After cuts
 * that string down to what one command printed. Numbers and its helpers pull positions and health
 * values out of it with regular expressions. The assertions compare those values or look for log
 * lines, which Debug.Log prints once per command.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Each job, then the rules the jobs rest on, through the start's own scene and commands as a player would run them.
public class JobTests
{
    private static string Play(params string[] lines)
    {
        // Console.Out is restored in finally, so a throwing command does not leave later tests
        // writing to the StringWriter.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Aquarium aquarium = new Aquarium();
            foreach (string line in lines) aquarium.Do(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // What the last run of the command printed, up to the next command.
    private static string After(string output, string command)
    {
        // Skips past the echoed line: 3 is the length of the "> " prefix plus the newline, so for
        // `wait 3` the rest starts right after "> wait 3" and its newline.
        string rest = output.Substring(output.LastIndexOf("> " + command + "\n") + command.Length + 3);
        // The next echo marks the end; the last command runs to the end of the output.
        int next = rest.IndexOf("> ");
        return next < 0 ? rest : rest.Substring(0, next);
    }

    /// <summary>
    /// Reads the first capture group of every match as an invariant-culture float, matching the F2
    /// format Vector3.ToString prints.
    /// </summary>
    private static float[] Numbers(string text, string pattern) =>
        Regex.Matches(text, pattern).Select(m => float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();

    // The x (or y) of each `show NAME` line, in order.
    private static float[] Shown(string output, string name, bool y = false) =>
        Numbers(output, name + (y ? @": position \([-\d.]+, ([-\d.]+)," : @": position \(([-\d.]+),"));

    private static string[] ShowLines(string output, string name) => Regex.Matches(output, name + ": .*").Select(m => m.Value).ToArray();

    /// <summary>
    /// Frame prints a HUD text only when it changes, so this lists health values as they change,
    /// not one per frame.
    /// </summary>
    private static float[] Health(string text) => Numbers(text, @"HUD: VITALIDAD: (-?[\d.]+)");

    [Fact]
    public void J1_FishIdlesThenPatrolsAndTurnsAtAWall()
    {
        string output = Play("wait 1.5", "show Fish", "wait 1.5", "show Fish",
            "touch Fish RightWall", "wait 0.3", "part Fish RightWall", "wait 1", "show Fish");

        float[] x = Shown(output, "Fish");
        // After 1.5 s the fish's 2 s idle countdown has not run out, so it is still at the origin.
        Assert.Equal(0f, x[0]);
        Assert.True(x[1] > 0);
        Assert.True(x[2] < x[1] - 0.5f);
    }

    [Fact]
    public void J2_FishSwimsToTheFoodAndEatsIt()
    {
        string output = Play("touch Fish Bolsa", "wait 0.1", "part Fish Bolsa",
            "touch FishRadar Food", "wait 1", "show Fish", "touch Fish Food", "wait 0.3", "show Food",
            "show Fish", "wait 1", "show Fish");

        // Food sits at (3, 1) and the fish starts at the origin, so moving toward it raises both x
        // and y.
        Assert.True(Shown(output, "Fish")[0] > 1 && Shown(output, "Fish", true)[0] > 0.3f);
        Assert.Contains("Plays eat", output);
        Assert.DoesNotContain("Food stops eat", output);
        Assert.Contains("active False", After(output, "show Food"));
        // 8 + 5 is capped at the start of 10.
        Assert.Equal(new float[] { 8, 10 }, Health(output));
        Assert.Contains("HUD: PUNTUACION: 1", output);
        // Back in Idle: it stays where it ate.
        Assert.Equal(Shown(output, "Fish")[1], Shown(output, "Fish")[2]);
    }

    [Fact]
    public void J3_TrappedFishLosesHealthOnThePaceAndEscapesWhenTheContactEnds()
    {
        string output = Play("touch Fish Bolsa", "wait 2.5", "part Fish Bolsa", "wait 3");

        // Starting health 10 less damagePower 2 twice: 8, then 6.
        Assert.Equal(new float[] { 8, 6 }, Health(output));
        // Once the contact has ended the health no longer changes, so no HUD health line is
        // printed.
        Assert.Empty(Health(After(output, "wait 3")));
    }

    [Fact]
    public void J4_CigaretteTouchingTheFishPoisonsItEverySecond()
    {
        string output = Play("touch Fish Cigarrillo", "wait 2.5", "part Fish Cigarrillo", "wait 2");

        Assert.Contains("TOXIC DAMAGE!", output);
        // From 10, three steps of damagePower 2 while the cigarette touches the fish.
        Assert.Equal(new float[] { 10, 8, 6, 4 }, Health(output));
        Assert.Empty(Health(After(output, "wait 2")));
    }

    [Fact]
    public void J5_DeadFishShowsTheScoreAndGoesBackToTheMenu()
    {
        // wait 9 is 90 frames, enough bag damage to bring 10 down to 0; the canvas's GameOverTimer
        // has maxSeconds 3, so the menu loads only within the following wait 3.5.
        string output = Play("touch Fish Bolsa", "wait 9", "wait 3.5");

        string death = After(output, "wait 9");
        Assert.Equal(0, Health(death).Last());
        Assert.Contains("HUD: PUNTUACION: 0", death);
        Assert.Contains("HUD: Conseguiste 0 puntos.", death);
        Assert.Contains("THE FISH IS DEAD", death);
        Assert.DoesNotContain("Loads scene Menu", death);
        Assert.Contains("Loads scene Menu", After(output, "wait 3.5"));
    }

    [Fact]
    public void J6_PlayerHoldsOneToolAtATimeAndNoneAtFirst()
    {
        string output = Play("click Bolsa", "send Tools setTijera", "send Tools setBotiquin",
            "click Bolsa", "show Bolsa", "click Cigarrillo");

        // With no tool held, the very first click, which is also the first frame the scene runs,
        // already plays the error sound.
        Assert.Contains("> click Bolsa\n100/100\nBolsa plays error", output);
        Assert.Contains("Bolsa plays error", After(output, "click Bolsa"));
        // The first aid kit replaced the scissors, so the click leaves the bag's alpha at its
        // starting 0.9.
        Assert.Contains("alpha 0.90", After(output, "show Bolsa"));
        Assert.Contains("Plays remove", output);
    }

    [Fact]
    public void J7_ScissorsCutTheBagInThreeSteps()
    {
        string output = Play("send Tools setMano", "click Bolsa", "show Bolsa", "send Tools setTijera",
            "click Bolsa", "show Bolsa", "click Bolsa", "click Bolsa", "show Bolsa");

        Assert.Contains("Bolsa plays error", output);
        Assert.Contains("Plays cut", output);
        Assert.DoesNotContain("Bolsa stops cut", output);
        string[] shown = ShowLines(output, "Bolsa");
        Assert.EndsWith("active True, alpha 0.90", shown[0]);
        Assert.EndsWith("active True, alpha 0.60", shown[1]);
        // Three scissor clicks use up vidas 3; the hand's click before them leaves the bag
        // untouched.
        Assert.EndsWith("active False, alpha 0.90", shown[2]);
    }

    [Fact]
    public void J8_CigaretteDriftsBetweenItsBoundsAndTheFirstAidKitRemovesIt()
    {
        string output = Play("show Cigarrillo", "wait 1", "show Cigarrillo", "wait 9", "show Cigarrillo", "wait 1",
            "show Cigarrillo", "click Cigarrillo", "send Tools setBotiquin", "click Cigarrillo", "show Cigarrillo");

        float[] x = Shown(output, "Cigarrillo");
        // From x 2.1 at speed 0.5, the 4.1 units down to minpos -2 take 8.2 s, so by the third
        // show, 10 s in, the drift has turned back up.
        Assert.True(x[1] < x[0] && x[3] > x[2]);
        Assert.Contains("Cigarrillo plays error", output);
        Assert.Contains("Plays remove", output);
        Assert.DoesNotContain("Cigarrillo stops remove", output);
        Assert.Contains("active False", After(output, "show Cigarrillo"));
    }

    [Fact]
    public void J9_ClothWipesTheOilFrameByFrame()
    {
        string output = Play("drag Petroleo 1", "show Petroleo", "send Tools setPanio",
            "drag Petroleo 50", "show Petroleo", "drag Petroleo 50", "show Petroleo");

        Assert.Contains("Petroleo plays error", output);
        string[] shown = ShowLines(output, "Petroleo");
        Assert.EndsWith("active True, alpha 1.00", shown[0]);
        // 50 wiping frames against maxVida 100 take alpha from 1.00 to 0.50; the next 50 use up
        // the rest.
        Assert.EndsWith("active True, alpha 0.50", shown[1]);
        Assert.Contains("active False", shown[2]);
    }

    [Fact]
    public void J10_EelFollowsAndCatchesTheFishFleesFromTheHandAndComesBack()
    {
        string output = Play("wait 1", "show Eel", "touch EelRadar Fish", "wait 1", "show Eel", "touch Eel Fish", "wait 0.5",
            "click Eel", "send Tools setMano", "click Eel", "click Eel", "click Eel", "wait 0.2", "show Eel",
            "part Eel Fish", "send Eel EelReset", "wait 0.5", "show Eel");

        // The eel starts at (8, -2) and the fish at the origin, so following the fish lowers x and
        // raises y.
        Assert.True(Shown(output, "Eel")[1] < Shown(output, "Eel")[0] && Shown(output, "Eel", true)[1] > Shown(output, "Eel", true)[0]);
        Assert.Contains("Catch!", output);
        Assert.Contains("TRAPPED DAMAGE!", output);
        Assert.Contains("Eel plays error", output);
        string[] shown = ShowLines(output, "Eel");
        // Three hand clicks match clicksToBeat 3 and leave the eel inactive until EelReset.
        Assert.Contains("active False", shown[2]);
        Assert.Contains("active True", shown[3]);
        // Back from the reset, it follows the fish that has left it, and does not catch it.
        Assert.DoesNotContain("Catch!", After(output, "wait 0.5"));
    }

    [Fact]
    public void J11_MenuButtonsLoadASceneQuitOrPause()
    {
        string output = Play("send Play OnClick", "send Exit OnClick",
            "send Pause OnClick", "wait 3", "show Fish", "send Pause OnClick", "wait 2.5", "show Fish",
            "send Pause OnClick", "wait 1", "show Fish", "send Pause OnClick", "wait 1", "show Fish");

        Assert.Contains("Play plays click\nLoads scene Acuario", output);
        Assert.Contains("Exit plays click\nApplication quits", output);
        Assert.Contains("Pause plays click", output);
        // Paused, the idle timer stalls; resumed, it runs out and the fish patrols; paused again, it stops moving.
        float[] x = Shown(output, "Fish");
        // Paused through wait 3, the fish is still at x 0; resumed, the 2.5 s exceed the idle
        // timer's maxSeconds 2.
        Assert.Equal(0f, x[0]);
        Assert.True(x[1] > 0);
        Assert.Equal(x[1], x[2]);
        Assert.True(x[3] > x[2]);
    }

    [Fact]
    public void HealthStaysBetweenZeroAndItsStart()
    {
        string output = Play("touch Fish Bolsa", "wait 4.5", "part Fish Bolsa", "touch Fish Food", "wait 0.2",
            "touch Fish Bolsa", "wait 12");

        // Bag hits of 2 give 8, 6, 4; food adds healPower 5 for 9; then 7, 5, 3, 1, and the hit
        // from 1 stops at 0, not -1.
        Assert.Equal(new float[] { 8, 6, 4, 9, 7, 5, 3, 1, 0 }, Health(output));
    }

    [Fact]
    public void DeadIsFinal()
    {
        string output = Play("touch Fish Bolsa", "wait 9", "part Fish Bolsa", "wait 3", "show Fish", "wait 3", "show Fish");

        // The bag contact ends after death, yet the fish does not move between the two shows.
        Assert.Equal(Shown(output, "Fish")[0], Shown(output, "Fish")[1]);
        Assert.Contains("THE FISH IS DEAD", After(output, "wait 3"));
    }

    [Fact]
    public void TrappedFishEscapesOnlyWhenTheTrapContactEnds()
    {
        string output = Play("touch Eel Fish", "wait 0.5", "send Tools setMano", "click Eel", "click Eel", "click Eel",
            "wait 0.2", "show Eel", "wait 2.5", "part Eel Fish", "wait 3");

        Assert.Contains("active False", After(output, "show Eel"));
        // Only one health change, to 6, shows during wait 2.5 while the fish is trapped.
        Assert.Equal(new float[] { 6 }, Health(After(output, "wait 2.5")));
        Assert.Empty(Health(After(output, "wait 3")));
    }
}
