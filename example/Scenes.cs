/*
 * Builds in code the two scenes the program loads, the menu at index 0 and the run at index 1,
 * adding components and filling the fields the scripts read. Engine.Load calls a builder and sends
 * Awake only after it returns, so each component sees its fields set; objects switched off during
 * the build wait for their Awake until they are shown. Prefabs sit under an inactive holder and
 * take no messages until copied. Demo runs outside any build, so its components wake as they are
 * added.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the editor's scene files hold: scene 0, the menu, and scene 1, the run.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registers both scenes, loads the menu and runs its first frame, as a start of the program does.
    /// </summary>
    public static void Boot()
    {
        // Both must be registered before any load, since Engine.Load and the async scene loader
        // look the builder up by index here.
        Engine.scenes[0] = Menu;
        Engine.scenes[1] = Run;
        Engine.Load(0);
        // This frame sends Start and then Update to the menu's active components.
        Engine.Frame();
    }

    static void Menu()
    {
        Managers();
        var menu = Make("MainMenu").AddComponent<MainMenuController>();
        var canvas = menu.transform;
        MakeButton("Play", canvas).onClick.AddListener(menu.PlayGame);
        MakeButton("Store", canvas).onClick.AddListener(menu.OpenStore);
        var music = MakeButton("Music", canvas);
        music.onClick.AddListener(menu.EnableMusic);
        menu.banMusic = Make("banMusic", music.transform).AddComponent<Image>();
        var sound = MakeButton("Sound", canvas);
        sound.onClick.AddListener(menu.EnableSound);
        menu.banSound = Make("banSound", sound.transform).AddComponent<Image>();
        menu.previewParent = Make("Previews", canvas).transform;
        for (int i = 0; i < 6; i++)
        {
            Preview("Preview" + i, menu.previewParent);
        }

        var store = Make("StorePanel", canvas);
        // Playing the FadeOut state makes the Animator send PopupFadeOut to each component on
        // StorePanel that has that method.
        store.AddComponent<Animator>().events["FadeOut"] = "PopupFadeOut";
        store.AddComponent<UIAnimationEvent>();
        menu.storePanel = store;
        menu.gemText = MakeText("Stars", store.transform);
        menu.listBtnBuy = new Button[6];
        menu.listShopImage = new Image[6];
        for (int i = 0; i < 6; i++)
        {
            // Each listener needs its own copy; a lambda capturing i would see the loop's final
            // value, 6, on every button.
            int index = i;
            menu.listBtnBuy[i] = MakeButton("Buy" + i, store.transform);
            menu.listBtnBuy[i].onClick.AddListener(() => menu.BuyItem(index));
            menu.listBtnBuy[i].gameObject.AddComponent<Image>();
            MakeText("Price", menu.listBtnBuy[i].transform).gameObject.AddComponent<Shadow>();
            menu.listShopImage[i] = Preview("ShopImage" + i, store.transform).AddComponent<Image>();
        }
        MakeButton("Close", store.transform).onClick.AddListener(menu.CloseStore);
        menu.btnViewAds = MakeButton("ViewAds", store.transform);
        menu.btnViewAds.onClick.AddListener(RewardedVideo.Show);
        menu.btnViewAds.gameObject.SetActive(false);
        menu.countDownText = MakeText("CountDown", store.transform);
        // Hidden before the builder returns, so the load wakes none of the store's components;
        // SetActive(true) sends their Awake when the store is first shown.
        store.SetActive(false);

        menu.gemSuccessText = MakeText("GemSuccess", canvas);
        menu.gemSuccessText.gameObject.SetActive(false);
        menu.loadingPanel = Make("Loading", canvas);
        menu.slider = Make("Slider", menu.loadingPanel.transform).AddComponent<Slider>();
        menu.loadingPanel.SetActive(false);
        menu.normalSprite = new Sprite { name = "normal" };
        menu.selectedSprite = new Sprite { name = "selected" };
        menu.listTextColorBtnBuy = new[] { new Color(0, 0, 0), new Color(1, 0.5f, 0) };
        menu.fadeInColor = new Color(1, 1, 1, 0);
    }

    static void Run()
    {
        Managers();
        var prefabs = Make("Prefabs");
        // Switched off before anything is built under it: the prefabs get no Awake, Start or
        // Update and never appear in Active until Instantiate copies them and wakes the copy.
        prefabs.SetActive(false);
        var player = Make("Player", null, 0, -2, Config.PLAYER_TAG);
        player.AddComponent<Rigidbody2D>();
        var controller = player.AddComponent<PlayerController>();
        controller.speed = 5;
        controller.ratY = -0.2f;
        controller.rooterY = 0.1f;
        controller.listGfx = Enumerable.Range(0, 6).Select(i => Character(i, prefabs.transform)).ToArray();

        // Camera.main searches for the MainCamera tag, so Touch and the OnBecameInvisible check
        // both rely on it.
        var cam = Make("Main Camera", null, 0, 0, "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraFollow>().player = player.transform;
        Make("Ground", null, 0, -2, Config.GROUND_TAG);
        var bgA = Make("Background", null, 0, 0).AddComponent<BackgroundRepeat>();
        var bgB = Make("Background", null, 19.8f, 0).AddComponent<BackgroundRepeat>();
        bgA.otherBg = bgB.transform;
        bgB.otherBg = bgA.transform;
        var game = Make("GamePlay").AddComponent<GamePlayController>();
        game.gemText = MakeText("Stars", game.transform);
        Make("JumpButton").AddComponent<JumpButton>();

        var spawner = Make("Spawner").AddComponent<Spawner>();
        spawner.prefabsParent = Make("Items", spawner.transform).transform;
        spawner.obstacleParent = Make("Obstacles", spawner.transform).transform;
        spawner.listPrefabs = new[] { Item("House", prefabs, Config.HOUSE_TAG), Item("Tree", prefabs) };
        spawner.listPrefabsLittle = new[] { Item("Bush", prefabs) };
        var blade = Obstacle("Blade", prefabs, -1, Config.OBSTACLE_TAG);
        blade.AddComponent<Blade3Script>().speed = 180;
        // Holder and gems share the tag, but only the three Gem children have colliders; under a
        // holder copied to world x p they sit at p, p+1 and p+2.
        var gems = Obstacle("Gems", prefabs, -1, Config.GEM_TAG);
        for (int i = 0; i < 3; i++)
        {
            Make("Gem", gems.transform, i, 0, Config.GEM_TAG).AddComponent<Collider2D>();
        }
        var bomb = Obstacle("Bomb", prefabs, -2, Config.BOMB_TAG);
        // Explosion lies outside the bomb's tree, so a copied Bomb keeps pointing at this inactive
        // original rather than at a copy.
        bomb.AddComponent<Bomb>().explosionPrefab = Make("Explosion", prefabs.transform);
        spawner.listObstaclePrefabs = new[] { Obstacle("Box", prefabs, -2, Config.OBSTACLE_TAG), blade, gems, bomb };
    }

    /// <summary>
    /// Adds the two tween demos: Basics with two cubes, Sequences with a target.
    /// </summary>
    public static void Demo()
    {
        // AddComponent sends Awake at once here, so Awake sees cubeA, cubeB and target unset and
        // they are in place only by the next frame; these roots belong to no builder and are
        // destroyed by the next load.
        var basics = Make("Basics").AddComponent<Basics>();
        basics.cubeA = Make("CubeA", null, -3, 0).transform;
        basics.cubeB = Make("CubeB", null, 3, 0).transform;
        Make("Sequences").AddComponent<Sequences>().target = Make("Target").transform;
    }

    // GM and SoundManager are in both scenes; a second copy removes itself.
    static void Managers()
    {
        Make("GM").AddComponent<GM>();
        var sound = Make("SoundManager").AddComponent<SoundManager>();
        sound.bgSound = sound.gameObject.AddComponent<AudioSource>();
        sound.audio = sound.gameObject.AddComponent<AudioSource>();
        // Every public AudioClip field gets a new clip named after the field, so each printed
        // sound line names the field that was played.
        foreach (var clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            clip.SetValue(sound, new AudioClip { name = clip.Name });
        }
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        // Set after the parent, so x and y are local: a child at 1, 0 under a parent at 3, -2 ends
        // up at 4, -2.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Button MakeButton(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Button>();
    }

    static Text MakeText(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static GameObject Preview(string name, Transform parent)
    {
        var go = Make(name, parent);
        // The Animator goes first because AnimationPreview's Awake looks it up, and outside a
        // scene build Awake runs inside AddComponent.
        go.AddComponent<Animator>();
        go.AddComponent<AnimationPreview>();
        return go;
    }

    // A character prefab: its graphics, with the smoke that shows while it runs.
    static GameObject Character(int index, Transform holder)
    {
        var gfx = Make("Character" + index, holder);
        gfx.AddComponent<Animator>();
        gfx.AddComponent<AnimationEvent>().smoke = Make("Smoke", gfx.transform);
        return gfx;
    }

    static GameObject Item(string name, GameObject holder, string tag = "Untagged")
    {
        var go = Make(name, holder.transform, 0, 0, tag);
        go.AddComponent<BackgroundItem>();
        return go;
    }

    static GameObject Obstacle(string name, GameObject holder, float posY, string tag)
    {
        var go = Make(name, holder.transform, 0, 0, tag);
        go.AddComponent<ObstacleHolder>().posY = posY;
        return go;
    }
}
