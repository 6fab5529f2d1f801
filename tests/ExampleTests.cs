/*
 * Runs the example program as a child process for each test, feeding it text commands and checking
 * what it prints after each prompt. Play splits the output into one string per command, Shows
 * asserts substrings, and Number pulls an integer out with a regular expression so that values
 * depending on timing can be checked within a range. The last test instead builds a ParseServer in
 * this process and advances frames with Host.Frame to see when its callbacks fire.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using ObreDor.Social;
using Parse;
using UnityEngine;
using Xunit;

public class ExampleTests
{
    // Plays the example in a working folder of its own with commands separated by ';'. Step 0 is what the
    // start printed, step i what command i printed.
    static string[] Play(string commands, string folder = null)
    {
        // Without a folder, each run gets a fresh temporary working directory, so anything the
        // example saves is never carried from one test to another.
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            WorkingDirectory = folder ?? Directory.CreateTempSubdirectory().FullName,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using Process example = Process.Start(start);
        // The trailing quit ends the session after the last command, so the process exits and
        // ReadToEnd can return.
        example.StandardInput.Write(commands.Replace(';', '\n') + "\nquit\n");
        example.StandardInput.Close();
        // Reading all output before WaitForExit keeps the child from blocking on a full output
        // pipe while this side waits for it to exit.
        string output = example.StandardOutput.ReadToEnd();
        example.WaitForExit();
        // The program prints "> " at the start of a line before each command. The added newline
        // also lets a prompt at the very start of output act as a separator. For "car…\n> fuel…\n>
        // " the result is the start text, the first command's text and an empty tail.
        return ("\n" + output).Split("\n> ");
    }

    static void Shows(string text, params string[] parts)
    {
        foreach (string part in parts) Assert.Contains(part, text);
    }

    /// <summary>
    /// If the pattern does not match, group 1 is empty and int.Parse throws, which fails the test.
    /// </summary>
    static int Number(string text, string pattern) => int.Parse(Regex.Match(text, pattern).Groups[1].Value);

    [Fact]
    public void StartingARunSpawnsTheCarFullAndRepairedAndMovesTheMusicOn()
    {
        // An empty command list yields only the start output plus the text printed for quit.
        string start = Play("")[0];
        Shows(start, "song Gameplay Drive", "car: Coupe at (0.00, 0.80, 0.00) facing (0.00, 0.00, 1.00), RedPaint, layer 8",
            "lights: BackReflectionFlares on, BackFlares on, LightPoint on, LightBeam on", "following Coupe", "fuel 1.00 | health 1.00");
    }

    [Fact]
    public void DrivingCountsDistanceAndBurnsFuelAndOverspeedTurnsTheScoreRedUntilItEnds()
    {
        // Step 2 adds 0.14 distance, while steps 1 and 3 add 0.12 each; only step 2 prints the
        // score in red, and step 3 prints it white again.
        string[] step = Play("drive 1 1;drive 1.2 1;drive 1 1");
        Shows(step[1], "points 120 RGBA(1.000, 1.000, 1.000, 1.000) | distance 0.12 | fuel 0.99");
        Shows(step[2], "RGBA(1.000, 0.000, 0.000, 1.000) | distance 0.26 | fuel 0.97");
        Shows(step[3], "RGBA(1.000, 1.000, 1.000, 1.000) | distance 0.38");
    }

    [Fact]
    public void HitsTakeHealthWithAFadingFlashAndZeroHealthEndsTheRun()
    {
        // After hit 30 the health shows 0.70 and the flash 0.60. One idle second fades the flash
        // to 0.00, and by the fourth step the health reads 0.00 with no new 0.60 flash.
        string[] step = Play("hit 30;drive 0 1;hit 80;hit 10");
        Shows(step[1], "health 0.70", "blood: 0.60");
        Shows(step[2], "blood: 0.00");
        Shows(step[3], "sound car_crash");
        Shows(step[4], "health 0.00");
        Assert.DoesNotContain("blood: 0.60", step[4]);
    }

    [Fact]
    public void NearMissesBuildAColouredComboThatBreaksWhenItsBarDrains()
    {
        // The three passes come one after another, so the pitch rises from 1.2 on the first to 1.6
        // on the third. The later two-second drive lets the combo lapse, and the finish screen's
        // row 3 reports the three near misses.
        string[] step = Play("drive 1.2 0.5;pass;pass;pass;drive 1.2 2;crash;finish");
        Shows(step[2], "sound nearmiss volume 1 pitch 1.2");
        Shows(step[4], "sound nearmiss volume 1 pitch 1.6", "combo COMBO x3!",
            "near-miss popups: NEARMISS! [ffffff]x1 (animated) ; NEARMISS! [fff77b]x2 (animated) ; NEARMISS! [fff000]x3 (animated)");
        Shows(step[5], "combo -");
        Shows(step[7], "row 3: Near misses | 3 | 60");
    }

    [Fact]
    public void ACarTooFarToTheSideOrPassedTooSlowlyScoresNothing()
    {
        // The first pass has a 1.5 argument, and the second comes after a drive with 1.05 as its
        // first argument instead of 1.2; neither prints a nearmiss.
        string[] step = Play("drive 1.2 0.5;pass 1.5;drive 1.05 0.5;pass");
        Assert.DoesNotContain("nearmiss", step[2] + step[4]);
    }

    [Fact]
    public void FuelCansSpawnBelowTheThresholdUpToACapThatEachPickupLowers()
    {
        // With a full tank no can appears. After the long drive, cans appear until three are
        // counted and the next request adds none. After the pickup (fuel 0.49) the count reaches
        // five before stopping again.
        string[] step = Play("fuelcan;drive 5 11;fuelcan;fuelcan;fuelcan;fuelcan;pickup 10;fuelcan;fuelcan;fuelcan");
        Assert.DoesNotContain("fuel cans", step[1]);
        Shows(step[5], "fuel cans: 3");
        Assert.DoesNotContain("fuel cans", step[6]);
        Shows(step[7], "fuel 0.49");
        Shows(step[9], "fuel cans: 5");
        Assert.DoesNotContain("fuel cans", step[10]);
    }

    [Fact]
    public void ACrashOpensTheRevivePanelsInSlowMotion()
    {
        string[] step = Play("drive 1 1;crash;drive 0 2;pause;revive video;drive 0 1");
        Shows(step[2], "sound car_crash volume 1 pitch 1", "analytics Crash 1", "following nothing", "glass: 1.00",
            "revive panels: ReviveVideo shown");
        Shows(step[3], "time 0.00");
        Shows(step[6], "time 1.00");
    }

    [Fact]
    public void AVideoReviveRestoresTheCarWhichBlinksForFiveSecondsAndIsThenUsedUp()
    {
        // The hit leaves half health, so the revived car's 1.00 comes from the revive; layer 9
        // marks the blinking period and layer 8 returns after five seconds.
        string[] step = Play("hit 50;crash;revive video;drive 1 5;crash;revive video");
        Shows(step[3], "revive Video: Ok", "health 1.00", "layer 9");
        Shows(step[4], "layer 8");
        Shows(step[5], "windows: FinishGameWindow");
        Shows(step[6], "revive Video: AllUsed");
    }

    [Fact]
    public void GoldRevivesDoubleTheirCostUntilTheGoldRunsShortAndTheFinishButtonStillWorks()
    {
        // After the first gold revive 150 gold is left, and the next quoted cost is 200, so the
        // second attempt reports NotEnoughGold.
        string[] step = Play("crash;revive gold;extreme;crash;revive gold;finish");
        Shows(step[2], "revive Gold: Ok", "gold: 150");
        Shows(step[3], "car: Coupe at (1.80, 0.80,");
        Shows(step[4], "revive cost: 200");
        Shows(step[5], "revive Gold: NotEnoughGold");
        Shows(step[6], "windows: FinishGameWindow");
    }

    [Fact]
    public void TheFinishWindowShowsTheTotalsAndStatsRowsAndSendsTheWeeklyResult()
    {
        string[] step = Play("drive 1.2 2;levelup;crash;finish");
        string finish = step[4];
        Shows(finish, "banner hidden", "revive panels: ReviveVideo off, hidden", "windows: FinishGameWindow, LevelUpWindow", "| Aborted",
            "finish window: alpha 1.00", "row 0: Distance | 0.29 | 14", "row 1: Time on speed | 0.24 | 23", "row 4: Prestige | +10% | \n", "gold 37,");
        Assert.DoesNotContain("ad shown", finish);
        int points = Number(step[3], @"points (\d+) ");
        // Prestige adds 10 percent to the points read just before finishing; the upper bound
        // allows for one more point gained in between. For 200 points the range is 220 to 221.
        Assert.InRange(Number(finish, @"alpha 1.00, points (\d+)"), (int)(points * 1.1), (int)((points + 1) * 1.1));
        // The weekly result sent to the server must equal the final points shown in the finish
        // window.
        Shows(finish, "parse updateWeeklyResult userId=player, result=" + Number(finish, @"alpha 1.00, points (\d+)"));
    }

    [Fact]
    public void AWatchedVideoDoublesPointsAndGoldAndASkippedOneGivesNothing()
    {
        // The first double request is skipped and must leave the finish window unchanged; the
        // second doubles points and gold; the third finds the button already gone.
        string[] step = Play("drive 1.2 2;crash;finish;double skip;double;double");
        Assert.DoesNotContain("finish window", step[4]);
        int points = Number(step[3], @"alpha 1.00, points (\d+)");
        // Allows one extra point from rounding when the shown points are doubled.
        Assert.InRange(Number(step[5], @"finish window: alpha 1.00, points (\d+)"), points * 2, points * 2 + 1);
        Shows(step[5], $"gold {Number(step[3], @"gold (\d+)") * 2}, double button hidden", "row 6: Extra points | +100% |");
        Shows(step[6], "no double-reward button");
    }

    [Fact]
    public void PausingStopsTheRunAndResumingRestoresTheTimeScale()
    {
        string[] step = Play("pause;drive 1 1;pause");
        Shows(step[1], "time 0.00");
        Shows(step[2], "distance 0.00");
        Shows(step[3], "time 1.00");
        // Called directly in this process rather than through the example: two pauses followed by
        // one resume must still restore a time scale of 1.
        PauseManager.setPause(true);
        PauseManager.setPause(true);
        PauseManager.setPause(false);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SensitivityStepsWithinZeroToOneAndIsReadBackOnTheNextStart()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        // Each step is 0.10: step 1 shows 0.60 and step 5 reaches 1.00, step 6 prints nothing at
        // the top, and the final minus leaves 0.90, which a new run in the same folder reads back.
        string[] step = Play("sens +;sens +;sens +;sens +;sens +;sens +;sens -", folder);
        Shows(step[1], "sensitivity: 0.60");
        Shows(step[5], "sensitivity: 1.00");
        Assert.DoesNotContain("sensitivity", step[6]);
        Assert.Contains("sensitivity: 0.90", Play("", folder)[0]);
    }

    [Fact]
    public void PanelsSlideInAndOutAndHidingAlsoHidesTheBuyPanel()
    {
        string[] step = Play("show;drive 0 1;hide;drive 0 1");
        Shows(step[2], "menu: showing: Shop shown at y 0.00, Garage hidden at y -10.00, BuyPanel shown at y 2.00");
        Shows(step[4], "menu: not showing: Shop hidden at y -10.00, Garage shown at y 1.00, BuyPanel hidden at y -10.00");
    }

    [Fact]
    public void TheSwitchButtonsPageTheScrollViewAndStopAtTheEnds()
    {
        // The first prev and the third next print nothing because the view is already at its first
        // or last item; each page moves the content by 10 units.
        string[] step = Play("prev;next;next;next;prev");
        Assert.DoesNotContain("scroll view", step[1]);
        Shows(step[2], "scroll view: item 1, content at x -10.00");
        Shows(step[3], "scroll view: item 2, content at x -20.00");
        Assert.DoesNotContain("scroll view", step[4]);
        Shows(step[5], "scroll view: item 1, content at x -10.00");
    }

    [Fact]
    public void TheWetRoadDriesItsReflectionsAtTheCurvesPeak()
    {
        // After 2.6 seconds the reflection is off at full wet power; one second later it is on
        // again at 0.80.
        string[] step = Play("drive 0 2.6;drive 0 1");
        Shows(step[1], "wet road: reflection off, wet power 1.00");
        Shows(step[2], "wet road: reflection on, wet power 0.80");
    }

    [Fact]
    public void TheSendButtonSavesAWeeklyResultOnTheServer()
    {
        string send = Play("send")[1];
        Shows(send, "parse updateWeeklyResult userId=player, result=400", "sent, result:True");
    }

    [Fact]
    public void TheFinishEffectAndThePlayerLightsAndTheButtonEffect()
    {
        string[] step = Play("drive 1 1;effect;lights;press");
        Shows(step[2], "bus DriveSounds fades to 0 in 0.5 s", "time 0.");
        Shows(step[3], "lights: BackReflectionFlares off, BackFlares off, LightPoint off, LightBeam off");
        Shows(step[4], "effect: playing");
    }

    [Fact]
    public void TheParseServerAnswersEachCallOnTheFrameThread()
    {
        var server = new GameObject("ParseServer").AddComponent<ParseServer>();
        var answers = new List<object>();
        // The callback for each call goes into answers, so the list order is the order in which
        // callbacks fire.
        server.SaveUser(new LeaderboardUser { id = "ann", name = "Ann", bestScore = 300 }, answers.Add);
        server.SaveUser(new LeaderboardUser { id = "bob", name = "Bob", bestScore = 700 }, answers.Add);
        server.SaveWeeklyResult("ann", 50, answers.Add);
        server.SaveWeeklyResult("ann", 20, answers.Add);
        // Three frames deliver all four saves. Answer 3 is the second weekly save and still holds
        // 50, so the lower result of 20 did not replace it.
        for (int i = 0; i < 3; i++) Host.Frame(0.1f);
        Assert.Equal(4, answers.Count);
        Assert.Equal(50, ((ParseObject)answers[3]).Get<int>("result"));
        server.GetWeeklyResult("ann", new[] { "ann", "bob" }, answers.Add);
        server.GetUsers(new[] { "ann", "bob", "eve" }, "bestScore", answers.Add);
        // Nothing arrives during the calls themselves; both answers come only with the next frame.
        Assert.Equal(4, answers.Count);
        Host.Frame(0.1f);
        Assert.Equal(new Dictionary<string, object> { { "ann", 50 } }, answers[4]);
        var users = (List<ParseObject>)answers[5];
        // Users come back ordered by bestScore, highest first, and the unknown id eve adds no
        // entry.
        Assert.Equal(new object[] { "Bob", "Ann" }, users.ConvertAll(u => u["name"]));
    }
}
