/*
 * Collects the four digits the player enters and checks them against the code held by the
 * Randomizer. Generate builds a new code for a scenario and resets the entry state. Each button
 * press goes through InitializeBtns, which shows the digit and, on the fourth press, compares
 * positions. The number of matches sets the indicator colour and sound; a full match also shows
 * success and closes the level after a delay through SceneTransitionManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInputManager : MonoBehaviour
{
    public Randomizer randomizer;
    public List<Text> inputDisplay = new List<Text>();
    /// <summary>
    /// Digits entered so far, in order; its length tracks entryCounter until a reset.
    /// </summary>
    public List<int> channelInput = new List<int>();
    public int entryCounter = 0;
    public UIManager uiManager;
    public SceneTransitionManager sceneTransitionManager;
    
    public AudioClip btnSfx;
    public AudioClip accessGranted;
    public AudioClip accessDenied;

    private void Awake()
    {
        uiManager = FindObjectOfType<UIManager>();
        sceneTransitionManager = FindObjectOfType<SceneTransitionManager>();
    }

    /// <summary>
    /// Maps the scenario index to the code's leading digit: 0–1 gives 1, 2–3 gives 2, 4 and above
    /// gives 3, e.g. scenario 3 starts the code with 2. Hints are set after the code so they show
    /// the new values.
    /// </summary>
    public void Generate(int x)
    {
        if (x < 2)
        {
            randomizer.StartAtNumber(1);
        }
        if (x >= 2 && x < 4)
        {
            randomizer.StartAtNumber(2);
        }
        if (x >= 4)
        {
            randomizer.StartAtNumber(3);
        }
        uiManager.SetHints();
        channelInput.Clear();
        ClearDisplayInput();
        entryCounter = 0;
    }

    public void InitializeBtns(int x)
    {
        AudioManager.soundInstance.PlaySFX(btnSfx);

        // Presses after the fourth are ignored until the counter is reset, although the click
        // sound still plays.
        if (entryCounter < 4)
        {
            entryCounter++;
            ChangeTextDisplay(x);
            channelInput.Add(x);

            if (entryCounter == 4)
            {
                AssessInput();
            }
        }        
    }

    void ChangeTextDisplay(int x)
    {
        // entryCounter has already been incremented, so the first digit goes into display slot 0.
        inputDisplay[entryCounter - 1].text = x.ToString("0");
    }
   
    void AssessInput()
    {
        int CorrectValues = 0;

        if (channelInput.Count == 4)
        {
            // Counts only digits that sit in the right position; a correct digit in the wrong
            // place scores nothing.
            for (int x = 0; x < randomizer.frequencyChannels.Count; x++)
            {
                if (channelInput[x] == randomizer.frequencyChannels[x])
                {
                    CorrectValues++;
                }
            }
            InitializeResult(CorrectValues);
        }

        Debug.Log(CorrectValues);
    }

    void ClearDisplayInput()
    {
        for (int x = 0; x < inputDisplay.Capacity; x++)
        {
            inputDisplay[x].text = "0";
        }
    }

    /// <summary>
    /// A score below 4 flashes the indicator, wipes the entry and plays the denied sound, leaving
    /// the same code to retry. A score of 4 also clears the code, spawns the bot and shows success,
    /// then NextLevel ends the round.
    /// </summary>
    void InitializeResult(int x)
    {
        switch (x)
        {
            case 0:
                uiManager.ChangeColorIndicator(x);
                channelInput.Clear();
                ClearDisplayInput();
                entryCounter = 0;
                AudioManager.soundInstance.PlaySFX(accessDenied);
                break;
            case 1:
                uiManager.ChangeColorIndicator(x);
                channelInput.Clear();
                ClearDisplayInput();
                entryCounter = 0;
                AudioManager.soundInstance.PlaySFX(accessDenied);
                break;
            case 2:
                uiManager.ChangeColorIndicator(x);
                channelInput.Clear();
                ClearDisplayInput();
                entryCounter = 0;
                AudioManager.soundInstance.PlaySFX(accessDenied);
                break;
            case 3:
                uiManager.ChangeColorIndicator(x);
                channelInput.Clear();
                ClearDisplayInput();
                entryCounter = 0;
                AudioManager.soundInstance.PlaySFX(accessDenied);
                break;
            case 4:
                uiManager.ChangeColorIndicator(x);
                channelInput.Clear();
                randomizer.frequencyChannels.Clear();
                ClearDisplayInput();
                uiManager.SpawnBot();
                uiManager.DisplaySuccess(true);
                StartCoroutine("NextLevel");
                entryCounter = 0;
                AudioManager.soundInstance.PlaySFX(accessGranted);
                break;
        }
    }
       
    /// <summary>
    /// Waits two seconds so the success display and bot stay visible, then hides them and asks
    /// SceneTransitionManager to close and reload the level.
    /// </summary>
    IEnumerator NextLevel()
    {
        yield return new WaitForSeconds(2);

        uiManager.DisplaySuccess(false);
        uiManager.DespawnBot();

        sceneTransitionManager.CloseLevel();
    }
}
