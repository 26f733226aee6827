/*
 * Counts a 60-second round down once per second. When it reaches zero it takes a life from
 * GameManager, shows game over at zero lives and raises closeLevelEvent so the level closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour
{
    public Text timeUI;
    public event CloseLevelEvent closeLevelEvent;

    public GameManager gameManager;
    public delegate void CloseLevelEvent();

    public int minutes = 1;
    public int seconds = 5;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    public void StartTimer()
    {
        // Stops any countdown still running, so restarting never leaves two coroutines lowering
        // seconds.
        StopAllCoroutines();
        seconds = 60;
        StartCoroutine(LoseSeconds());
    }

    IEnumerator LoseSeconds()
    {
        while (seconds != 0)
        {
            yield return new WaitForSeconds(1f);
            seconds--;
        }
        CheckTime();
    }

    void CheckTime()
    {
        if (seconds == 0)
        {
            gameManager.lives--;
            gameManager.InitializeHealth();
            if (gameManager.lives == 0)
            {
                gameManager.GameOver();
            }
            if (closeLevelEvent != null)
            {
                closeLevelEvent();
            }           
        }
    }

    /// <summary>
    /// Redraws the remaining seconds as two digits, e.g. 5 becomes 05.
    /// </summary>
    void OnGUI()
    {
        timeUI.text = seconds.ToString("00");
    }
}
