/*
 * Makes a UI Button act as a code-entry key: on each click it passes its btnValue to the
 * PlayerInputManager found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonData : MonoBehaviour
{
	public int btnValue;
	private Button this_btn;
    public PlayerInputManager playerInputManager;

    private void Awake()
    {
        this_btn = GetComponent<Button>();

        playerInputManager = FindObjectOfType<PlayerInputManager>();

        this_btn.onClick.AddListener(() =>
        {
            playerInputManager.InitializeBtns(btnValue);
        });
    }
}
