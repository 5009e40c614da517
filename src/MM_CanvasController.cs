using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the menu buttons one at a time, and handles mute, language choice and scene buttons.
/// </summary>
public class MM_CanvasController : MonoBehaviour
{
    [Header("Canvas Objects:")]
    // Variables for button canvas setup and display 
    public GameObject[] MenuButtons;
    // Track currently displayed button
    private int CurrentButtonDisplayed;
    // Track seconds between button displays 
    public float SecondsBetweenButtonDisplay;
    // Track current seconds
    private float CurrentSecondsCount;
    // Flag to check if all buttons were displayed
    private bool DisplayedAllButtons;
    // Canvas displaying language buttons 
    public GameObject LanguageCanvas;
    // Canvas displaying main menu 
    public GameObject MainCanvas;

    [Header("Sound Objects:")]
    // Muting the sound 
    public UnityEngine.UI.Button SoundButton;
    // Un-Muted texture
    public Sprite UnMutedTexture;
    // Muted texture 
    public Sprite MutedTexture;

    [Header("Connections:")]
    // Scene manager variables 
    public MM_SceneManager SManager;

    private void FixedUpdate()
    {
        // Run buttons setup 
        PlayMenuShowAnimation();
    }

    // Function to play menu show animation at the start 
    private void PlayMenuShowAnimation()
    {
        // If object has atleast one button, and not all the buttons have been displayed
        if (MenuButtons.Length != 0 && !DisplayedAllButtons)
        {
            // If seconds between buttons is not met 
            if (CurrentSecondsCount < SecondsBetweenButtonDisplay)
            {
                // Add time to the current count 
                CurrentSecondsCount += Time.deltaTime;
            }
            // Else if seconds between buttons is met 
            else
            {
                // If the currently displayed button is not the last 
                if (CurrentButtonDisplayed < MenuButtons.Length - 1)
                {
                    // Set current button to true, allowing button display
                    MenuButtons[CurrentButtonDisplayed].SetActive(true);
                    // Increase current button variable for next button store
                    ++CurrentButtonDisplayed;
                    // Reset current seconds count 
                    CurrentSecondsCount = 0f;
                }
                // Last button displayed
                else
                {
                    // Set the last button to true, show button
                    MenuButtons[CurrentButtonDisplayed].SetActive(true);
                    // Reset current seconds count
                    CurrentSecondsCount = 0f;
                    // Set to true, stop the menu play animation function run due to all buttons being displayed
                    DisplayedAllButtons = true;
                }
            }
        }
    }

   // Main menu button function calls to move between screens
   public void PlayClick()
    {
        SManager.PlayClickSceneChange();
    }

    public void HowToPlayClick()
    {
        SManager.HTPClickSceneChange();
    }

    public void MoreInfoClick()
    {
        SManager.MoreInfoClickSceneChange();
    }

    public void QuitClick()
    {
        Application.Quit();
    }

    // Function to set music ON or OFF
    public void SoundClick()
    {
        if (SoundManager.instance.IsMuted)
        {
            SoundManager.instance.ChangeSoundSetting(false);
            SoundButton.image.sprite = UnMutedTexture;
        }
        else
        {
            SoundManager.instance.ChangeSoundSetting(true);
            SoundButton.image.sprite = MutedTexture;
        }
    }

    // Function to direct player to the language selection screen from the main menu
    public void LanguageClick()
    {
        MainCanvas.SetActive(false);
        LanguageCanvas.SetActive(true);
    }

    // Language selected function, to set the language to the right selection 
    public void LanguageSelectClick (int Language)
    {
        // Call the InfoManager.instance.LManager, to set the language setting to the chosen language
        switch (Language)
        {
            case (0):
                InfoManager.instance.LManager.SetSelectedLanguage(GameLanguage.English);
                break;

            case (1):
                InfoManager.instance.LManager.SetSelectedLanguage(GameLanguage.Chinesse);
                break;

            case (2):
                InfoManager.instance.LManager.SetSelectedLanguage(GameLanguage.French);
                break;

            case (3):
                InfoManager.instance.LManager.SetSelectedLanguage(GameLanguage.Spanish);
                break;

            case (4):
                InfoManager.instance.LManager.SetSelectedLanguage(GameLanguage.Arabic);
                break;

            case (5):
                InfoManager.instance.LManager.SetSelectedLanguage(GameLanguage.Portugesse);
                break;

            case (6):
                InfoManager.instance.LManager.SetSelectedLanguage(GameLanguage.Hindi);
                break;
        }

        // Change to the next scene - primary filter
        SManager.LanguageSelectedSceneChange();
    }
}
