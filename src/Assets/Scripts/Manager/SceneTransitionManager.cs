/*
 * Runs the level cycle: picks a random scenario out of six, activates its object, has
 * PlayerInputManager generate the matching code and starts the timer. CloseLevel, reached either
 * from a correct code or from TimeManager's timeout event, hides the scenarios and starts the next
 * level two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneTransitionManager : MonoBehaviour
{
    public GameObject[] scenarioHolder;
    public TimeManager timeManager;
    public PlayerInputManager playerInputManager;
    public int number;
    
    private void Awake()
    {
        timeManager = FindObjectOfType<TimeManager>();
        playerInputManager = FindObjectOfType<PlayerInputManager>();

        InitializeLevel();
    }

    /// <summary>
    /// Subscribing here lets a timeout close the level too; the handler is removed again when the
    /// object is disabled.
    /// </summary>
    private void OnEnable()
    {
        timeManager.closeLevelEvent += CloseLevel;
    }
    private void OnDisable()
    {
        timeManager.closeLevelEvent -= CloseLevel;
    }

    public void InitializeLevel()
    { 
        number = randomNumber();
        Debug.Log("Scenario number:" + number);

        scenarioHolder[number].SetActive(true);
        playerInputManager.Generate(number);

        timeManager.StartTimer();
    }

    public void CloseLevel()
    {
        for (int x = 0; x < scenarioHolder.Length; x++)
        {
            if (scenarioHolder[x].activeSelf)
            {
                scenarioHolder[x].SetActive(false);
            }
        }
        StartCoroutine("ReloadLevel");
    }

    IEnumerator ReloadLevel()
    {
        yield return new WaitForSeconds(2);
        InitializeLevel();
    }

    int randomNumber()
    {
        // Yields 0 to 5 and indexes scenarioHolder, so the array needs at least six entries.
        int x = Random.Range(0, 6);
        Debug.Log(x);
        return x;
    }


}
