/*
 * Holds the player's lives and score and mirrors the lives count on the damage indicators that
 * UIManager exposes; TimeManager lowers lives on timeout and then calls InitializeHealth and
 * GameOver.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public UIManager uiManager;
    public int lives = 3;
    public int playerScore;

    private void Awake()
    {
        uiManager = FindObjectOfType<UIManager>();
        
        InitializeHealth();
    }

    /// <summary>
    /// Lives 3, 2 and 1 each hide the previous indicator and show the one for the current count,
    /// e.g. lives 2 hides index 2 and shows index 1; any other value changes nothing.
    /// </summary>
    public void InitializeHealth()
    {
        if (lives == 3)
        {
            uiManager.damageIndicators[2].alpha = 1;
        }
        if (lives == 2)
        {
            uiManager.damageIndicators[2].alpha = 0;         
            uiManager.damageIndicators[1].alpha = 1;
        }
        if (lives == 1)
        {
            uiManager.damageIndicators[1].alpha = 0;
            uiManager.damageIndicators[0].alpha = 1;
        }
    }
    
    /// <summary>
    /// Makes the game-over canvas visible and lets it receive clicks.
    /// </summary>
    public void GameOver()
    {
        uiManager.gameOverCanvass.alpha = 1;
        uiManager.gameOverCanvass.interactable = true;
        uiManager.gameOverCanvass.blocksRaycasts = true;
    }
}
