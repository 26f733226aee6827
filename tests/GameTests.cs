/*
 * Plays the game through the stub engine and checks the start screen, the code and its hints,
 * keypad entry, wrong and right codes, the timer, lives, game over, retry and the six scenarios.
 * The constructor captures the console, so sounds, which are written there as clip names, can be
 * counted. It then opens the start screen and clicks Start. Game time passes only through
 * Engine.Frame and Engine.Run, at 20 ms a frame, so every wait below is in game seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: one class, so the tests run one at a time.
public class GameTests
{
    readonly StringWriter console = new StringWriter();

    // Each test plays from the start screen, as the example does: open it, click Start, run a frame.
    public GameTests()
    {
        Console.SetOut(console);
        Engine.scenes = Scenes.build;
        SceneManager.LoadScene(1);
        Engine.Frame();
        Find<StartScreenManager>().StartScreenBtns[0].onClick.Invoke();
        // This frame carries out the load that the Start click requested, so each test begins in
        // the game scene.
        Engine.Frame();
    }

    static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    static List<int> Code => Find<PlayerInputManager>().randomizer.frequencyChannels;

    static Color Panel => Find<UIManager>().colorIndicatorPanel.color;

    static float[] Health => Find<UIManager>().damageIndicators.Select(d => d.alpha).ToArray();

    static int[] Active(IEnumerable<GameObject> gameObjects)
    {
        // Gives the indices of active objects, so only the second one active gives [1].
        return gameObjects.Select((o, x) => o.activeSelf ? x : -1).Where(x => x >= 0).ToArray();
    }

    static string Texts(IEnumerable<UnityEngine.UI.Text> texts)
    {
        return string.Join(" ", texts.Select(t => t.text));
    }

    // The code turned by that many places, as the hints show it.
    static string Turned(int turn)
    {
        // Place x reads Code[(x + turn) % 4], so code 2 5 7 9 at turn 1 reads 5 7 9 2.
        return string.Join(" ", Code.Select((d, x) => Code[(x + turn) % 4]));
    }

    static void Type(IEnumerable<int> digits)
    {
        // The digits are copied first, since Type(Code) passes the live list and the clicks could
        // change it mid-loop.
        foreach (int digit in digits.ToArray())
        {
            Scenes.keypad[digit].onClick.Invoke();
        }
    }

    int Played(string clip)
    {
        // Only whole lines equal to the clip name count, and they are counted over everything
        // written since the constructor.
        return console.ToString().Split(Environment.NewLine).Count(line => line == clip);
    }

    [Fact]
    public void StartOpensTheGame()
    {
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Find<SceneTransitionManager>() != null);
    }

    [Fact]
    public void ALevelBegins()
    {
        int scenario = Find<SceneTransitionManager>().number;
        Assert.Equal(new[] { scenario }, Active(Find<SceneTransitionManager>().scenarioHolder));
        Assert.Equal(4, Code.Count);
        // The first digit is left out here because each scenario sets it, as checked further down.
        Assert.All(Code.Skip(1), digit => Assert.InRange(digit, 1, 9));
        Assert.Contains(Texts(Find<UIManager>().hints), Enumerable.Range(0, 4).Select(Turned));
        Assert.Equal("60", Find<TimeManager>().timeUI.text);
    }

    [Fact]
    public void EachKeyPlaysItsSoundAndFillsTheNextPlace()
    {
        Type(new[] { 5, 7 });
        Assert.Equal("5 7 0 0", Texts(Find<PlayerInputManager>().inputDisplay));
        Assert.Equal(2, Played("button"));
    }

    [Fact]
    public void AWrongCodeIsDeniedAndTheEntryCleared()
    {
        Type(new[] { 0, 0, 0, 0 });
        // The components are given on a 0–255 scale, as the game sets them, not 0–1.
        Assert.Equal(new Color(255f, 0f, 0f, 255f), Panel);
        Assert.Equal(1, Played("access denied"));
        Assert.Equal("0 0 0 0", Texts(Find<PlayerInputManager>().inputDisplay));
        Engine.Run(1);
        Assert.Equal(new Color(255f, 255f, 255f, 255f), Panel);
    }

    [Fact]
    public void TheRightCodeIsTransmittedAndANewLevelBegins()
    {
        var uiManager = Find<UIManager>();
        var sceneTransitionManager = Find<SceneTransitionManager>();
        // Clicking exactly the stored digits is what enters the right code.
        Type(Code);
        Assert.Equal(new Color32(74, 221, 62, 255), Panel);
        Assert.Equal(1, Played("access granted"));
        Assert.Equal(1, uiManager.transmitted.alpha);
        Assert.Single(Active(uiManager.heroBots));
        Type(new[] { 1, 2, 3, 4 });
        Engine.Run(2);
        Assert.Equal(0, uiManager.transmitted.alpha);
        Assert.Empty(Active(uiManager.heroBots));
        Assert.Empty(Active(sceneTransitionManager.scenarioHolder));
        Engine.Run(2);
        Assert.Equal(new[] { sceneTransitionManager.number }, Active(sceneTransitionManager.scenarioHolder));
        Assert.Equal(4, Code.Count);
        Type(new[] { 5 });
        // The entry after the new level begins holds only the 5, which shows that the 1 2 3 4
        // typed during the transmission did not carry over.
        Assert.Equal("5 0 0 0", Texts(Find<PlayerInputManager>().inputDisplay));
    }

    [Fact]
    public void TheTimerCountsDownAndTakesALifeAtZero()
    {
        var sceneTransitionManager = Find<SceneTransitionManager>();
        Type(new[] { 1, 2 });
        Engine.Run(1);
        Assert.Equal("59", Find<TimeManager>().timeUI.text);
        // This makes 60 seconds in all, when the timer reaches zero.
        Engine.Run(59);
        Assert.Equal(2, Find<GameManager>().lives);
        Assert.Equal(new float[] { 0, 1, 0 }, Health);
        Assert.Empty(Active(sceneTransitionManager.scenarioHolder));
        // A lost round therefore takes 62 seconds, counting the 60-second countdown and the
        // 2-second gap before the next scenario.
        Engine.Run(2);
        Assert.Single(Active(sceneTransitionManager.scenarioHolder));
        Assert.Equal("60", Find<TimeManager>().timeUI.text);
        Assert.Equal("0 0 0 0", Texts(Find<PlayerInputManager>().inputDisplay));
    }

    [Fact]
    public void LosingTheThirdLifeEndsTheGame()
    {
        var gameOver = Find<UIManager>().gameOverCanvass;
        Assert.Equal(new float[] { 0, 0, 1 }, Health);
        // Here 124 seconds is two such rounds, which moves the shown indicator from the third
        // place to the first.
        Engine.Run(124);
        Assert.Equal(new float[] { 1, 0, 0 }, Health);
        Assert.Equal(0, gameOver.alpha);
        Engine.Run(62);
        Assert.Equal(1, gameOver.alpha);
        Assert.True(gameOver.interactable);
        Assert.True(gameOver.blocksRaycasts);
    }

    [Fact]
    public void RetryStartsAgainWithThreeLivesAndSound()
    {
        // Here 186 seconds is three rounds, which ends the game.
        Engine.Run(186);
        Find<UIManager>().retry.onClick.Invoke();
        Engine.Frame();
        // The objects are looked up again after the frame rather than reused from before the
        // click.
        Assert.Equal(3, Find<GameManager>().lives);
        Assert.Equal(new float[] { 0, 0, 1 }, Health);
        Assert.Equal(0, Find<UIManager>().gameOverCanvass.alpha);
        Assert.Single(Active(Find<SceneTransitionManager>().scenarioHolder));
        Type(new[] { 1 });
        // No key was pressed in the 186 seconds, so the one button sound comes from the click
        // after the retry.
        Assert.Equal(1, Played("button"));
    }

    [Fact]
    public void EachScenarioSetsTheCodesFirstDigitAndItsHeroBot()
    {
        var seen = new HashSet<int>();
        // The level cap bounds a run in which the random scenarios are slow to cover all six, and
        // the loop stops as soon as they have.
        for (int level = 0; level < 200 && seen.Count < 6; level++)
        {
            int scenario = Find<SceneTransitionManager>().number;
            seen.Add(scenario);
            // Scenarios 0–1 give first digit 1 and bot 0, 2–3 give 2 and bot 1, and 4–5 give 3 and
            // bot 2.
            Assert.Equal(scenario < 2 ? 1 : scenario < 4 ? 2 : 3, Code[0]);
            Assert.All(Code.Skip(1), digit => Assert.InRange(digit, 1, 9));
            Type(Code);
            Assert.Equal(new[] { scenario < 2 ? 0 : scenario < 4 ? 1 : 2 }, Active(Find<UIManager>().heroBots));
            // Four seconds covers the transmission and the change of scenario, as in the
            // right-code test.
            Engine.Run(4);
        }
        Assert.Equal(6, seen.Count);
    }

    [Fact]
    public void TheHintsShowEachOfTheFourTurnsOfTheCode()
    {
        var uiManager = Find<UIManager>();
        for (int turn = 0; turn < 4; turn++)
        {
            // DisplayHint(n) is expected to show turn n − 1.
            uiManager.DisplayHint(turn + 1);
            Assert.Equal(Turned(turn), Texts(uiManager.hints));
        }
    }

    [Fact]
    public void ThePanelIsRedForOneRightDigitAndAmberForTwoOrThree()
    {
        var code = Code.ToArray();
        for (int right = 1; right < 4; right++)
        {
            // The first right digits are correct and the rest are 0, which never matches because
            // every code digit is 1 to 9. For code 1 5 7 9 and right = 2, the keys typed are 1 5 0
            // 0.
            Type(code.Select((d, x) => x < right ? d : 0));
            Assert.Equal(right < 2 ? new Color(255f, 0f, 0f, 255f) : new Color32(251, 193, 4, 255), Panel);
        }
    }
}
