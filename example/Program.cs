/*
 * Reads commands from standard input, one a line, and turns each into a call on the running game's
 * objects through Run. It then advances frames and has Print report what changed. Scene.Load must
 * run first, because Run, Pass and Screen read the singletons and fields that the scene sets up.
 * Anything the game writes to Console is captured in log and printed later, grouped, by Print.
 * Print then writes the HUD line and only those screen parts whose text differs from what the
 * shown dictionary last recorded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ObreDor;
using UnityEngine;
using UnityEngine.Advertisements;

// Does Unity's part: loads the gameplay scene, then runs one command a line at 30 frames a second of real
// time and prints what the screen shows after each.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Printed in place of a report whenever a command is unknown, lacks a word or has a number that
// does not parse.
const string usage = "commands: drive SPEED SECONDS | pass [GAP] | hit DAMAGE | crash | revive video|gold | extreme | finish | double [skip]"
    + " | fuelcan | pickup AMOUNT | pause | sens +|- | show | hide | next | prev | send | press | effect | lights | levelup | quit";
// The real console is kept here before the redirect, so the report itself still reaches the user.
TextWriter screen = Console.Out;
var log = new StringWriter();
// From here on, anything else written to Console collects in log until Print folds and clears it.
Console.SetOut(log);
// Maps each screen part to the state last printed for it. It starts empty, so the first Print
// lists every part whose state is not an empty string.
var shown = new Dictionary<string, string>();
Scene scene = Scene.Load();
// 0.2 × 30 = 6 frames run before the first report.
Frames(0.2f);
Print();
// Stops at the end of input or at a line that is "quit" once trimmed; blank lines are skipped
// without being echoed.
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    screen.WriteLine("> " + line.Trim());
    try
    {
        // An unknown command makes Run return false. Turning that into a FormatException sends it
        // down the same usage path as a missing word (IndexOutOfRangeException) or a bad number.
        // Any other exception is not caught here.
        if (!Run(words)) throw new FormatException();
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        screen.WriteLine(usage);
        continue;
    }
    // A fifth of a second, so that what the command started shows.
    Frames(0.2f);
    Print();
}

void Frames(float seconds)
{
    // Each Host.Frame call advances one frame of 1/30 s. The count is seconds × 30, rounded: 0.2
    // gives 6 frames, 1/30 gives 1, and 0.01 gives none.
    for (int i = 0; i < Math.Round(seconds * 30); i++) Host.Frame(1 / 30f);
}

// Returns true when the command was handled and false when words[0] matches no case. The
// singletons are read again on each call.
bool Run(string[] words)
{
    GamePlayManager game = GamePlayManager.instance;
    Transform car = PlayerControl.instance.transform;
    switch (words[0])
    {
        case "drive":
            // The speed is set before the frames run. For example, "drive 1 2" runs 60 frames, and
            // at PlayerControl's cruiseSpeed of 20 the car moves about 40 units forward.
            PlayerControl.instance.control.currentSpeed = float.Parse(words[1]);
            Frames(float.Parse(words[2]));
            break;
        case "pass":
            // With no GAP word, the traffic car passes 0.5 units from the player's side.
            Pass(words.Length > 1 ? float.Parse(words[1]) : 0.5f);
            break;
        case "hit": game.DecHealth(float.Parse(words[1])); break;
        case "crash": game.GameOver(); break;
        case "revive":
            // The revive button: it waits for the continue only when the race allows the revive.
            ReviveReason reason = words[1] == "video" ? ReviveReason.Video : words[1] == "gold" ? ReviveReason.Gold : throw new FormatException();
            ReviveStatus status = DataModel.RaceManager.CurrentRace.CanRevive(reason);
            if (status == ReviveStatus.Ok)
            {
                ReviveManager.Instance.WaitForContinue();
                // The status ReviveCar returns replaces the status from the check, and this is
                // what gets logged.
                status = game.ReviveCar(reason);
            }
            Debug.Log("revive " + reason + ": " + status);
            break;
        case "extreme": game.ExtremeRevive(0, true, true); break;
        case "finish": ReviveManager.Instance.HideAndShowFinishWindow(); break;
        case "double":
            // Chooses the outcome Advertisement.result holds for the click: Skipped for "double
            // skip", Finished otherwise.
            Advertisement.result = words.Length > 1 && words[1] == "skip" ? ShowResult.Skipped : ShowResult.Finished;
            // Windows.created is oldest first, so the button clicked is the one in the oldest open
            // window whose button is active in the hierarchy.
            DoublePointsFinishGame button = Windows.created.Select(w => w.GetComponentInChildren<DoublePointsFinishGame>()).FirstOrDefault(b => b != null && b.gameObject.activeInHierarchy);
            if (button == null) Debug.Log("no double-reward button");
            else button.SendMessage("OnClick");
            break;
        // Places the can 20 units ahead of the car, along and facing the car's forward direction.
        case "fuelcan": game.SpawnFuelCan(car.position + car.forward * 20, car.forward); break;
        case "pickup": game.AddFuel(float.Parse(words[1])); break;
        case "pause": PauseManager.togglePause(); break;
        // Any "sens" word other than + or - falls through to default and prints the usage line. A
        // bare "sens" does the same through the index error.
        case "sens" when words[1] == "+": scene.sensitivity.OnClickPlus(); break;
        case "sens" when words[1] == "-": scene.sensitivity.OnClickMinus(); break;
        case "show": scene.testShow.Show(); break;
        case "hide": scene.testShow.Hide(); break;
        case "next": scene.nextButton.SendMessage("OnClick"); break;
        case "prev": scene.previousButton.SendMessage("OnClick"); break;
        case "send": scene.sendButton.SendMessage("OnClick"); break;
        // Sends OnPress with true, as a button being pressed down.
        case "press": scene.effectButton.SendMessage("OnPress", true); break;
        case "effect": game.FinishEffect(); break;
        case "lights": game.DisablePlayerLights(); break;
        case "levelup": LevelNotifier.showLevel = true; break;
        default: return false;
    }
    return true;
}

// A traffic car just ahead, gap units to the side; frames run until the player has driven past it.
void Pass(float gap)
{
    Transform car = PlayerControl.instance.transform, mob = scene.traffic.transform;
    Vector3 carSize = PlayerControl.instance.mecollider.size, mobSize = mob.GetComponent<ME.MECollider>().size;
    // With both colliders sized (1,1,2) and a gap of 0.5, the traffic car goes to x + 1.5 and z +
    // 2.5. Its side edge is then 0.5 from the car's, and its back is 0.5 ahead of the car's front.
    mob.position = car.position + new Vector3((carSize.x + mobSize.x) / 2 + gap, 0, (carSize.z + mobSize.z) / 2 + 0.5f);
    // Both flags are cleared so that the same traffic car starts each pass as not yet near-missed.
    scene.traffic.nearMissed = scene.traffic.nearMissCondidate = false;
    // Frames run one at a time until the car's z exceeds the traffic car's by more than half their
    // summed lengths, here 2. At speed 1 that covers 4.5 units in about 7 frames. The 600-frame
    // cap (20 s) ends the loop if the car is not moving.
    for (int i = 0; i < 600 && car.position.z - mob.position.z <= (carSize.z + mobSize.z) / 2; i++) Frames(1 / 30f);
}

// The log lines of the command (lines alike but for their numbers folded into the last of them), the HUD,
// then every part of the screen that changed.
void Print()
{
    // Lines that differ only in their numbers share a group, because every number becomes '#'. For
    // example, "fuel 99.5" then "fuel 99" prints "fuel 99 (x2)". Groups keep the order of their
    // first line.
    foreach (var alike in log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).GroupBy(l => Regex.Replace(l, @"-?\d+(\.\d+)?", "#")))
        screen.WriteLine(alike.Count() > 1 ? $"{alike.Last()} (x{alike.Count()})" : alike.Last());
    // Emptying the buffer keeps the next command's report to that command's own lines.
    log.GetStringBuilder().Clear();
    GameScoresView view = GameScoresView.instance;
    UILabel combo = ComboVisual.instance.label;
    // The HUD line is printed after every command, changed or not. The combo shows "-" while its
    // label is invisible.
    screen.WriteLine($"points {view.scoresLabel.text} {view.scoresLabel.color} | distance {view.distanceLabel.text} | fuel {view.fuelSlider.value:0.00}"
        + $" | health {view.healthSlider.value:0.00} | combo {(combo.alpha > 0 ? combo.text : "-")} | time {Time.timeScale:0.00} | {DataModel.RaceManager.CurrentRace.Status}");
    foreach ((string part, string state) in Screen())
    {
        // A part whose state matches the last printed one is skipped; an unseen part counts as "".
        if (shown.GetValueOrDefault(part, "") == state) continue;
        shown[part] = state;
        screen.WriteLine($"  {part}: {state}");
    }
}

// Yields each screen part's name with its state text, in a fixed order. The finish-window parts
// and one "row i" per stats.Count appear only while some open window has a
// GameFinishScrollDelegate.
IEnumerable<(string, string)> Screen()
{
    // For example, "ReviveGold off, hidden at y -10.00" describes an inactive panel at its hidden
    // marker.
    string Panel(Showable panel) => $"{panel.name} {(panel.gameObject.activeInHierarchy ? "" : "off, ")}{(panel.showed ? "shown" : "hidden")} at y {panel.transform.position.y:0.00}";
    // Lists only the pool's visible labels (alpha above 0), joined by " ; ". An all-invisible pool
    // gives an empty string.
    string Popups(LabelProvider[] pool) => string.Join(" ; ", pool.Where(p => p.label.alpha > 0).Select(p => p.label.text + (p.anim.isPlaying ? " (animated)" : "")));
    PlayerControl player = PlayerControl.instance;
    var visuals = player.GetComponent<CarVisuals>();
    yield return ("song", PlaylistController.Instances[0].CurrentPlaylistClip.name);
    yield return ("car", $"{player.name} at {player.transform.position} facing {player.transform.forward}, {visuals.bobyMesh.material.name}, layer {visuals.ignoredColliders[0].gameObject.layer}");
    yield return ("camera", $"at {CamSmoothFollow.instance.transform.position} following {CamSmoothFollow.instance.target?.name ?? "nothing"}");
    yield return ("lights", string.Join(", ", new[] { visuals.backReflectionFlares, visuals.backFlares, visuals.lightPoint, visuals.lightBeam }.Select(l => l.name + (l.activeSelf ? " on" : " off"))));
    yield return ("glass", $"{GamePlayManager.instance.glassTexture.alpha:0.00}");
    yield return ("blood", $"{GamePlayManager.instance.bloodTexture.alpha:0.00}");
    yield return ("near-miss popups", Popups(guiEffectsManager.getInstance().NearMissLabels));
    yield return ("cash popups", Popups(guiEffectsManager.getInstance().CoinsLabels));
    ReviveManager revive = ReviveManager.Instance;
    yield return ("revive panels", string.Join(", ", new[] { revive.reviveFreeGO, revive.reviveGoldGO, revive.finishGO }.Select(Panel)));
    // A null cost text is reported as an empty string.
    yield return ("revive cost", revive.reviveGoldGO.GetComponentInChildren<ReviveCost>().costLabel.text ?? "");
    yield return ("gold", DataModel.Inventory.Gold.ToString());
    yield return ("fuel cans", GameObject.FindGameObjectsWithTag("FuelCan").Length.ToString());
    yield return ("windows", string.Join(", ", Windows.created.Select(w => w.name)));
    GameFinishScrollDelegate stats = Windows.created.Select(w => w.GetComponent<GameFinishScrollDelegate>()).FirstOrDefault(d => d != null);
    if (stats != null)
    {
        var button = stats.GetComponentInChildren<DoublePointsFinishGame>();
        yield return ("finish window", $"alpha {stats.GetComponent<UIPanel>().alpha:0.00}, points {stats.pointsLabel.text}, gold {stats.goldLabel.text}, double button {(button.gameObject.activeSelf ? "shown" : "hidden")}");
        for (int i = 0; i < stats.Count; i++)
        {
            var row = stats.GetComponent<DynamicScrollView>().GetObjectAt(i).GetComponent<ScrollItemPropertyView>();
            yield return ("row " + i, $"{row.captionLabel.text} | {row.valueLabel.text} | {row.moneyLabel.text}");
        }
    }
    yield return ("sensitivity", $"{scene.sensitivity.slider.value:0.00}");
    yield return ("menu", $"{(scene.testShow.isShowing ? "showing" : "not showing")}: {string.Join(", ", scene.testShow.showables.Concat(scene.testShow.hidables).Append(BuyButton.Instance.root).Select(Panel))}");
    yield return ("scroll view", $"item {scene.scrollView.current}, content at x {scene.scrollView.content.position.x:0.00}");
    yield return ("effect", scene.effectButton.effect.isPlaying ? "playing" : "not playing");
    yield return ("wet road", $"reflection {(scene.wetRoad.fxCamera.isActive ? "on" : "off")}, wet power {scene.wetRoad.mats[0].GetFloat("_WetPower"):0.00}");
}
