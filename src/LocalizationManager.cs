using UnityEngine;

// Managing localization is done with a C# Enum for simplicity
public enum GameLanguage { English, Spanish, French, Chinesse, Arabic, Portugesse, Hindi }

public class LocalizationManager : MonoBehaviour
{
    // The selected language the player selected
    private GameLanguage SelectedLanguage;

    /// <summary>
    /// Start applies DefaultLanguage on every load, which overwrites an earlier choice if this
    /// object is started again.
    /// </summary>
    [Header("Defaults:")]
    // The game language to be loaded when the game starts, if this behaviour is overridden by anything
    public GameLanguage DefaultLanguage;

    // Called when the object is instantiated
    private void Start()
    {
        // Load the default language 
        SetSelectedLanguage(DefaultLanguage);
    }

    // Get the SelectedLanguage
    public GameLanguage GetSelectedLanguage()
    {
        return SelectedLanguage;
    }

    // Sets the SelectedLanguage based on what the player selects
    public void SetSelectedLanguage(GameLanguage Language)
    {
        SelectedLanguage = Language;
    }
}
