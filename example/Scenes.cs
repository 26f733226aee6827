// The scenes in the build, laid out in code as their scene files would hold them: index 0 the game,
// index 1 the start screen. Public fields are filled here as Unity's inspector fills them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The position in this array is the build index: Engine.Frame calls build[1] for LoadScene(1).
    /// </summary>
    public static readonly Action[] build = { Game, StartScreen };
    /// <summary>
    /// Game refills this on every load, so a button kept from an earlier load belongs to a
    /// destroyed scene.
    /// </summary>
    public static readonly Button[] keypad = new Button[10];

    public static void Game()
    {
        var audioManager = Add<AudioManager>("AudioManager");
        // The AudioSource goes on the AudioManager's own game object, not a new one.
        audioManager.audioSource = audioManager.gameObject.AddComponent<AudioSource>();

        var uiManager = Add<UIManager>("UIManager");
        uiManager.hints = List(4, x => Add<Text>("Hint " + x));
        // Bots and scenarios start inactive, and Program and the tests report which index is
        // active.
        uiManager.heroBots = List(3, x => Inactive("HeroBot " + x));
        uiManager.damageIndicators = List(3, x => Hidden("DamageIndicator " + x));
        uiManager.colorIndicatorPanel = Add<Image>("ColorIndicatorPanel");
        uiManager.transmitted = Hidden("Transmitted");
        uiManager.gameOverCanvass = Hidden("GameOver");
        uiManager.retry = Add<Button>("Retry");
        uiManager.quit = Add<Button>("Quit");

        var playerInputManager = Add<PlayerInputManager>("PlayerInputManager");
        playerInputManager.randomizer = new Randomizer();
        playerInputManager.inputDisplay = List(4, x =>
        {
            var entry = Add<Text>("Entry " + x);
            // Each entry starts at "0", so an empty entry reads "0 0 0 0".
            entry.text = "0";
            return entry;
        });
        playerInputManager.btnSfx = new AudioClip { name = "button" };
        playerInputManager.accessGranted = new AudioClip { name = "access granted" };
        playerInputManager.accessDenied = new AudioClip { name = "access denied" };

        for (int x = 0; x < keypad.Length; x++)
        {
            keypad[x] = Add<Button>("Key " + x);
            // The ButtonData on the key's own game object carries its digit, so Key x has btnValue
            // x.
            keypad[x].gameObject.AddComponent<ButtonData>().btnValue = x;
        }

        Add<TimeManager>("TimeManager").timeUI = Add<Text>("Time");
        Add<GameManager>("GameManager");
        // Six scenario objects, turned into an array because scenarioHolder is one.
        Add<SceneTransitionManager>("SceneTransitionManager").scenarioHolder = List(6, x => Inactive("Scenario " + x)).ToArray();
    }

    public static void StartScreen()
    {
        var startScreenManager = Add<StartScreenManager>("StartScreenManager");
        startScreenManager.StartScreenBtns = List(1, x => Add<Button>("Start"));
        startScreenManager.infograph = Add<CanvasGroup>("Infograph");
    }

    static T Add<T>(string name) where T : Component, new()
    {
        // Every component gets a game object of its own, which the GameObject constructor
        // registers with the engine.
        return new GameObject(name).AddComponent<T>();
    }

    static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    static CanvasGroup Hidden(string name)
    {
        // Hidden groups are invisible and let clicks through, and Program accepts digits only
        // while the game-over group keeps blocksRaycasts false.
        var canvasGroup = Add<CanvasGroup>(name);
        canvasGroup.alpha = 0;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
        return canvasGroup;
    }

    // As Unity's serializer fills a list: its capacity is its count.
    static List<T> List<T>(int count, Func<int, T> make)
    {
        // make receives indices 0 to count − 1, so List(3, ...) builds HeroBot 0, 1 and 2.
        return new List<T>(Enumerable.Range(0, count).Select(make).ToArray());
    }
}
