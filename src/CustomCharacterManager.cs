using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

/// <summary>
/// Swaps character parts under four holder objects and records the chosen index of each part so the
/// look can be rebuilt in the "Code_Test" scene.
/// </summary>
public class CustomCharacterManager : MonoBehaviour
{
    [Header("Character Parts:")]
    // Grab all the possible parts for the character to change into upon pressing the next and back button
    public GameObject[] Hats;
    // Use array to store possible parts for randomization
    public GameObject[] Heads;
    public GameObject[] Bodies;
    public GameObject[] Feet;

    // Stores the current body part for swapping and cleanup
    private GameObject CurrentHat;
    private GameObject CurrentHead;
    private GameObject CurrentBody;
    private GameObject CurrentFeet;

    [Header("Body part Holders:")]
    // Body part holder components/gameobjects
    public GameObject HatHolder;
    public GameObject HeadHolder;
    public GameObject BodyHolder;
    public GameObject FeetHolder;

    // Stores the selected color for skin
    private Color SelectedCharacterColor;
    
    private void Start()
    {
        // Get the current character parts in the holder 
        GetCurrentBodyParts();
        // Set the skin color to a random RGB 
        SelectedCharacterColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));

        // In "Code_Test" the look comes from InfoManager, so SaveCharacter must have run first;
        // anywhere else a random look is built and the random colour set above is replaced by a
        // new one.
        if (SceneManager.GetActiveScene().name == "Code_Test")
        {
            SelectedCharacterColor = InfoManager.instance.CharacterSkinColorStorage;
            CreateBodyBasedOnStorage();
        }
        else
        {
            SelectedCharacterColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
            CreateRandomBody();
        }
    }

    /// <summary>
    /// Index 0 is hat, 1 head, 2 body, 3 feet; CreateBodyBasedOnStorage reads InfoManager's copy in
    /// the same order.
    /// </summary>
    private int[] BodyIndexStorage = new int[4];
    private void Update()
    {
    }

    // Interactivity with hat button - change to specific hat based on int passed by button
    public void ChangeHat(int Index)
    {
        // An index outside the array is ignored, so the current hat and its stored index stay as
        // they were.
        if (Index >= 0 && Index < Hats.Length)
        {
            Destroy(CurrentHat);
            // The part is spawned at the holder, parented, then its local position is zeroed, so
            // it ends up exactly on the holder whatever its prefab offset.
            CurrentHat = Instantiate(Hats[Index], 
                HatHolder.transform.position, 
                Quaternion.Euler(0, 90, 0));
            CurrentHat.transform.parent = HatHolder.transform;
            CurrentHat.transform.localPosition = new Vector3(0, 0, 0);

            BodyIndexStorage[0] = Index;
        }
    }
    // Interactivity with head button - change to specific head based on int passed by button
    public void ChangeHead(int Index)
    {
        if (Index >= 0 && Index < Heads.Length)
        {
            Destroy(CurrentHead);
            CurrentHead = Instantiate(Heads[Index],
                HeadHolder.transform.position,
                Quaternion.Euler(0, 90, 0));
            CurrentHead.transform.parent = HeadHolder.transform;
            CurrentHead.transform.localPosition = new Vector3(0, 0, 0);

            // Skin colour is reapplied because the new head prefab arrives with its own material
            // colour.
            ChangeSkinColorBasedOnEvent(SelectedCharacterColor);
            BodyIndexStorage[1] = Index;
        }
    }

    // Interactivity with body button - change to specific body based on int passed by button
    public void ChangeBody(int Index)
    {
        if (Index >= 0 && Index < Bodies.Length)
        {
            Destroy(CurrentBody);
            // The spawn point is the head holder, but the local position is zeroed after parenting
            // to BodyHolder, so the body still ends up on its own holder.
            CurrentBody = Instantiate(Bodies[Index],
                HeadHolder.transform.position,
                Quaternion.Euler(0, 90, 0));
            CurrentBody.transform.parent = BodyHolder.transform;
            CurrentBody.transform.localPosition = new Vector3(0, 0, 0);

            // Reads CurrentHead as well as CurrentBody, so both must already be set;
            // GetCurrentBodyParts in Start makes sure of that.
            ChangeSkinColorBasedOnEvent(SelectedCharacterColor);
            BodyIndexStorage[2] = Index;
        }
    }

    // Interactivity with feet button - change to specific feet based on int passed by button
    public void ChangeFeet(int Index)
    {
        if (Index >= 0 && Index < Feet.Length)
        {
            Destroy(CurrentFeet);
            CurrentFeet = Instantiate(Feet[Index],
                HeadHolder.transform.position,
                Quaternion.Euler(0, 90, 0));
            CurrentFeet.transform.parent = FeetHolder.transform;
            CurrentFeet.transform.localPosition = new Vector3(0, 0, 0);

            BodyIndexStorage[3] = Index;
        }
    }

    // Store the current game objects in the body part holders 
    private void GetCurrentBodyParts()
    {
        // Each holder must already have at least one child when the scene starts, or GetChild(0)
        // throws.
        CurrentHat = HatHolder.transform.GetChild(0).gameObject;
        CurrentHead = HeadHolder.transform.GetChild(0).gameObject;
        CurrentBody = BodyHolder.transform.GetChild(0).gameObject;
        CurrentFeet = FeetHolder.transform.GetChild(0).gameObject;
    }

    // Function to create a random character on game start 
    private void CreateRandomBody()
    {
        // Generate random indexes 
        int RandomHat = Random.Range(0, Hats.Length);
        // Random.Range with int bounds leaves out the upper bound, so with 3 heads the result is
        // 0, 1 or 2. With an empty array it returns 0, which ChangeHead then ignores.
        int RandomHead = Random.Range(0, Heads.Length);
        int RandomBody = Random.Range(0, Bodies.Length);
        int RandomFeet = Random.Range(0, Feet.Length);

        
        // Apply all the parts using ChangeBodyPart functions
        ChangeHat(RandomHat);
        ChangeHead(RandomHead);
        ChangeBody(RandomBody);
        ChangeFeet(RandomFeet);

        // These four assignments repeat what the Change calls have already stored.
        BodyIndexStorage[0] = RandomHat;
        BodyIndexStorage[1] = RandomHead;
        BodyIndexStorage[2] = RandomBody;
        BodyIndexStorage[3] = RandomFeet;
    }

    // Function to create a character with parts based on the player's selection 
    private void CreateBodyBasedOnStorage()
    {
        // Indexes come from InfoManager in the order hat, head, body, feet. A stored index that is
        // out of range leaves the holder's original part in place.
        ChangeHat(InfoManager.instance.CharacterBodyIndexStorage[0]);
        ChangeHead(InfoManager.instance.CharacterBodyIndexStorage[1]);
        ChangeBody(InfoManager.instance.CharacterBodyIndexStorage[2]);
        ChangeFeet(InfoManager.instance.CharacterBodyIndexStorage[3]);
    }

    // Function to save the created character and load next scene
    public void SaveCharacter()
    {
        // Store body indexes for saving
        InfoManager.instance.CharacterBodyIndexStorage = BodyIndexStorage;
        // Store skin color for saving
        InfoManager.instance.CharacterSkinColorStorage = SelectedCharacterColor;
        // Load next scene
        SceneManager.LoadScene("Code_Test");
    }

    // Function to update the skin color of the current character
    public void ChangeSkinColorBasedOnEvent(Color SelectedColor)
    {
        SelectedCharacterColor = SelectedColor;
        // Change the color of only the head and body when this function is called 
        Debug.Log(CurrentHead.GetComponent<MeshRenderer>().materials[0].name);
        // Reading .materials gives each renderer its own material copies, so other characters that
        // use the same prefab keep their colour.
        foreach (Material m in CurrentHead.GetComponent<MeshRenderer>().materials)
        {
            // Unity renames a material to "<name> (Instance)" when it is accessed through
            // .materials, so only the material named "Skin" gets recoloured.
            if (m.name == "Skin (Instance)")
            {
                m.color = SelectedColor;
            }
        }

        foreach (Material m in CurrentBody.GetComponent<MeshRenderer>().materials)
        {
            if (m.name == "Skin (Instance)")
            {
                m.color = SelectedColor;
            }
        }
        
    }
}
