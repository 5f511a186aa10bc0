/*
 * Loads the level list and the character list from JSON files in the Data folder next to the
 * program, then gives the Engine one builder method per scene name. Each builder creates its
 * scene's game objects through the small helpers at the end of the class. It then adds the game's
 * scripts to those objects and assigns the objects it just made to the scripts' fields, so each
 * script holds direct references. Screens, pooled templates and alternate lists start inactive,
 * and the rest start active. Register must run before any builder, because the builders read the
 * two static lists it fills; every scene adds the loading canvas, and all but Preloader add the
 * audio manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

// The game's scenes, built in code as Unity loads them from the scene files: each object with its
// tag, components and children, and every inspector field that the scripts read. Art is blank.
public static class Scenes
{
    /// <summary>
    /// Filled once by Register and read by the builders; Preloader passes this same list to
    /// GameManager, so the level buttons and the game share one set of Level objects.
    /// </summary>
    static List<Level> levels;
    /// <summary>
    /// Shared the same way: GameManager, the Shop items and the sprites set in Register all refer
    /// to these Planet objects.
    /// </summary>
    static Planet[] characters;

    public static void Register()
    {
        // Level keeps its data in public fields, which System.Text.Json skips unless IncludeFields
        // is set, so without this every level would come back with default values.
        var json = new JsonSerializerOptions { IncludeFields = true };
        // Resolved from AppContext.BaseDirectory rather than the working directory, so the files
        // are found wherever the program is started from.
        string data = Path.Combine(AppContext.BaseDirectory, "Data");
        levels = JsonSerializer.Deserialize<List<Level>>(File.ReadAllText(Path.Combine(data, "Levels.json")), json);
        characters = JsonSerializer.Deserialize<Planet[]>(File.ReadAllText(Path.Combine(data, "Characters.json")), json);
        foreach (Planet character in characters)
        {
            // The JSON carries no art, so each character gets a blank sprite named after it,
            // replacing whatever the file gave.
            character.Planet_Sprite = Blank(character.Planet_Name);
        }

        // Only records each builder under its scene name; no scene is built here.
        Engine.RegisterScene("Preloader", Preloader);
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("LevelSelection", LevelSelection);
        Engine.RegisterScene("Shop", Shop);
        Engine.RegisterScene("Gameplay", Gameplay);
    }

    static void Preloader()
    {
        Obj("saveData").AddComponent<saveData>();
        Obj("showAds").AddComponent<showAds>();
        // GameManager takes the lists Register read rather than reading a file itself, so Register
        // has to have run first; PreLoader below is given "MainMenu", one of the names registered
        // above.
        GameManager manager = Obj("GameManager").AddComponent<GameManager>();
        manager.Levels = levels;
        manager.characters = characters;
        Obj("dataAnalysis").AddComponent<dataAnalysis>();
        Obj("PreLoader").AddComponent<PreLoader>().mainMenuLevelName = "MainMenu";
        LoadingScreen();
    }

    static void MainMenu()
    {
        UIHandler ui = Obj("UIHandler").AddComponent<UIHandler>();
        ui.startButton = Button("startButton");
        ui.LevelSelectionButton = Button("LevelSelectionButton");
        ui.openShopButton = Button("openShopButton");
        ui.adsButtons = Button("adsButtons");
        ui.musicButtom = Button("musicButtom");
        // The on and off images are children of their button, so each button is built before its
        // images.
        ui.musicOnImage = Image("musicOnImage", ui.musicButtom.gameObject);
        ui.musicOffImage = Image("musicOffImage", ui.musicButtom.gameObject);
        ui.soundButton = Button("soundButton");
        ui.soundOnImage = Image("soundOnImage", ui.soundButton.gameObject);
        ui.soundOffImage = Image("soundOffImage", ui.soundButton.gameObject);
        ui.StartTutorial = Button("StartTutorial");
        // Builds three tutorial pages, each with its own CloseTut button; Next goes only on pages
        // 1 and 2 and Prev only on pages 2 and 3. So Tutorial and CloseTut get three entries while
        // Next and Prev get two, and Next[0] sits on page 1 but Prev[0] on page 2.
        for (int i = 1; i <= 3; i++)
        {
            GameObject page = Screen("Tutorial" + i);
            ui.Tutorial.Add(page);
            if (i < 3) ui.Next.Add(Button("Next", page));
            if (i > 1) ui.Prev.Add(Button("Prev", page));
            ui.CloseTut.Add(Button("CloseTut", page));
        }
        ui.TotalCoinsText = Text("TotalCoinsText");
        ui.highScoreText = Text("highScoreText");
        ui.coinsRewardValueText = Text("coinsRewardValueText");
        UnlockedItScreen(ui);

        LoadVideo video = Obj("LoadVideo").AddComponent<LoadVideo>();
        // The VideoPlayer sits on the LoadVideo object itself, while the image it is shown in is a
        // separate object.
        video.Video = video.gameObject.AddComponent<VideoPlayer>();
        video.image = Obj("VideoImage").AddComponent<RawImage>();
        // The lambda looks up showAds.Instance when the button is clicked, not when the scene is
        // built.
        Button("CrossPromoButton").onClick.AddListener(() => showAds.Instance.CrossPromoNativeAdClicked());
        LoadingScreen();
        Audio();
    }

    static void LevelSelection()
    {
        Selection_UI selection = Obj("Selection_UI").AddComponent<Selection_UI>();
        selection.Levels1 = Obj("Levels1");
        // Only Levels1 starts active, and every level button below goes under Levels1 whatever the
        // number of levels.
        selection.Levels2 = Obj("Levels2", null, false);
        selection.Levels3 = Obj("Levels3", null, false);
        foreach (Level level in levels)
        {
            // The button is named after the level with its spaces removed, so a level named "Level
            // 1" gives "Level1"; selection.buttons keeps the order of the levels list, and each
            // button carries its Level in a Level_Configuration.
            Button button = Button(level.name.Replace(" ", ""), selection.Levels1);
            button.gameObject.AddComponent<Level_Configuration>().level = level;
            selection.buttons.Add(button);
        }
        selection.backbutton = Button("backbutton");
        selection.notFoundPanel = Screen("notFoundPanel");
        selection.closemessage = Button("closemessage", selection.notFoundPanel);
        // Among the scenes built here, only LevelSelection gets an EventSystem.
        Obj("EventSystem").AddComponent<EventSystem>();
        // None of this UIHandler's fields are set.
        Obj("UIHandler").AddComponent<UIHandler>();
        LoadingScreen();
        Audio();
    }

    static void Shop()
    {
        UIHandler ui = Obj("UIHandler").AddComponent<UIHandler>();
        ui.TotalCoinsText = Text("TotalCoinsText");
        ui.shopExitButton = Button("shopExitButton");
        ui.wantToBuyScreen = Screen("wantToBuyScreen");
        ui.wantToBuyText = Text("wantToBuyText", ui.wantToBuyScreen);
        ui.wantToBuyButton = Button("wantToBuyButton", ui.wantToBuyScreen);
        ui.closeWantToBuyButton = Button("closeWantToBuyButton", ui.wantToBuyScreen);
        UnlockedItScreen(ui);
        NoEnoughMoneyScreen(ui);

        //four characters a list
        ListChanger changer = Obj("ListChanger").AddComponent<ListChanger>();
        // (n + 3) / 4 rounds n / 4 up in integer division: 9 characters give 12 / 4 = 3 lists, 8
        // give 11 / 4 = 2, and none give 0. Only the first list starts active.
        changer.lists = new GameObject[(characters.Length + 3) / 4];
        for (int i = 0; i < changer.lists.Length; i++)
        {
            changer.lists[i] = Obj("CharacterList" + (i + 1), null, i == 0);
        }
        for (int i = 0; i < characters.Length; i++)
        {
            // Character i goes into list i / 4, so indexes 0 to 3 land in the first list and 4 to
            // 7 in the second, matching the count computed above.
            ShopManager item = ShopItem(characters[i].Planet_Name, ShopManager.type.character, changer.lists[i / 4]);
            item.characterId = characters[i].Planet_Name;
            // Prices are strings in the character data; int.Parse throws a FormatException if one
            // is not a whole number, and that stops the scene build.
            item.price = int.Parse(characters[i].Planet_Price);
            // item.name is the button object's name, which is the character's name, so a character
            // named X gets a hidden marker child named "XSelected".
            item.selecedImage = Obj(item.name + "Selected", item.gameObject, false);
        }
        Button("ListLeft").onClick.AddListener(changer.left);
        Button("ListRight").onClick.AddListener(changer.right);

        // Shield items sit at the root, not in a character list. The object is renamed to
        // OneShield only after ShopItem has run, so itemName and the child objects keep the "1"
        // name, as in "1Name" and "1BuyText".
        ShopManager oneShield = ShopItem("1", ShopManager.type.shield, null);
        oneShield.name = "OneShield";
        oneShield.count = 1;
        oneShield.price = 40;
        ShopManager fiveShields = ShopItem("5", ShopManager.type.shield, null);
        fiveShields.name = "FiveShields";
        fiveShields.count = 5;
        fiveShields.price = 150;
        // No count or price is set for these two here.
        ShopItem("RemoveAds", ShopManager.type.RemoveAds, null);
        ShopItem("DoubleCoins", ShopManager.type.DoubleCoins, null);
        LoadingScreen();
        Audio();
    }

    /// <summary>
    /// Makes one shop button named itemName, placed under list or at the root when list is null.
    /// Its ShopManager gets a name text and a buy text, child objects named itemName plus "Name"
    /// and "BuyText", and buyOrSelectItem runs on each click.
    /// </summary>
    static ShopManager ShopItem(string itemName, ShopManager.type itemType, GameObject list)
    {
        Button button = Button(itemName, list);
        ShopManager item = button.gameObject.AddComponent<ShopManager>();
        item.itemName = itemName;
        item.itemType = itemType;
        item.itemNameText = Text(itemName + "Name", button.gameObject);
        item.buyButtonTexts = new[] { Text(itemName + "BuyText", button.gameObject) };
        button.onClick.AddListener(item.buyOrSelectItem);
        return item;
    }

    static void Gameplay()
    {
        // moon1 is the one sprite shared by every planet's renderer; both moon sprites also go to
        // the LevelManager.
        Sprite moon1 = Blank("Moon1"), moon2 = Blank("Moon2");
        // The walls stand at x = -20 and x = 20; Wall gives their size.
        GameObject left = Wall("Left", -20f), right = Wall("Right", 20f);

        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0.3742414f, -21.74419f, -10f);
        camera.AddComponent<Camera>();
        //bound below the view: what falls under it is pooled or removed
        GameObject bound = Obj("Colider", camera);
        // Set after parenting and relative to the camera: (0.374, -21.744, -10) plus (0, -25, 10)
        // gives (0.374, -46.744, 0), so the +10 in z cancels the camera's -10 and the bound sits
        // at z 0 with the other objects.
        bound.transform.position = camera.transform.position + new Vector3(0f, -25f, 10f);

        // The ball object is made now but set up near the end, because Capture, the wave, the
        // enemies and LevelManager need its reference first.
        GameObject ball = Obj("Ball");
        camera.AddComponent<Capture>().ball = ball;
        // Trail and wave start inactive; Ball and LevelManager receive them by reference.
        GameObject trail = Obj("Trail", null, false);
        trail.AddComponent<ParticleSystem>();
        GameObject wave = Obj("Wave", null, false);
        wave.tag = "wave";
        wave.AddComponent<SpriteRenderer>().sprite = Blank("Wave");
        // The wave's trigger box is 20 units wide and 3 tall.
        BoxCollider2D waveArea = wave.AddComponent<BoxCollider2D>();
        waveArea.size = new Vector2(20f, 3f);
        waveArea.isTrigger = true;
        wave.AddComponent<Wave>().ball = ball;

        LevelManager manager = Obj("LevelManager").AddComponent<LevelManager>();
        manager.ball = ball;
        manager.Left = left;
        manager.Right = right;
        manager.Camera = camera;
        manager.Trail = trail;
        manager.spr = Blank("Finish");
        manager.Moon1 = moon1;
        manager.Moon2 = moon2;
        // Local builder for a planet: tag Finish, scale 4, the shared moon1 sprite, a circle
        // collider, and an Obstacle wired to the bound and the walls, with four enemies as
        // children. It captures left, right, ball, bound and moon1, all of which are assigned
        // above before its first call for STarget.
        GameObject Planet(string name, bool active)
        {
            GameObject planet = Obj(name, null, active);
            planet.tag = "Finish";
            planet.transform.localScale = new Vector3(4f, 4f, 1f);
            planet.AddComponent<SpriteRenderer>().sprite = moon1;
            planet.AddComponent<CircleCollider2D>();
            Obstacle obstacle = planet.AddComponent<Obstacle>();
            obstacle.Colider = bound;
            obstacle.Left = left;
            obstacle.Right = right;
            for (int i = 0; i < 4; i++)
            {
                RotateObstacle enemy = Enemy("Enemy" + i, planet, 0.6f);
                enemy.Parent = planet;
                enemy.Radius = 3.5f;
                // For i = 0 to 3 the children start at angles 30, 60, 90 and 120, all on radius
                // 3.5 at scale 0.6.
                enemy._angle = 30f * (i + 1);
            }
            return planet;
        }
        // Local builder for an enemy tagged Target, with a collider, a Rigidbody2D and a
        // RotateObstacle that holds the walls and the ball; a null parent leaves it at the root,
        // as for the template below.
        RotateObstacle Enemy(string name, GameObject parent, float scale)
        {
            GameObject enemy = Obj(name, parent);
            enemy.tag = "Target";
            enemy.transform.localScale = new Vector3(scale, scale, 1f);
            enemy.AddComponent<SpriteRenderer>().sprite = Blank("Enemy");
            enemy.AddComponent<CircleCollider2D>();
            enemy.AddComponent<Rigidbody2D>();
            RotateObstacle rotate = enemy.AddComponent<RotateObstacle>();
            rotate.Left = left;
            rotate.Right = right;
            rotate.ball = ball;
            return rotate;
        }
        // Coins and gas cans share this shape: a trigger circle at scale 1.5, a blank sprite named
        // after the object, and a Coin_Script that gets the bound.
        GameObject Collectable(string name, string tag, Vector3 position, bool active)
        {
            GameObject item = Obj(name, null, active);
            item.tag = tag;
            item.transform.position = position;
            item.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            item.AddComponent<SpriteRenderer>().sprite = Blank(name);
            item.AddComponent<CircleCollider2D>().isTrigger = true;
            item.AddComponent<Coin_Script>().Colider = bound;
            return item;
        }
        // STarget and obst1 start active and obst2 inactive; all three are built the same way.
        manager.STarget = Planet("STarget", true);
        manager.obst1 = Planet("obst1", true);
        manager.obst2 = Planet("obst2", false);
        manager.Collectable = Collectable("Coin", "coin", new Vector3(-3.8f, 5f, 0f), true);
        manager.GasCan = Collectable("GasCan", "can", Vector3.zero, false);
        // Enemy builds the template active; it is then given Enemy_Type 1 and switched off. The
        // planets' enemies stay active and keep whatever type RotateObstacle starts with.
        manager.enemies = Enemy("Enemy", null, 1f).gameObject;
        manager.enemies.GetComponent<RotateObstacle>().Enemy_Type = 1;
        manager.enemies.SetActive(false);
        manager.Endline = Obj("Endline", null, false);
        manager.sky1 = Obj("sky1");
        manager.sky2 = Obj("sky2");
        // sky2 starts 58 units up, while sky1 keeps the position it was created with.
        manager.sky2.transform.position = new Vector3(0f, 58f, 1f);
        manager.Sky = Obj("Sky");
        manager.bp = Obj("bp", null, false);
        manager.mp = Obj("mp", null, false);
        manager.part = Obj("part", null, false);
        manager.Moon_Particle = Obj("Moon_Particle", null, false);
        manager.Ball_Particle = Obj("Ball_Particle", null, false);

        // Set up last, once STarget, the trail, the wave and the manager's bp and part objects
        // exist for its fields.
        ball.tag = "Player";
        ball.transform.position = new Vector3(0.2f, -8.1f, 0f);
        // A hidden Shield child of the ball, kept in no field here.
        Obj("Shield", ball, false);
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<CircleCollider2D>();
        ball.AddComponent<Rigidbody2D>();
        Ball player = ball.AddComponent<Ball>();
        player.Target = manager.STarget;
        player.Trail = trail;
        player.Wave = wave;
        player.bp = manager.bp;
        player.part = manager.part;

        UIHandler ui = Obj("UIHandler").AddComponent<UIHandler>();
        ui.scoreText = Text("scoreText");
        ui.CurrentCoinsText = Text("CurrentCoinsText");
        ui.PauseButton = Button("PauseButton");
        ui.shieldButton = Button("shieldButton");
        // Sprites for the UI to switch between, not objects in the scene.
        ui.OrangeButton = Blank("OrangeButton");
        ui.BlueButton = Blank("BlueButton");
        ui.coinsIcon = Blank("coinsIcon");
        ui.doubleCoinsIcon = Blank("doubleCoinsIcon");

        // Each popup below starts inactive and holds its own buttons and texts as children.
        ui.pauseScreen = Screen("pauseScreen");
        ui.ResumeButton = Button("ResumeButton", ui.pauseScreen);
        ui.TiltOption = Button("TiltOption", ui.pauseScreen);
        ui.TouchOption = Button("TouchOption", ui.pauseScreen);
        ui.noEnoughShieldsScreen = Screen("noEnoughShieldsScreen");
        ui.noEnoughShieldsText = Text("noEnoughShieldsText", ui.noEnoughShieldsScreen);
        ui.buyShieldButton = Button("buyShieldButton", ui.noEnoughShieldsScreen);
        ui.closeNoShieldsScreen = Button("closeNoShieldsScreen", ui.noEnoughShieldsScreen);
        ui.ReviveScreen = Screen("ReviveScreen");
        ui.confirmReviveButton = Button("confirmReviveButton", ui.ReviveScreen);
        ui.cancelReviveButton = Button("cancelReviveButton", ui.ReviveScreen);
        ui.coinsReviveScreen = Screen("coinsReviveScreen");
        ui.coinsReviveText = Text("coinsReviveText", ui.coinsReviveScreen);
        ui.confirmCoinsReviveButton = Button("confirmCoinsReviveButton", ui.coinsReviveScreen);
        ui.cancelCoinsReviveButton = Button("cancelCoinsReviveButton", ui.coinsReviveScreen);
        ui.videoOfferScreen = Screen("videoOfferScreen");
        ui.videoOfferImage = Image("videoOfferImage", ui.videoOfferScreen);
        ui.videoOfferText = Text("videoOfferText", ui.videoOfferScreen);
        ui.videoOfferConfirmButton = Button("videoOfferConfirmButton", ui.videoOfferScreen);
        ui.videoOfferCancelButton = Button("videoOfferCancelButton", ui.videoOfferScreen);
        ui.endScreen = Screen("endScreen");
        ui.gameOverText = Text("gameOverText", ui.endScreen);
        ui.EndScreenCoinsText = Text("EndScreenCoinsText", ui.endScreen);
        ui.NextLevel = Button("NextLevel", ui.endScreen);
        // In both arrays, index 0 is the pause screen's button and index 1 the end screen's.
        ui.restartButtons = new[] { Button("PauseRestartButton", ui.pauseScreen), Button("RestartButton", ui.endScreen) };
        ui.mainMenuButtons = new[] { Button("PauseMainMenuButton", ui.pauseScreen), Button("MainMenuButton", ui.endScreen) };
        NoEnoughMoneyScreen(ui);
        LoadingScreen();
        Audio();
    }

    /// <summary>
    /// A wall is 2 units wide and 100000 tall, centred on y 0, so it covers y from -50000 to 50000
    /// at its x.
    /// </summary>
    static GameObject Wall(string name, float x)
    {
        GameObject wall = Obj(name);
        wall.tag = "Edge";
        wall.transform.position = new Vector3(x, 0f, 0f);
        wall.AddComponent<BoxCollider2D>().size = new Vector2(2f, 100000f);
        return wall;
    }

    /// <summary>
    /// Shared by MainMenu and Shop.
    /// </summary>
    static void UnlockedItScreen(UIHandler ui)
    {
        ui.unlockedItScreen = Screen("unlockedItScreen");
        ui.unlockedItText = Text("unlockedItText", ui.unlockedItScreen);
        ui.unlockedItCloseButton = Button("unlockedItCloseButton", ui.unlockedItScreen);
    }

    /// <summary>
    /// Shared by Shop and Gameplay.
    /// </summary>
    static void NoEnoughMoneyScreen(UIHandler ui)
    {
        ui.noEnoughMoneyScreen = Screen("noEnoughMoneyScreen");
        ui.closeNoEnoughCoinsButton = Button("closeNoEnoughCoinsButton", ui.noEnoughMoneyScreen);
    }

    //the canvas whose first child is the loading screen, with its four photos
    static void LoadingScreen()
    {
        // Each scene gets its own Canvas and LevelSelector; the loading screen and its four photos
        // start hidden.
        GameObject canvas = Obj("Canvas");
        GameObject loading = Obj("LoadingScreen", canvas, false);
        LevelSelector selector = Obj("LevelSelector").AddComponent<LevelSelector>();
        // These LevelSelector fields are not public, so they are set through SetSerialized.
        SetSerialized(selector, "Canvas", canvas);
        SetSerialized(selector, "loadingPhotoOne", Obj("loadingPhotoOne", loading, false));
        SetSerialized(selector, "loadingPhotoTwo", Obj("loadingPhotoTwo", loading, false));
        SetSerialized(selector, "loadingPhotoThree", Obj("loadingPhotoThree", loading, false));
        SetSerialized(selector, "loadingPhotoFour", Obj("loadingPhotoFour", loading, false));
    }

    static void Audio()
    {
        // Four AudioSources, one per sound, each on its own child of the audioManager object.
        audioManager audio = Obj("audioManager").AddComponent<audioManager>();
        audio.backGroundMusicAudio = Obj("backGroundMusic", audio.gameObject).AddComponent<AudioSource>();
        audio.coinSoundAudio = Obj("coinSound", audio.gameObject).AddComponent<AudioSource>();
        audio.jumpSoundAudio = Obj("jumpSound", audio.gameObject).AddComponent<AudioSource>();
        audio.buttonSoundAudio = Obj("buttonSound", audio.gameObject).AddComponent<AudioSource>();
    }

    static void SetSerialized(object target, string field, object value)
    {
        // Looks only for non-public instance fields, so a misspelt field, a public one or one
        // private to a base class gives null here, and SetValue then throws a
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// A sprite carrying only its name.
    /// </summary>
    static Sprite Blank(string name) => new Sprite { name = name };

    /// <summary>
    /// Every object in these scenes comes from here. It is parented first when a parent is given
    /// and then switched on or off, so passing false leaves it inactive from the start.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        if (parent != null) obj.transform.parent = parent.transform;
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// Popups are root objects that start inactive.
    /// </summary>
    static GameObject Screen(string name) => Obj(name, null, false);

    static Text Text(string name, GameObject parent = null)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    static Image Image(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Image>();
    }

    /// <summary>
    /// The Image is added before the Button, giving the button a graphic on the same object.
    /// </summary>
    static Button Button(string name, GameObject parent = null)
    {
        GameObject obj = Obj(name, parent);
        obj.AddComponent<Image>();
        return obj.AddComponent<Button>();
    }
}
