// Does the engine's part for the game: opens the start screen, lets game time follow real time, runs
// frames and passes the clicks typed one a line (start, 0 to 9, retry, wait N, exit).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// Opens the start screen, then reads one command a line until input ends or the line is exit.
// Before each command, the engine runs frames for the real time since the last line. The command
// is then applied, one more frame runs and a one-line summary of the screen is printed. Unknown
// lines only let time pass, and an exception from a click is printed without ending the loop.
Engine.scenes = Scenes.build;
SceneManager.LoadScene(1);
// LoadScene only marks the scene as pending, and this frame is what builds it.
Engine.Frame();
Console.WriteLine(Screen());
var clock = Stopwatch.StartNew();
for (string line; (line = Console.ReadLine()?.Trim()) != null && line != "exit";)
{
    Engine.Run((float)clock.Elapsed.TotalSeconds);
    // Restarting here makes the next catch-up cover only the wait for the next line, typing
    // included.
    clock.Restart();
    var uiManager = Object.FindObjectOfType<UIManager>();
    try
    {
        if (line == "start")
        {
            // The ?. makes start do nothing once the game scene has replaced the start screen.
            Object.FindObjectOfType<StartScreenManager>()?.StartScreenBtns[0].onClick.Invoke();
        }
        else if (line.Length == 1 && char.IsDigit(line[0]) && uiManager != null && !uiManager.gameOverCanvass.blocksRaycasts)
        {
            // The character's offset from '0' picks the key, so "7" clicks keypad[7].
            Scenes.keypad[line[0] - '0'].onClick.Invoke();
        }
        else if (line == "retry" && uiManager != null && uiManager.gameOverCanvass.interactable)
        {
            uiManager.retry.onClick.Invoke();
        }
        else if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), out float seconds))
        {
            // At 20 ms a frame, "wait 2.5" runs 125 frames.
            Engine.Run(seconds);
        }
    }
    catch (Exception e)
    {
        Console.WriteLine(e);
    }
    Engine.Frame();
    Console.WriteLine(Screen());
}

static string Screen()
{
    var uiManager = Object.FindObjectOfType<UIManager>();
    // No UIManager means the game scene is not loaded yet.
    if (uiManager == null)
    {
        return "start screen: type start to play";
    }
    var color = uiManager.colorIndicatorPanel.color;
    return $"scenario {Active(Object.FindObjectOfType<SceneTransitionManager>().scenarioHolder)}"
        + $" | hints {Texts(uiManager.hints)} | entry {Texts(Object.FindObjectOfType<PlayerInputManager>().inputDisplay)}"
        + $" | time {Object.FindObjectOfType<TimeManager>().timeUI.text}"
        + $" | health {string.Join(" ", uiManager.damageIndicators.Select(d => d.alpha))}"
        + $" | panel {color.r},{color.g},{color.b},{color.a} | transmitted {uiManager.transmitted.alpha}"
        + $" | bot {Active(uiManager.heroBots)} | game over {uiManager.gameOverCanvass.alpha}";
}

static string Texts(List<Text> texts)
{
    return string.Join(" ", texts.Select(t => t.text));
}

static string Active(IList<GameObject> gameObjects)
{
    var active = Enumerable.Range(0, gameObjects.Count).Where(x => gameObjects[x].activeSelf);
    // Lists indices, not names, so only the third object active gives "2" and none gives "-".
    return active.Any() ? string.Join(" ", active) : "-";
}
