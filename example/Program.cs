// The start: plays Unity's part for the game scripts, with the sign-in/database stand-in on a free
// loopback port. It builds each scene's objects with the project's components and their Inspector
// fields, steps frames, sends the clicks, keys, mouse and trigger messages that Unity's event system
// and physics would send, and prints what the scripts did.
using System;
using System.Linq;
using MoreMountains.CorgiEngine;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    static T Make<T>(string name, params Type[] others) where T : Component => new GameObject(name, others).AddComponent<T>();

    static void Say(string what, params object[] values) => Console.WriteLine(what + " " + string.Join(" ", values));

    public static void Main()
    {
        // Port 0 makes the server pick a free loopback port, so runs never clash over a fixed one.
        var server = new DatabaseServer(0);
        Environment.SetEnvironmentVariable("RESTCLIENT_HOST", server.Url);
        // Only this handler shows that QuitClick at the end took effect.
        Application.quitting += () => Say("Application.Quit: the game closes");

        Say("== Main menu");
        // LoadScene destroys every root that DontDestroyOnLoad did not keep, so a scene's objects
        // are built after the load, never before.
        SceneManager.LoadScene("MainMenu");
        MM_CanvasController menu = MainMenuScene();
        // This steps until every button is active and prints only when the count changes. It would
        // never end if one button stayed hidden.
        for (int frame = 1, shown = 0; shown < menu.MenuButtons.Length; ++frame)
        {
            EngineLoop.Step();
            int nowShown = menu.MenuButtons.Count(b => b.activeSelf);
            if (nowShown != shown) Say($"frame {frame}: buttons shown", shown = nowShown, "of", menu.MenuButtons.Length);
        }
        for (int click = 0; click < 2; ++click)
        {
            menu.SoundClick();
            Say("sound click: muted", SoundManager.instance.IsMuted, "sprite", menu.SoundButton.image.sprite.name);
        }
        menu.LanguageClick();
        Say("language click: main canvas", menu.MainCanvas.activeSelf, "language canvas", menu.LanguageCanvas.activeSelf);
        menu.LanguageSelectClick(3);
        Say("language chosen:", InfoManager.instance.LManager.GetSelectedLanguage(), "scene loaded:", SceneManager.GetActiveScene().name);
        // The reloaded main menu is built again, with a new InfoManager beside any kept one.
        menu = MainMenuScene();
        // This frame runs Start on the new objects, which is where a second SoundManager destroys
        // itself.
        EngineLoop.Step();
        // The count shows whether one InfoManager was left after the reload and whether it kept
        // the language.
        Say("main menu again: language", InfoManager.instance.LManager.GetSelectedLanguage(), "InfoManagers:", Object.FindObjectsOfType(typeof(InfoManager)).Length);
        menu.PlayClick();
        Say("play click: scene loaded:", SceneManager.GetActiveScene().name);

        Say("== Character creator");
        CustomCharacterManager creator = CharacterScene();
        var title = Make<Text>("Title");
        var subtitle = Make<TextMeshProUGUI>("Subtitle");
        var changer = Make<LocalizationChanger>("LocalizationChanger");
        changer.TextToLocalize = new() { new LocalizationText { TextObject = title, English = "Create your hero", Spanish = "Crea tu héroe" } };
        changer.TextMeshProToLocalize = new() { new LocalizationTextMeshPro { TextObject = subtitle, English = "Pick a colour", Spanish = "Elige un color" } };
        var palette = new Texture2D(4, 1);
        palette.SetPixel(0, 0, new Color(1, 0, 0));
        palette.SetPixel(1, 0, new Color(0, 1, 0));
        palette.SetPixel(2, 0, new Color(0, 0, 1));
        palette.SetPixel(3, 0, new Color(1, 1, 1));
        var picker = Make<ColorPickerController>("ColorPicker", typeof(RectTransform));
        // It is sized like the 4x1 palette, so one rect unit covers one texel.
        picker.GetComponent<RectTransform>().sizeDelta = new Vector2(4, 1);
        picker.transform.position = new Vector3(100, 100, 0);
        // The picker reads this sprite's texture in Start, so the sprite is set before the first
        // step.
        picker.gameObject.AddComponent<Image>().sprite = Sprite.Create(palette, new Rect(0, 0, 4, 1), new Vector2(0.5f, 0.5f));
        // Without an event the picker skips Invoke, and no colour would reach the creator.
        picker.OnColorSelected = new ColorEvent();
        picker.OnColorSelected.AddListener(creator.ChangeSkinColorBasedOnEvent);
        EngineLoop.Step();
        Say("texts shown:", title.text, "/", subtitle.text);
        Say("random look:", Look(creator));
        creator.ChangeHat(1);
        Say("hat 1 chosen:", Look(creator));
        // The 4-wide rect is centred on x 100, so x 100.5 is 2.5 from its left edge: 2.5 / 4 =
        // 0.625, and times 3 that rounds to column 2, the blue pixel.
        Input.mousePosition = new Vector3(100.5f, 100, 0);
        // The press is held for the next step, where the picker's GetMouseButtonDown sees it.
        Input.Press(KeyCode.Mouse0);
        EngineLoop.Step();
        Say("picker clicked:", Look(creator));
        creator.SaveCharacter();
        Say("saved: scene loaded:", SceneManager.GetActiveScene().name, "indexes", string.Join(",", InfoManager.instance.CharacterBodyIndexStorage));

        Say("== Code_Test: the saved look and the level");
        CustomCharacterManager rebuilt = CharacterScene();
        var player = Make<Character>("Player", typeof(CharacterHorizontalMovement), typeof(PowerUp_Controller), typeof(BoxCollider2D), typeof(BoxCollider));
        player.tag = "Player";
        Make<LevelManager>("LevelManager").Players.Add(player);
        Make<GUIManager>("GUIManager").HUD = new GameObject("HUD");
        Make<InputManager>("InputManager");
        var dialogue = Make<DialogueInteraction_CanvasManager>("UI");
        dialogue.tag = "UIManager";
        dialogue.DIObject = new GameObject("DialoguePanel");
        dialogue.DIText = dialogue.DIObject.AddComponent<Text>();
        var npc = Make<Fact_NPC_Controller>("FactNPC");
        npc.transform.position = new Vector3(20, 0, 0);
        npc.FactTextMesh = Make<TextMesh>("FactText");
        npc.LocalizedFactContent = new StandaloneLocalizationTextInput { English = "Vaccines train the immune system", Spanish = "Las vacunas entrenan al sistema inmunitario" };
        npc.LocalizedDialogue = new LongStandaloneLocalizationTextInput { English = "Vaccines are tested before use.", Spanish = "Las vacunas se prueban antes de usarse." };
        // The player is placed at 10 and then at 18, distances 10 and 2, one on each side of 3.
        npc.DistanceToDisplayFrom = 3;
        var pickup = Make<Speed_PowerUp_Controller>("SpeedPickup");
        pickup.transform.position = new Vector3(40, 0, 0);
        // The player is later moved to 40.5, half a unit away and inside this distance.
        pickup.DistanceToPickup = 1;
        pickup.SPPlayerSpeed = 12;
        // Step(55) is printed as 1.1 s, so a step counts 0.02 s and the check comes after this
        // Duration.
        pickup.Duration = 1;
        var fallingBox = Make<FallingBox_Controller>("FallingBox");
        fallingBox.transform.position = new Vector3(60, 0, 0);
        fallingBox.FallSpeed = 1;
        fallingBox.RiseSpeed = 2;
        var pad = Make<PowerPlatform_Controller>("PowerPad");
        pad.PoweringObjectTag = "Pawn";
        pad.ElevatorToPower = Make<MovingPlatform>("Elevator");
        pad.ElevatorToPower.MovementSpeed = 3;
        var pawn = Make<BoxCollider2D>("Pawn");
        pawn.tag = "Pawn";
        var spawner = Make<CarSpawner_Controller>("CarSpawner");
        spawner.transform.position = new Vector3(100, 0, 0);
        // The template car stays in the scene, and Cars() tells the spawned ones by their (Clone)
        // suffix.
        spawner.PrefabsToSpawn = new[] { Make<CarCollision_Controller>("Car", typeof(BoxCollider)).gameObject };
        spawner.SpawnedMovementSpeed = 5;
        spawner.DirectionToMove = new Vector3(1, 0, 0);
        spawner.TimeToSpawn = 0.5f;
        spawner.DistanceToDestroySpawned = 4;
        var boxes = new[] { Make<Pushable>("Box1"), Make<Pushable>("Box2") };
        // The boxes are placed before the first step because each Pushable records its start
        // position in Start. Box1 stays at the origin.
        boxes[1].transform.position = new Vector3(122, 0, 0);
        var boxManager = Make<BoxManager>("BoxManager");
        var effect = Make<AmplifyColorEffect>("MainCamera", typeof(Camera));
        effect.UseVolumes = true;
        // Bit 8 matches the volume's layer 8.
        effect.VolumeCollisionMask = 1 << 8;
        var volume = Make<AmplifyColorVolume>("SepiaVolume");
        volume.gameObject.layer = 8;
        EngineLoop.Step();
        Say("rebuilt look:", Look(rebuilt));

        player.transform.position = new Vector3(10, 0, 0);
        EngineLoop.Step();
        Say("player at 10: fact shown", npc.FactTextMesh.gameObject.activeSelf);
        player.transform.position = new Vector3(18, 0, 0);
        EngineLoop.Step();
        Say("player at 18: fact shown", npc.FactTextMesh.gameObject.activeSelf, "text:", npc.FactTextMesh.text);
        Input.Press(KeyCode.E);
        EngineLoop.Step();
        PrintDialogue("E pressed:", dialogue, player);
        dialogue.CloseButtonClick();
        PrintDialogue("dialogue closed:", dialogue, player);

        var movement = player.GetComponent<CharacterHorizontalMovement>();
        player.transform.position = new Vector3(40.5f, 0, 0);
        EngineLoop.Step();
        Say("pickup reached: speed", movement.MovementSpeed, "pickup left:", pickup != null);
        EngineLoop.Step(55);
        Say("1.1 s later: speed", movement.MovementSpeed);

        fallingBox.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        EngineLoop.Step(25);
        Say("on the falling box for 0.5 s: box y", fallingBox.transform.position.y);
        fallingBox.gameObject.SendMessage("OnTriggerExit2D", player.GetComponent<Collider2D>());
        EngineLoop.Step(20);
        Say("off it for 0.4 s: box y", fallingBox.transform.position.y);

        EngineLoop.Step(10);
        Say("pad empty: elevator y", pad.ElevatorToPower.transform.position.y);
        pad.gameObject.SendMessage("OnTriggerEnter2D", pawn);
        EngineLoop.Step(50);
        Say("pawn on the pad for 1 s: powered", pad.IsPowered, "elevator y", pad.ElevatorToPower.transform.position.y);
        pad.gameObject.SendMessage("OnTriggerExit2D", pawn);
        EngineLoop.Step(10);
        Say("pawn off: powered", pad.IsPowered, "elevator y", pad.ElevatorToPower.transform.position.y);

        boxes[0].transform.position = new Vector3(3, 1, 0);
        boxes[1].transform.position = new Vector3(130, 0, 0);
        Say("boxes pushed to", boxes[0].transform.position, boxes[1].transform.position);
        boxManager.ResetAllBoxs();
        Say("boxes reset to", boxes[0].transform.position, boxes[1].transform.position);

        // The effect's Start made one 3D and one 2D proxy, and this is the only 3D one.
        var proxy = (AmplifyColorTriggerProxy)Object.FindObjectsOfType(typeof(AmplifyColorTriggerProxy))[0];
        effect.transform.position = new Vector3(5, 5, -10);
        EngineLoop.Step();
        Say("camera moved: proxy at", proxy.transform.position);
        volume.gameObject.SendMessage("OnTriggerEnter", proxy.GetComponent<Collider>());
        Say("camera enters the volume: in effect", effect.ActiveVolume?.name);
        volume.gameObject.SendMessage("OnTriggerExit", proxy.GetComponent<Collider>());
        Say("camera leaves it: in effect", effect.ActiveVolume?.name ?? "none");
        // It is added on its own, so the printout shows which components came with it.
        var mask = new GameObject("MaskCamera").AddComponent<AmplifyColorRenderMask>();
        Say("render mask added with: camera", mask.GetComponent<Camera>() != null, "effect", mask.GetComponent<AmplifyColorEffect>() != null);

        for (int frame = 1; frame <= 60; ++frame)
        {
            EngineLoop.Step();
            if (frame % 15 == 0) Say($"road, frame {frame}: cars at", string.Join(" ", Cars().Select(c => c.transform.position.ToString())));
        }
        // This takes the first spawned car. With none spawned after 60 steps, the index throws.
        Cars()[0].SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Say("a car touches the player: player active", player.gameObject.activeSelf);

        Say("== Player record");
        InfoManager.instance.SetPlayerQuizAnswers(new[] { "Ana", "12", "Spain", "A little" });
        InfoManager.instance.SetPlayerMultipleChoiceAnswers(4, new[] { true, true, false, true, true },
            new[] { "Q1", "Q2", "Q3", "Q4", "Q5" }, "Very", "Quite");
        InfoManager.instance.AddPlayerInfoToDB();
        Say("records stored under:", string.Join(", ", server.Records.Select(r => r.Key + " (" + r.Value.Count + ")")));

        Say("== Back to the main menu");
        SceneManager.LoadScene("MainMenu");
        MainMenuScene().QuitClick();
        server.Stop();
    }

    static MM_CanvasController MainMenuScene()
    {
        var info = Make<InfoManager>("InfoManager");
        info.LManager = info.gameObject.AddComponent<LocalizationManager>();
        info.LManager.DefaultLanguage = GameLanguage.English;
        Make<SoundManager>("SoundManager");
        var scenes = Make<MM_SceneManager>("SceneManager");
        scenes.MainMenuClickScene = "MainMenu";
        scenes.PlayClickScene = "CharacterCreator";
        scenes.HTPClickScene = "HowToPlay";
        scenes.MoreInfoClickScene = "MoreInfo";
        var menu = Make<MM_CanvasController>("Canvas");
        menu.SManager = scenes;
        menu.SecondsBetweenButtonDisplay = 0.1f;
        menu.MenuButtons = new[] { new GameObject("Play"), new GameObject("HowToPlay"), new GameObject("Quit") };
        foreach (GameObject button in menu.MenuButtons) button.SetActive(false);
        menu.MainCanvas = new GameObject("MainCanvas");
        menu.LanguageCanvas = new GameObject("LanguageCanvas");
        menu.LanguageCanvas.SetActive(false);
        menu.SoundButton = Make<Button>("SoundButton");
        menu.SoundButton.image = menu.SoundButton.gameObject.AddComponent<Image>();
        menu.MutedTexture = new Sprite { name = "Muted" };
        menu.UnMutedTexture = new Sprite { name = "UnMuted" };
        return menu;
    }

    // Two parts of each kind; heads and bodies are coloured through their "Skin" material.
    static CustomCharacterManager CharacterScene()
    {
        var creator = Make<CustomCharacterManager>("Character");
        var skin = new Material { name = "Skin" };
        var cloth = new Material { name = "Cloth" };
        GameObject[] Parts(string kind, bool skinned) => Enumerable.Range(0, 2).Select(i =>
        {
            var part = new GameObject(kind + i);
            // Skin sits second, which is the index Look reads the colour from.
            if (skinned) part.AddComponent<MeshRenderer>().sharedMaterials = new[] { cloth, skin };
            return part;
        }).ToArray();
        GameObject Holder(GameObject[] parts)
        {
            var holder = new GameObject(parts[0].name + "Holder");
            // Each holder starts with a copy of the first part as child 0, the child that Look
            // reads.
            Object.Instantiate(parts[0], holder.transform.position, Quaternion.identity).transform.parent = holder.transform;
            return holder;
        }
        creator.HatHolder = Holder(creator.Hats = Parts("Hat", false));
        creator.HeadHolder = Holder(creator.Heads = Parts("Head", true));
        creator.BodyHolder = Holder(creator.Bodies = Parts("Body", true));
        creator.FeetHolder = Holder(creator.Feet = Parts("Feet", false));
        return creator;
    }

    static string Look(CustomCharacterManager c) =>
        string.Join(" ", new[] { c.HatHolder, c.HeadHolder, c.BodyHolder, c.FeetHolder }.Select(h => h.transform.GetChild(0).name)) +
        " skin " + c.HeadHolder.transform.GetChild(0).GetComponent<MeshRenderer>().materials[1].color;

    /// <summary>
    /// FindObjectsOfType also returns the template car, which lacks the (Clone) suffix.
    /// </summary>
    static GameObject[] Cars() => Object.FindObjectsOfType(typeof(CarCollision_Controller)).Cast<Component>()
        .Where(c => c.name.EndsWith("(Clone)")).Select(c => c.gameObject).ToArray();

    static void PrintDialogue(string when, DialogueInteraction_CanvasManager dialogue, Character player) =>
        Say(when + " panel", dialogue.DIObject.activeSelf, "text:", dialogue.DIText.text, "| input", InputManager.Instance.InputDetectionActive,
            "movement forbidden", player.GetComponent<CharacterHorizontalMovement>().MovementForbidden, "HUD", GUIManager.Instance.HUD.activeSelf, "timeScale", Time.timeScale);
}
