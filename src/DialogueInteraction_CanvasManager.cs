using UnityEngine;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

/// <summary>
/// Shows one dialogue box and locks the player and input while it is open; CloseButtonClick undoes
/// every lock.
/// </summary>
public class DialogueInteraction_CanvasManager : MonoBehaviour
{
    [Header("UI:")]
    // References to all variables of the canvas object, to be disabled and enabled upon dialogue interaction 
    public GameObject DIObject;
    public Text DIText;
    void Start()
    {
        // Hidden at start, so the panel has to be enabled in the scene for ShowDialogueInteraction
        // to have anything to show.
        HideDialogueInteraction();
    }

    // Function to display the canvas' Dialogue interaction object
    private void ShowDialogueInteraction()
    {
        DIObject.SetActive(true);
    }

    // Function to hide the canvas' Dialogue interaction object
    private void HideDialogueInteraction()
    {
        DIObject.SetActive(false);
    }
    
    // Function to start the dialogue interaction
    public void StartDialogueInteraction(string _DialogueText)
    {
        // Enable Dialogue interaction display
        ShowDialogueInteraction();
        // Change text displayed to _DialogueText
        DIText.text = _DialogueText;
        // Disable input and player movement
        MMPersistentSingleton<GameManager>.Instance.InDialogueInteraction = true;
        MMSingleton<InputManager>.Instance.InputDetectionActive = false;
        // Only the first player in LevelManager is frozen.
        MMSingleton<LevelManager>.Instance.Players[0].GetComponent<CharacterHorizontalMovement>().MovementForbidden = true;
        MMSingleton<GUIManager>.Instance.SetHUDActive(false);
    }

    // Function to close the dialogue interaction
    public void CloseButtonClick()
    {
        // Disable Dialogue interaction display 
        HideDialogueInteraction();
        // Enable input and player movement 
        MMPersistentSingleton<GameManager>.Instance.InDialogueInteraction = false;
        MMSingleton<InputManager>.Instance.InputDetectionActive = true;
        MMSingleton<LevelManager>.Instance.Players[0].GetComponent<CharacterHorizontalMovement>().MovementForbidden = false;
        // Turn the HUD back on
        MMSingleton<GUIManager>.Instance.SetHUDActive(true);
        // Reset time back to normal speed
        Time.timeScale = 1f;
    }

}
