using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartScreenManager : MonoBehaviour
{
    public List<Button> StartScreenBtns = new List<Button>();
    public CanvasGroup infograph;
    // Start is called before the first frame update
    void Start()
    {
        StartScreenBtns[0].onClick.AddListener(() =>
        {
            // Loads the scene at build index 0, whichever scene the build settings place there.
            SceneManager.LoadScene(0);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
