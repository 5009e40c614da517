/*
 * Checks menu, localisation, character creator, colour picker, NPC dialogue, pickups, platforms,
 * car spawning, box reset and colour-volume behaviour. Each test builds its objects in code,
 * advances frames with EngineLoop.Step, then asserts on object state, the active scene name or
 * Time.timeScale. Menu, Creator and Player wire up the fields those components read. Most tests
 * step one frame after building so start-up code runs before input or clicks are simulated. Input
 * is set through Input.mousePosition and Input.Press before a Step, and triggers are fired
 * directly with SendMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreMountains.CorgiEngine;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class JobTests : SceneTest
{
    /// <summary>
    /// Builds a menu whose scene manager maps each click to a distinct scene name, with every
    /// button hidden and the language canvas off, so tests start from a known state.
    /// </summary>
    private static MM_CanvasController Menu()
    {
        var menu = Make<MM_CanvasController>("Canvas");
        menu.SManager = Make<MM_SceneManager>("SceneManager");
        menu.SManager.MainMenuClickScene = "MainMenu";
        menu.SManager.PlayClickScene = "Play";
        menu.SManager.HTPClickScene = "HowToPlay";
        menu.SManager.MoreInfoClickScene = "MoreInfo";
        menu.MenuButtons = new[] { new GameObject("A"), new GameObject("B"), new GameObject("C") };
        foreach (GameObject button in menu.MenuButtons) button.SetActive(false);
        menu.MainCanvas = new GameObject("Main");
        menu.LanguageCanvas = new GameObject("Languages");
        menu.LanguageCanvas.SetActive(false);
        return menu;
    }

    [Fact]
    public void MainMenuShowsEveryButtonInTurnAndItsButtonsLoadScenesAndQuit()
    {
        MM_CanvasController menu = Menu();
        // A frame is recorded whenever the active-button count exceeds the number of frames
        // recorded so far. Three buttons must yield three entries, the first at frame 5 or later,
        // with equal gaps between them. Two buttons appearing in the same frame would record only
        // one entry and fail the count.
        menu.SecondsBetweenButtonDisplay = 0.1f;
        var shownAt = new List<int>();
        for (int frame = 1; frame <= 40; ++frame)
        {
            EngineLoop.Step();
            if (menu.MenuButtons.Count(b => b.activeSelf) > shownAt.Count) shownAt.Add(frame);
        }
        Assert.Equal(3, shownAt.Count);
        Assert.True(shownAt[0] >= 5);
        Assert.Equal(shownAt[1] - shownAt[0], shownAt[2] - shownAt[1]);

        // Each click is checked against the scene name assigned to it in Menu, and each click is
        // made from the scene the previous one loaded.
        menu.HowToPlayClick();
        Assert.Equal("HowToPlay", SceneManager.GetActiveScene().name);
        menu.MoreInfoClick();
        Assert.Equal("MoreInfo", SceneManager.GetActiveScene().name);
        menu.PlayClick();
        Assert.Equal("Play", SceneManager.GetActiveScene().name);
        bool quit = false;
        // Quitting is observed by subscribing to Application.quitting before QuitClick is called.
        Application.quitting += () => quit = true;
        menu.QuitClick();
        Assert.True(quit);
    }

    [Fact]
    public void SoundClickMutesAndUnmutesTheMusicAndSwapsTheSprite()
    {
        var sound = Make<SoundManager>("SoundManager");
        MM_CanvasController menu = Menu();
        menu.SoundButton = Make<Button>("Sound");
        menu.SoundButton.image = menu.SoundButton.gameObject.AddComponent<Image>();
        menu.MutedTexture = new Sprite();
        menu.UnMutedTexture = new Sprite();
        // One frame runs before the first click; the two clicks then check that the mute flag and
        // the button sprite toggle back together.
        EngineLoop.Step();

        menu.SoundClick();
        Assert.True(sound.GetComponent<AudioSource>().mute);
        Assert.Same(menu.MutedTexture, menu.SoundButton.image.sprite);
        menu.SoundClick();
        Assert.False(sound.GetComponent<AudioSource>().mute);
        Assert.Same(menu.UnMutedTexture, menu.SoundButton.image.sprite);
    }

    [Fact]
    public void LanguageStartsOnTheDefaultAndTheChosenOneIsSetBeforeTheMenuReloads()
    {
        InfoManager info = Info(GameLanguage.French);
        MM_CanvasController menu = Menu();
        // The info object is created with French, and after one frame the language manager must
        // still report French as selected.
        EngineLoop.Step();
        Assert.Equal(GameLanguage.French, info.LManager.GetSelectedLanguage());

        menu.LanguageClick();
        Assert.False(menu.MainCanvas.activeSelf);
        Assert.True(menu.LanguageCanvas.activeSelf);
        // Selecting index 1 must set GameLanguage.Chinesse, read back through
        // InfoManager.instance, and load MainMenu, the name given to MainMenuClickScene.
        menu.LanguageSelectClick(1);
        Assert.Equal(GameLanguage.Chinesse, InfoManager.instance.LManager.GetSelectedLanguage());
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LocalizationChangerShowsEachTextInTheSelectedLanguage()
    {
        Info(GameLanguage.Arabic);
        var text = Make<Text>("Text");
        var textMeshPro = Make<TextMeshProUGUI>("TMP");
        var changer = Make<LocalizationChanger>("Changer");
        // Only the English and Arabic strings are filled in, and Arabic is the selected language,
        // so after one frame both the Text and the TextMeshPro component must show the Arabic
        // string.
        changer.TextToLocalize = new List<LocalizationText> { new LocalizationText { TextObject = text, English = "Play", Arabic = "العب" } };
        changer.TextMeshProToLocalize = new List<LocalizationTextMeshPro> { new LocalizationTextMeshPro { TextObject = textMeshPro, English = "Quit", Arabic = "خروج" } };
        EngineLoop.Step();
        Assert.Equal("العب", text.text);
        Assert.Equal("خروج", textMeshPro.text);
    }

    /// <summary>
    /// Skinned parts carry Cloth at index 0 and Skin at index 1. The colour assertions therefore
    /// read slot 1 for skin and slot 0 for cloth, and they check that the static Skin material's
    /// own colour stays untouched.
    /// </summary>
    private static Material Skin = new Material { name = "Skin" }, Cloth = new Material { name = "Cloth" };

    // Two parts of each kind, heads and bodies coloured through a "Skin" material, and four holders
    // each holding a first part.
    private static CustomCharacterManager Creator()
    {
        var creator = Make<CustomCharacterManager>("Creator");
        // Parts are named kind plus 0 or 1; instantiated copies get "(Clone)" appended, which
        // gives names such as "Head0(Clone)" in the assertions.
        GameObject[] Parts(string kind, bool skinned) => Enumerable.Range(0, 2).Select(i =>
        {
            var part = new GameObject(kind + i);
            if (skinned) part.AddComponent<MeshRenderer>().sharedMaterials = new[] { Cloth, Skin };
            return part;
        }).ToArray();
        GameObject Holder(GameObject[] parts, float x)
        {
            var holder = new GameObject("Holder");
            holder.transform.position = new Vector3(x, 1, 0);
            // The first part is spawned at world (0,1,0), not at the holder's position, so later
            // assertions that a changed part sits exactly on its holder show the part was
            // repositioned.
            Object.Instantiate(parts[0], Vector3.up, Quaternion.identity).transform.parent = holder.transform;
            return holder;
        }
        // The assignment both stores the parts array on the creator and hands it to Holder.
        creator.HatHolder = Holder(creator.Hats = Parts("Hat", false), 1);
        creator.HeadHolder = Holder(creator.Heads = Parts("Head", true), 2);
        creator.BodyHolder = Holder(creator.Bodies = Parts("Body", true), 3);
        creator.FeetHolder = Holder(creator.Feet = Parts("Feet", false), 4);
        return creator;
    }

    /// <summary>
    /// Assumes a holder's current part is its first child.
    /// </summary>
    private static GameObject Part(GameObject holder) => holder.transform.GetChild(0).gameObject;

    private static Material[] Materials(GameObject holder) => Part(holder).GetComponent<MeshRenderer>().materials;

    [Fact]
    public void CharacterCreatorBuildsARandomLookAndChangesPartsAndSkin()
    {
        SceneManager.LoadScene("CharacterCreator");
        CustomCharacterManager creator = Creator();
        // The starting parts are captured before the first frame. After it, each must be
        // destroyed, which Unity's overloaded == reports as null. The head must be a clone of one
        // of the two heads.
        GameObject[] firstParts = new[] { creator.HatHolder, creator.HeadHolder, creator.BodyHolder, creator.FeetHolder }.Select(Part).ToArray();
        EngineLoop.Step();
        Assert.All(firstParts, part => Assert.True(part == null));
        Assert.Contains(Part(creator.HeadHolder).name, new[] { "Head0(Clone)", "Head1(Clone)" });

        creator.ChangeHat(1);
        Assert.Equal("Hat1(Clone)", Part(creator.HatHolder).name);
        Assert.Equal(creator.HatHolder.transform.position, Part(creator.HatHolder).transform.position);
        creator.ChangeFeet(1);
        Assert.Equal(creator.FeetHolder.transform.position, Part(creator.FeetHolder).transform.position);
        GameObject hat = Part(creator.HatHolder);
        // There are only two hats, at indices 0 and 1; an index of 2 or -1 must leave the current
        // hat object in place.
        creator.ChangeHat(2);
        creator.ChangeHat(-1);
        Assert.Same(hat, Part(creator.HatHolder));

        var blue = new Color(0, 0, 1);
        // Blue must reach slot 1 of the head and body, but not slot 0 or the shared Skin material.
        creator.ChangeSkinColorBasedOnEvent(blue);
        Assert.Equal(blue, Materials(creator.HeadHolder)[1].color);
        Assert.Equal(blue, Materials(creator.BodyHolder)[1].color);
        Assert.NotEqual(blue, Materials(creator.HeadHolder)[0].color);
        Assert.NotEqual(blue, Materials(creator.BodyHolder)[0].color);
        Assert.NotEqual(blue, Skin.color);
    }

    [Fact]
    public void ColorPickerReportsTheColourUnderTheMouseOnALeftClick()
    {
        // A 2x1 texture: left pixel red, right pixel green. The picker rect is 2 wide and centred
        // at x=50, so it spans 49 to 51, and x=49.2 lies over the red pixel.
        var texture = new Texture2D(2, 1);
        texture.SetPixel(0, 0, new Color(1, 0, 0));
        texture.SetPixel(1, 0, new Color(0, 1, 0));
        var picker = Make<ColorPickerController>("Picker", typeof(RectTransform));
        picker.GetComponent<RectTransform>().sizeDelta = new Vector2(2, 1);
        picker.transform.position = new Vector3(50, 50, 0);
        picker.gameObject.AddComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, 2, 1), new Vector2(0.5f, 0.5f));
        var reported = new List<Color>();
        picker.OnColorSelected = new ColorEvent();
        picker.OnColorSelected.AddListener(reported.Add);

        // A step without a press reports nothing. A press at x=49.2 reports red. A press at x=60,
        // outside the rect, must add nothing, leaving exactly one red.
        Input.mousePosition = new Vector3(49.2f, 50, 0);
        EngineLoop.Step();
        Assert.Empty(reported);
        Input.Press(KeyCode.Mouse0);
        EngineLoop.Step();
        Input.mousePosition = new Vector3(60, 50, 0);
        Input.Press(KeyCode.Mouse0);
        EngineLoop.Step();
        Assert.Equal(new[] { new Color(1, 0, 0) }, reported);
    }

    [Fact]
    public void SavedCharacterIsRebuiltInCodeTest()
    {
        SceneManager.LoadScene("CharacterCreator");
        Info(GameLanguage.English);
        CustomCharacterManager creator = Creator();
        EngineLoop.Step();
        creator.ChangeHat(1);
        creator.ChangeHead(0);
        creator.ChangeBody(1);
        creator.ChangeFeet(0);
        creator.ChangeSkinColorBasedOnEvent(new Color(0.5f, 0.25f, 0));
        // Saving must load Code_Test and store the part indices in hat, head, body, feet order.
        creator.SaveCharacter();
        Assert.Equal("Code_Test", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { 1, 0, 1, 0 }, InfoManager.instance.CharacterBodyIndexStorage);

        // A fresh creator must rebuild the saved choices rather than a random look, including the
        // skin colour in the body's slot 1.
        CustomCharacterManager rebuilt = Creator();
        EngineLoop.Step();
        Assert.Equal(new[] { "Hat1(Clone)", "Head0(Clone)", "Body1(Clone)", "Feet0(Clone)" },
            new[] { rebuilt.HatHolder, rebuilt.HeadHolder, rebuilt.BodyHolder, rebuilt.FeetHolder }.Select(h => Part(h).name));
        Assert.Equal(new Color(0.5f, 0.25f, 0), Materials(rebuilt.BodyHolder)[1].color);
    }

    // A Corgi player tagged "Player", registered with LevelManager.
    private static Character Player()
    {
        // Both 2D and 3D box colliders are added because the platform tests pass the player's
        // Collider2D and the car test its 3D Collider.
        var player = Make<Character>("Player", typeof(CharacterHorizontalMovement), typeof(PowerUp_Controller), typeof(BoxCollider2D), typeof(BoxCollider));
        player.tag = "Player";
        Make<LevelManager>("LevelManager").Players.Add(player);
        return player;
    }

    [Fact]
    public void FactNpcShowsItsFactInRangeAndEOpensTheDialogueUntilClosed()
    {
        Info(GameLanguage.Spanish);
        Character player = Player();
        var hud = new GameObject("HUD");
        Make<GUIManager>("GUI").HUD = hud;
        var dialogue = Make<DialogueInteraction_CanvasManager>("UI");
        dialogue.tag = "UIManager";
        dialogue.DIObject = new GameObject("Panel");
        dialogue.DIText = Make<Text>("Dialogue");
        var npc = Make<Fact_NPC_Controller>("NPC");
        npc.FactTextMesh = Make<TextMesh>("Fact");
        npc.LocalizedFactContent = new StandaloneLocalizationTextInput { English = "Fact", Spanish = "Dato" };
        npc.LocalizedDialogue = new LongStandaloneLocalizationTextInput { English = "Talk", Spanish = "Charla" };
        npc.DistanceToDisplayFrom = 2;
        var movement = player.GetComponent<CharacterHorizontalMovement>();

        // Moving the player from x=3 to x=2 against a display distance of 2: at x=3 neither the
        // fact nor the dialogue may appear, even with E pressed.
        player.transform.position = new Vector3(3, 0, 0);
        EngineLoop.Step();
        Input.Press(KeyCode.E);
        EngineLoop.Step();
        Assert.False(npc.FactTextMesh.gameObject.activeSelf);
        Assert.False(dialogue.DIObject.activeSelf);

        player.transform.position = new Vector3(2, 0, 0);
        EngineLoop.Step();
        Assert.True(npc.FactTextMesh.gameObject.activeSelf);
        Assert.Equal("Dato", npc.FactTextMesh.text);
        // Pressing E in range must open the panel with the Spanish dialogue and freeze play: input
        // detection off, movement forbidden, HUD hidden and timeScale 0. CloseButtonClick must
        // undo each of these.
        Input.Press(KeyCode.E);
        EngineLoop.Step();
        Assert.True(dialogue.DIObject.activeSelf);
        Assert.Equal("Charla", dialogue.DIText.text);
        Assert.False(InputManager.Instance.InputDetectionActive);
        Assert.True(movement.MovementForbidden);
        Assert.False(hud.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        dialogue.CloseButtonClick();
        Assert.False(dialogue.DIObject.activeSelf);
        Assert.False(GameManager.Instance.InDialogueInteraction);
        Assert.True(InputManager.Instance.InputDetectionActive);
        Assert.False(movement.MovementForbidden);
        Assert.True(hud.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SpeedPickupInRangeSpeedsThePlayerForItsDuration()
    {
        var movement = Player().GetComponent<CharacterHorizontalMovement>();
        var pickup = Make<Speed_PowerUp_Controller>("Pickup");
        pickup.transform.position = new Vector3(5, 0, 0);
        pickup.DistanceToPickup = 1;
        pickup.SPPlayerSpeed = 10;
        pickup.Duration = 0.1f;
        EngineLoop.Step();
        Assert.True(pickup != null);

        // With z=3 the 3D distance to the pickup would be about 3.04, beyond the range of 1.
        // Collecting it here means the test expects only x and y to count.
        movement.transform.position = new Vector3(4.5f, 0, 3);
        EngineLoop.Step();
        Assert.True(pickup == null);
        Assert.Equal(10f, movement.MovementSpeed);
        // Ten more steps outlast the 0.1 duration, and the speed must then be back at 6.
        EngineLoop.Step(10);
        Assert.Equal(6f, movement.MovementSpeed);
    }

    [Fact]
    public void FallingBoxSinksUnderThePlayerAndRisesBackWhenLeft()
    {
        Character player = Player();
        var box = Make<FallingBox_Controller>("Box");
        box.FallSpeed = 1;
        box.RiseSpeed = 1;
        EngineLoop.Step();
        // A collider not belonging to the player must leave the box at its starting height.
        box.gameObject.SendMessage("OnTriggerEnter2D", Make<BoxCollider2D>("Stone"));
        EngineLoop.Step(5);
        Assert.Equal(0f, box.transform.position.y);

        box.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        EngineLoop.Step(10);
        // Ten steps at FallSpeed 1 sink the box by 0.2, which is 0.02 per step. Twenty steps
        // rising at that rate would carry it 0.4 higher, so the 0 to 0.021 range requires the rise
        // to stop at the start height, allowing one step of overshoot.
        Assert.Equal(-0.2f, box.transform.position.y, 3);
        box.gameObject.SendMessage("OnTriggerExit2D", player.GetComponent<Collider2D>());
        EngineLoop.Step(20);
        Assert.InRange(box.transform.position.y, 0f, 0.021f);
    }

    [Fact]
    public void ElevatorMovesOnlyWhileAPoweringObjectIsOnThePad()
    {
        var pad = Make<PowerPlatform_Controller>("Pad");
        pad.PoweringObjectTag = "Pawn";
        pad.ElevatorToPower = Make<MovingPlatform>("Elevator");
        pad.ElevatorToPower.MovementSpeed = 4;
        var pawn = Make<BoxCollider2D>("Pawn");
        pawn.tag = "Pawn";
        EngineLoop.Step(5);
        // A collider without the powering tag must leave the pad unpowered and the elevator
        // unmoved.
        pad.gameObject.SendMessage("OnTriggerEnter2D", Make<BoxCollider2D>("Player"));
        EngineLoop.Step(5);
        Assert.False(pad.IsPowered);
        Assert.Equal(0f, pad.ElevatorToPower.transform.position.y);

        pad.gameObject.SendMessage("OnTriggerEnter2D", pawn);
        EngineLoop.Step(10);
        Assert.True(pad.IsPowered);
        Assert.Equal(0.2f, pad.ElevatorToPower.transform.position.y, 3);
        // After the pawn leaves, the elevator must stay at 0.2 rather than keep moving or return.
        pad.gameObject.SendMessage("OnTriggerExit2D", pawn);
        EngineLoop.Step(10);
        Assert.Equal(0.2f, pad.ElevatorToPower.transform.position.y, 3);
    }

    [Fact]
    public void CarsSpawnMoveInTheirOwnAxesAreRemovedFarAwayAndKillThePlayer()
    {
        Character player = Player();
        var spawner = Make<CarSpawner_Controller>("Spawner");
        spawner.transform.position = new Vector3(10, 0, 0);
        GameObject prefab = Make<CarCollision_Controller>("Car", typeof(BoxCollider)).gameObject;
        spawner.PrefabsToSpawn = new[] { prefab };
        spawner.SpawnedMovementSpeed = 5;
        spawner.DirectionToMove = new Vector3(1, 0, 0);
        spawner.RotationOfPrefabOnSpawn = new Vector3(0, 0, 90);
        spawner.TimeToSpawn = 0.1f;
        spawner.DistanceToDestroySpawned = 1;
        // The prefab is a live CarCollision_Controller in the scene, so it is excluded to count
        // only spawned cars.
        GameObject[] Cars() => Object.FindObjectsOfType(typeof(CarCollision_Controller)).Cast<Component>()
            .Select(c => c.gameObject).Where(c => c != prefab).ToArray();

        // With TimeToSpawn 0.1, four steps must produce no car and eight must produce exactly one.
        EngineLoop.Step(4);
        Assert.Empty(Cars());
        EngineLoop.Step(4);
        GameObject car = Assert.Single(Cars());
        // DirectionToMove is world x, but with a 90-degree z rotation the car must keep x=10 and
        // gain y. This shows movement along the car's own rotated axis.
        Assert.Equal(10f, car.transform.position.x, 3);
        Assert.True(car.transform.position.y > 0);
        EngineLoop.Step(10);
        // Ten more steps carry the car past DistanceToDestroySpawned of 1, so it must be
        // destroyed. Cars()[0] below is a later spawn.
        Assert.True(car == null);

        Cars()[0].SendMessage("OnTriggerEnter", prefab.GetComponent<Collider>());
        Assert.True(player.gameObject.activeSelf);
        Cars()[0].SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.False(player.gameObject.activeSelf);
    }

    [Fact]
    public void BoxManagerPutsEveryBoxBack()
    {
        var boxes = new[] { Make<Pushable>("Box1"), Make<Pushable>("Box2") };
        boxes[1].transform.position = new Vector3(4, 1, 0);
        var manager = Make<BoxManager>("Boxes");
        // Positions are read on the first frame: (0,0,0) and (4,1,0). ResetAllBoxs must restore
        // those after both boxes move.
        EngineLoop.Step();
        boxes[0].transform.position = new Vector3(2, 0, 0);
        boxes[1].transform.position = new Vector3(9, 1, 0);
        manager.ResetAllBoxs();
        Assert.Equal(new Vector3(0, 0, 0), boxes[0].transform.position);
        Assert.Equal(new Vector3(4, 1, 0), boxes[1].transform.position);
    }

    [Fact]
    public void CameraEntersAndLeavesVolumesOnLayersInItsMask()
    {
        var effect = Make<AmplifyColorEffect>("Camera", typeof(Camera));
        effect.UseVolumes = true;
        // The mask holds only layer 8, so the layer-3 2D volume is ignored until the mask is
        // widened.
        effect.VolumeCollisionMask = 1 << 8;
        var volume = Make<AmplifyColorVolume>("Volume");
        volume.gameObject.layer = 8;
        var volume2D = Make<AmplifyColorVolume2D>("Volume2D");
        volume2D.gameObject.layer = 3;
        EngineLoop.Step();
        effect.transform.position = new Vector3(1, 2, -10);
        EngineLoop.Step();
        // Single throws unless exactly one proxy of each kind exists; the 3D proxy must follow the
        // camera's new position.
        var proxy = (Component)Object.FindObjectsOfType(typeof(AmplifyColorTriggerProxy)).Single();
        var proxy2D = (Component)Object.FindObjectsOfType(typeof(AmplifyColorTriggerProxy2D)).Single();
        Assert.Equal(effect.transform.position, proxy.transform.position);

        volume.gameObject.SendMessage("OnTriggerEnter", proxy.GetComponent<Collider>());
        volume2D.gameObject.SendMessage("OnTriggerEnter2D", proxy2D.GetComponent<Collider2D>());
        Assert.Same(volume, effect.ActiveVolume);
        // After widening the mask, the 2D volume entered later takes over. Leaving it falls back
        // to the earlier volume, and leaving that one clears ActiveVolume.
        effect.VolumeCollisionMask = (1 << 8) | (1 << 3);
        volume2D.gameObject.SendMessage("OnTriggerEnter2D", proxy2D.GetComponent<Collider2D>());
        Assert.Same(volume2D, effect.ActiveVolume);
        volume2D.gameObject.SendMessage("OnTriggerExit2D", proxy2D.GetComponent<Collider2D>());
        Assert.Same(volume, effect.ActiveVolume);
        volume.gameObject.SendMessage("OnTriggerExit", proxy.GetComponent<Collider>());
        Assert.Null(effect.ActiveVolume);
        // With volumes disabled, entering a volume must leave ActiveVolume null.
        effect.UseVolumes = false;
        volume.gameObject.SendMessage("OnTriggerEnter", proxy.GetComponent<Collider>());
        Assert.Null(effect.ActiveVolume);

        // Adding the render mask to a bare object must also give it a Camera and an
        // AmplifyColorEffect.
        var mask = new GameObject("MaskCamera").AddComponent<AmplifyColorRenderMask>();
        Assert.NotNull(mask.GetComponent<Camera>());
        Assert.NotNull(mask.GetComponent<AmplifyColorEffect>());
    }
}
