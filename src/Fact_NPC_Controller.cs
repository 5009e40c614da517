using UnityEngine;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

// Class to display facts about the diseases in the cities/mainworld 
public class Fact_NPC_Controller : MonoBehaviour
{
    [Header("Requirements:")]
    public TextMesh FactTextMesh;
    public string FactContent;
    public StandaloneLocalizationTextInput LocalizedFactContent;
    public LongStandaloneLocalizationTextInput LocalizedDialogue;

    [Header("Display settings:")]
    public float DistanceToDisplayFrom;

    [Header("Connections:")]
    // Connections to other objects to call for dialogue interaction and display text 
    public DialogueInteraction_CanvasManager DICManager;

    // Flag to check if the player can start the interaction
    private bool CanStartDialogueInteraction;
    
    private void Start()
    {
        // Store the UI manager, where DialogueInteraction_CanvasManager.cs is located
        DICManager = GameObject.FindGameObjectWithTag("UIManager").GetComponent<DialogueInteraction_CanvasManager>();

        // Set text wanted to be displayed
        switch (InfoManager.instance.LManager.GetSelectedLanguage())
        {
            // If the language has no case here, the text mesh keeps whatever text it already had.
            case (GameLanguage.English):
                FactTextMesh.text = LocalizedFactContent.English;
                break;

            case (GameLanguage.Spanish):
                FactTextMesh.text = LocalizedFactContent.Spanish;
                break;

            case (GameLanguage.French):
                FactTextMesh.text = LocalizedFactContent.French;
                break;

            case (GameLanguage.Chinesse):
                FactTextMesh.text = LocalizedFactContent.Chinesse;
                break;

            case (GameLanguage.Arabic):
                FactTextMesh.text = LocalizedFactContent.Arabic;
                break;

            case (GameLanguage.Portugesse):
                FactTextMesh.text = LocalizedFactContent.Portugesse;
                break;

            case (GameLanguage.Hindi):
                FactTextMesh.text = LocalizedFactContent.Hindi;
                break;
        }

        // Start off by disabling the text mesh display 
        FactTextMesh.gameObject.SetActive(false);

    }

    private void Update()
    {
        // CanStartDialogueInteraction is set in FixedUpdate, so its value can lag the input check
        // by a frame.
        if (Input.GetKeyDown(KeyCode.E) && CanStartDialogueInteraction)
        {
            // Set flag to in dialogue interaction 
            if (!MMPersistentSingleton<GameManager>.Instance.InDialogueInteraction)
            {
                // The flag is set here before StartDialogueInteraction, which sets it again; this
                // keeps other NPCs from opening a second dialogue in the same frame.
                MMPersistentSingleton<GameManager>.Instance.InDialogueInteraction = true;
                // Start interaction based on current language setting 
                switch (InfoManager.instance.LManager.GetSelectedLanguage())
                {
                    case (GameLanguage.English):
                        DICManager.StartDialogueInteraction(LocalizedDialogue.English);
                        break;

                    case (GameLanguage.Spanish):
                        DICManager.StartDialogueInteraction(LocalizedDialogue.Spanish);
                        break;

                    case (GameLanguage.French):
                        DICManager.StartDialogueInteraction(LocalizedDialogue.French);
                        break;

                    case (GameLanguage.Chinesse):
                        DICManager.StartDialogueInteraction(LocalizedDialogue.Chinesse);
                        break;

                    case (GameLanguage.Arabic):
                        DICManager.StartDialogueInteraction(LocalizedDialogue.Arabic);
                        break;

                    case (GameLanguage.Portugesse):
                        DICManager.StartDialogueInteraction(LocalizedDialogue.Portugesse);
                        break;

                    case (GameLanguage.Hindi):
                        DICManager.StartDialogueInteraction(LocalizedDialogue.Hindi);
                        break;
                }
                // Stop time 
                Time.timeScale = 0f;
            }
        }
    }

    private void FixedUpdate()
    {
        // Prevent interaction if player is already in one 
        if (!MMPersistentSingleton<GameManager>.Instance.InDialogueInteraction)
        {
            // Enable or disable TextMesh display based on player distance from Dialogue NPC
            if (CheckIfPlayerIsInRange(DistanceToDisplayFrom))
            {
                FactTextMesh.gameObject.SetActive(true);
                CanStartDialogueInteraction = true;
            }
            else
            {
                FactTextMesh.gameObject.SetActive(false);
                CanStartDialogueInteraction = false;
            }
        }
        // Disable TextMesh display if interaction is occuring 
        else
        {
            FactTextMesh.gameObject.SetActive(false);
            CanStartDialogueInteraction = false;
        }
    }

    // Check if player is within the display distance of the NPC, used to enable and disable display 
    bool CheckIfPlayerIsInRange(float DisplayDistance)
    {
        // Store player to check their position 
        GameObject CheckObject = GameObject.FindGameObjectWithTag("Player");

        // If distance from NPC to player is less than or equal to range float, return true, else, return false
        if (Vector3.Distance(transform.position, CheckObject.transform.position) <= DisplayDistance)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
