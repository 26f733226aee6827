/*
 * Owns the level's on-screen feedback: hint digits, the colour flash after each attempt, the bot
 * shown on success, the success and game-over canvases, and the retry button. SetHints copies the
 * code from PlayerInputManager's Randomizer and shows it rotated by a random offset, so the hints
 * give the digits but not necessarily their order. PlayerInputManager and GameManager call into
 * its methods, and SpawnBot reads SceneTransitionManager's scenario number to choose a bot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    public List<Text> hints = new List<Text>();
    
    public List<int> frequencyChannel = new List<int>();
  
    public PlayerInputManager playerInputManager;
    public SceneTransitionManager sceneTransitionManager;

    public List<GameObject> heroBots = new List<GameObject>();
    public List<CanvasGroup> damageIndicators = new List<CanvasGroup>();
 
    int number;

    public Sprite[] coloredIndicators;
    public Image colorIndicatorPanel;

    public CanvasGroup transmitted;
    public CanvasGroup gameOverCanvass;

    public Button retry;
    public Button quit;
   
    private void Awake()
    {
        playerInputManager = FindObjectOfType<PlayerInputManager>();
        sceneTransitionManager = FindObjectOfType<SceneTransitionManager>();

        transmitted = transmitted.GetComponent<CanvasGroup>();

        gameOverCanvass = gameOverCanvass.GetComponent<CanvasGroup>();        
    
        // Retry reloads the active scene by build index, which resets all scene state, lives
        // included.
        retry.onClick.AddListener(() =>
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        });
    }

    //-----CHANGING INDICATOR COLORS-----//
    
    public void ChangeColorIndicator(int x)
    {
        // Colours the panel by match count: 0–1 red, 2–3 amber, 4 green; DefaultColor then turns
        // it back to white after one second.
        switch (x)
        {
            case 0:
                colorIndicatorPanel.GetComponent<Image>().color = new Color(255f, 0f, 0f, 255f);
                break;
            case 1:
                colorIndicatorPanel.GetComponent<Image>().color = new Color(255f, 0f, 0f, 255f);
                break;
            case 2:
                colorIndicatorPanel.GetComponent<Image>().color = new Color32(251, 193, 4, 255);
                break;
            case 3:
                colorIndicatorPanel.GetComponent<Image>().color = new Color32(251, 193, 4, 255);
                break;
            case 4:
                colorIndicatorPanel.GetComponent<Image>().color = new Color32(74, 221, 62, 255);
                break;
        }
        StartCoroutine("DefaultColor");
    }

    IEnumerator DefaultColor()
    {
        yield return new WaitForSeconds(1);
        colorIndicatorPanel.GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
    }

    public void SetHints()
    {
        // A separate copy keeps the hint values even after the Randomizer's list is cleared on a
        // correct entry.
        frequencyChannel.Clear();
        foreach (int x in playerInputManager.randomizer.frequencyChannels)
        {
            frequencyChannel.Add(x);
        }       

        number = randomNumber();       
        DisplayHint(number);
    }

    int randomNumber()
    {
        // Returns 1 to 4, one value per rotation case in DisplayHint.
        return Random.Range(1, 5);
    }

    public void DisplayHint(int x)
    {
        // Rotates the code left by x−1 places: with code 2,7,4,9 and x = 3 the hints read 4,9,2,7;
        // case 1 shows it in order.
        switch (x)
        {
            case 1:
                hints[0].text = frequencyChannel[0].ToString("0");
                hints[1].text = frequencyChannel[1].ToString("0");
                hints[2].text = frequencyChannel[2].ToString("0");
                hints[3].text = frequencyChannel[3].ToString("0");
                break;
            case 2:
                hints[0].text = frequencyChannel[1].ToString("0");
                hints[1].text = frequencyChannel[2].ToString("0");
                hints[2].text = frequencyChannel[3].ToString("0");
                hints[3].text = frequencyChannel[0].ToString("0");
                break;
            case 3:
                hints[0].text = frequencyChannel[2].ToString("0");
                hints[1].text = frequencyChannel[3].ToString("0");
                hints[2].text = frequencyChannel[0].ToString("0");
                hints[3].text = frequencyChannel[1].ToString("0");
                break;
            case 4:
                hints[0].text = frequencyChannel[3].ToString("0");
                hints[1].text = frequencyChannel[0].ToString("0");
                hints[2].text = frequencyChannel[1].ToString("0");
                hints[3].text = frequencyChannel[2].ToString("0");
                break;
        }
    }

    public void SpawnBot()
    {
        Debug.Log(sceneTransitionManager.number);

        // Uses the same scenario bands as PlayerInputManager.Generate, so bot 0, 1 or 2 pairs with
        // leading digit 1, 2 or 3.
        if (sceneTransitionManager.number < 2)
        {
            heroBots[0].SetActive(true);
        }
        else if (sceneTransitionManager.number >= 2 && sceneTransitionManager.number < 4)
        {
            heroBots[1].SetActive(true);
        }
        else if(sceneTransitionManager.number >= 4)
        {
            heroBots[2].SetActive(true);
        }           
    }    

    /// <summary>
    /// Hides whichever bots are active; called two seconds after a success.
    /// </summary>
    public void DespawnBot()
    {
        for (int x = 0; x < heroBots.Capacity; x++)
        {
            if (heroBots[x].activeSelf)
            {
                heroBots[x].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only the alpha changes; interactivity and raycast blocking of the success canvas stay as
    /// they are.
    /// </summary>
    public void DisplaySuccess(bool win)
    {
        if (win)
        {
            transmitted.alpha = 1;
        }
        else if (!win)
        {
            transmitted.alpha = 0;
        }
    }

}
