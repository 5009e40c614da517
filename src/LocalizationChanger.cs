/*
 * Sets each listed UI Text and TextMeshPro label to that label's string for the language held by
 * LocalizationManager, which it reaches through the InfoManager singleton. The work runs once,
 * from the first FixedUpdate, so InfoManager.instance and its LManager must be assigned by then.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LocalizationChanger : MonoBehaviour
{
    [Header("Localization:")]
    public List<LocalizationText> TextToLocalize;
    public List<LocalizationTextMeshPro> TextMeshProToLocalize;
    /// <summary>
    /// False until the first FixedUpdate has run LocalizeText.
    /// </summary>
    private bool HasLocalized;
    private void Start()
    {
      
    }

    /// <summary>
    /// The flag limits automatic localization to one physics step, so a later language change only
    /// shows if something calls the public LocalizeText again.
    /// </summary>
    private void FixedUpdate()
    {
        // Change the text of all game objects that need change based on the current language
        if (!HasLocalized)
        {
            LocalizeText();
            HasLocalized = true;
        }
    }

    /// <summary>
    /// Reads the selected language for every entry and copies that language's field into the
    /// entry's TextObject. The two loops have matching cases, so a new GameLanguage value needs a
    /// case in both, or those labels keep their current text.
    /// </summary>
    public void LocalizeText()
    {
        // Standard text localization 
        foreach (LocalizationText LT in TextToLocalize)
        {
            switch (InfoManager.instance.LManager.GetSelectedLanguage())
            {
                case (GameLanguage.English):
                    LT.TextObject.text = LT.English;
                    break;

                case (GameLanguage.Spanish):
                    LT.TextObject.text = LT.Spanish;
                    break;

                case (GameLanguage.French):
                    LT.TextObject.text = LT.French;
                    break;

                case (GameLanguage.Chinesse):
                    LT.TextObject.text = LT.Chinesse;
                    break;

                case (GameLanguage.Arabic):
                    LT.TextObject.text = LT.Arabic;
                    break;

                case (GameLanguage.Portugesse):
                    LT.TextObject.text = LT.Portugesse;
                    break;

                case (GameLanguage.Hindi):
                    LT.TextObject.text = LT.Hindi;
                    break;
            }
        }

        // TextMeshPro Text Localization
        foreach (LocalizationTextMeshPro LTMP in TextMeshProToLocalize)
        {
            switch (InfoManager.instance.LManager.GetSelectedLanguage())
            {
                case (GameLanguage.English):
                    LTMP.TextObject.text = LTMP.English;
                    break;

                case (GameLanguage.Spanish):
                    LTMP.TextObject.text = LTMP.Spanish;
                    break;

                case (GameLanguage.French):
                    LTMP.TextObject.text = LTMP.French;
                    break;

                case (GameLanguage.Chinesse):
                    LTMP.TextObject.text = LTMP.Chinesse;
                    break;

                case (GameLanguage.Arabic):
                    LTMP.TextObject.text = LTMP.Arabic;
                    break;

                case (GameLanguage.Portugesse):
                    LTMP.TextObject.text = LTMP.Portugesse;
                    break;

                case (GameLanguage.Hindi):
                    LTMP.TextObject.text = LTMP.Hindi;
                    break;
            }
        }
    }
}
