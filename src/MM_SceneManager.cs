using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;

/// <summary>
/// Each button loads a scene named in the Inspector; a name that is not in the build settings fails
/// when LoadScene is called.
/// </summary>
public class MM_SceneManager : MonoBehaviour
{
    [Header("Scene Names:")]
    public string MainMenuClickScene;
    public string PlayClickScene;
    public string HTPClickScene;
    public string MoreInfoClickScene;

    // This function executes when the object is created 
    private void Start()
    {
        // Uncap frame rate for smooth UI motion
        Application.targetFrameRate = -1; // -1 is uncapped frame rate, for all targets 
    }

    // Button to load the play scene
    public void PlayClickSceneChange()
    {
        SceneManager.LoadScene(PlayClickScene);
    }

    // Button to open How to Play Section
    public void HTPClickSceneChange()
    {
        SceneManager.LoadScene(HTPClickScene);
    }

    // Button to open the More Info Section
    public void MoreInfoClickSceneChange()
    {
        SceneManager.LoadScene(MoreInfoClickScene);
    }

    // Function to load the challenge / main menu after pressing a language button
    public void LanguageSelectedSceneChange ()
    {
        SceneManager.LoadScene(MainMenuClickScene);
    }
}
