using UnityEngine;
using UnityEngine.UI;
using TMPro;

// A string for each language, filled in the Inspector
[System.Serializable]
public class StandaloneLocalizationTextInput
{
    public string English;
    public string Spanish;
    public string French;
    public string Chinesse;
    public string Arabic;
    public string Portugesse;
    public string Hindi;
}

// A long string for each language, such as dialogue, written over several lines in the Inspector
[System.Serializable]
public class LongStandaloneLocalizationTextInput
{
    [TextArea] public string English;
    [TextArea] public string Spanish;
    [TextArea] public string French;
    [TextArea] public string Chinesse;
    [TextArea] public string Arabic;
    [TextArea] public string Portugesse;
    [TextArea] public string Hindi;
}

// A UI text with its string for each language
[System.Serializable]
public class LocalizationText : StandaloneLocalizationTextInput
{
    public Text TextObject;
}

// A TextMeshPro text with its string for each language
[System.Serializable]
public class LocalizationTextMeshPro : StandaloneLocalizationTextInput
{
    public TextMeshProUGUI TextObject;
}
