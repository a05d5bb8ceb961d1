// What the scene assets would hold: each scene's objects, with the game's components, their public
// fields, the buttons' handlers and the animators' state rules. One plain layout serves every
// level; there is no art, so sprites and sounds are the engine stand-in's blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// Engine.LoadScene runs one of these builders and afterwards sends Awake to the roots'
    /// scripts, so the fields set below are in place by then.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("MainScene", MainScene);
        Engine.RegisterScene("BigLevelScene", BigLevelScene);
        Engine.RegisterScene("LevelScene", LevelScene);
        Engine.RegisterScene("Scene1", Scene1);
        Engine.RegisterScene("DuRankTest", DuRankTest);
    }

    /// <summary>
    /// An object with no parent is a new root; only its x position is set, so the level layout
    /// below spreads objects along one line.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = null, float x = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (tag != null) go.tag = tag;
        go.transform.position = new Vector3(x, 0, 0);
        return go;
    }

    /// <summary>
    /// Makes a new object holding one new component and returns the component, not the object.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    static GameObject Button(string name, GameObject parent, Action onClick)
    {
        var go = Obj(name, parent);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    /// <summary>
    /// Names run from 1, so Row("Level", 10, ...) makes Level1 to Level10, each a root until fill
    /// moves it; the array keeps that order.
    /// </summary>
    static GameObject[] Row(string name, int count, Func<GameObject, GameObject> fill) =>
        Enumerable.Range(1, count).Select(i => fill(Obj(name + i))).ToArray();

    // The camera and the fade that every scene has.
    static RawIamgeControl Common()
    {
        Add<Camera>("Main Camera");
        var fade = Obj("Fade");
        fade.AddComponent<RawImage>().color = Color.black;
        return fade.AddComponent<RawIamgeControl>();
    }

    static void MainScene()
    {
        var fade = Common();
        Add<GameManager>("GameManager");
        Add<DOGlobalAD>("DOGlobalAD");
        Add<StatGame>("StatGame");
        Add<SoundControl>("SoundControl");
        var main = Add<MainScene>("MainScene");
        main.rawIamgeControl = fade;
        // Both audio buttons call one handler, as do both vibration buttons.
        main.audioOpen = Button("AudioOpen", null, main.SetAudioButton);
        main.audioClose = Button("AudioClose", null, main.SetAudioButton);
        main.vibratOpen = Button("VibratOpen", null, main.SetVibratButton);
        main.vibratClose = Button("VibratClose", null, main.SetVibratButton);
        Button("Start", null, main.StartGame);
        Button("Select", null, main.SelectLevel);
    }

    static void BigLevelScene()
    {
        var scene = Add<BigLevelScene>("BigLevelScene");
        scene.rawIamgeControl = Common();
        // Five tiles; BigLevelScene.Start hides any beyond the length of the player's big-level
        // list.
        scene.individuals = Row("BigLevel", 5, tile =>
        {
            var ui = tile.AddComponent<BigLevelUI>();
            var unlock = Add<BigLevelUnlock>("Unlock", tile);
            ui.unlock = unlock.gameObject;
            unlock.textStars = Add<Text>("Stars", ui.unlock);
            unlock.textLevel = Add<Text>("Level", ui.unlock);
            unlock.image = Obj("Image", ui.unlock);
            // Only the unlocked face is clickable, and it calls its own GoLevelScene rather than
            // the scene's.
            ui.unlock.AddComponent<Button>().onClick.AddListener(unlock.GoLevelScene);
            var locked = Add<BigLevelLocked>("Locked", tile);
            ui.locked = locked.gameObject;
            locked.textStars = Add<Text>("Stars", ui.locked);
            locked.textLevel = Add<Text>("Level", ui.locked);
            locked.image = Obj("Image", ui.locked);
            return tile;
        });
    }

    static void LevelScene()
    {
        var scene = Add<LevelScene>("LevelScene");
        scene.rawIamgeControl = Common();
        scene.textStrs = Add<Text>("Stars");
        Button("Back", null, scene.GoHome);
        scene.individuals = Row("Level", 10, tile =>
        {
            var ui = tile.AddComponent<LevelMapUI>();
            var unlock = Add<LevelMapUnlock>("Unlock", tile);
            ui.unlock = unlock.gameObject;
            unlock.textLevel = Add<Text>("Level", ui.unlock);
            // Stars are made as roots, then moved under the unlocked face.
            unlock.stars = Row("Star", 3, star => { star.transform.parent = ui.unlock.transform; return star; });
            unlock.image = Obj("Image", ui.unlock);
            ui.unlock.AddComponent<Button>().onClick.AddListener(unlock.GoLevelScene);
            var locked = Add<LevelMapLocked>("Locked", tile);
            ui.locked = locked.gameObject;
            locked.textLevel = Add<Text>("Level", ui.locked);
            locked.image = Obj("Image", ui.locked);
            return tile;
        });
    }

    static void Scene1()
    {
        // Only this scene holds playable levels; its panels for playing, winning and failing are
        // children of their script objects.
        var game = Add<GameScene>("GameScene");
        game.rawIamgeControl = Common();
        game.tips = Obj("Tips");
        Add<Text>("Text", game.tips);
        game.tollgate = Obj("Tollgate");
        // Fifty levels, GameScene1 to GameScene50, all built alike under Tollgate.
        for (int n = 1; n <= 50; n++) Level(Obj("GameScene" + n, game.tollgate));

        var playing = Add<GameingUI>("GameingUI");
        game.gameingUI = playing.gameObject;
        playing.levelText = Add<Text>("Level", game.gameingUI);
        playing.stars = Row("Star", 3, star => { star.transform.parent = game.gameingUI.transform; return star; });
        playing.hint = Obj("Hint", game.gameingUI);
        playing.tips = Button("Tips", game.gameingUI, game.ShowHint);

        var over = Add<GameOverUI>("GameOver");
        game.gameOver = over.gameObject;
        over.levelText = Add<Text>("Level", game.gameOver);
        over.replay = Button("Replay", game.gameOver, game.OnRetryButton);
        over.main = Button("Main", game.gameOver, game.MainScene);
        over.play = Button("Play", game.gameOver, game.NextLevel);
        over.allStar = Button("AllStar", game.gameOver, over.GetAllStar);
        over.stars = Obj("Stars", game.gameOver);
        // The state name follows starNum: 2 gives "Base Layer.Star2", and while starNum is unset
        // it reads 0, giving "Base Layer.Star0".
        over.stars.AddComponent<Animator>().stateRule = p => "Base Layer.Star" + p("starNum");
        over.stars.AddComponent<GameOverStarAnimi>();
        over.starPars1 = Add<ParticleSystem>("Par1", game.gameOver);
        over.starPars2 = Add<ParticleSystem>("Par2", game.gameOver);
        over.starPars3 = Add<ParticleSystem>("Par3", game.gameOver);
        // Hidden after it is filled, so the engine's wake after loading skips its scripts.
        game.gameOver.SetActive(false);

        var fail = Add<GameFailUI>("GameFail");
        game.gameFailUI = fail.gameObject;
        // This animator has no stateRule, so its state stays null.
        game.gameFailUI.AddComponent<Animator>();
        fail.levelText = Add<Text>("Level", game.gameFailUI);
        Button("Retry", game.gameFailUI, game.OnRetryButton);
        Button("Home", game.gameFailUI, game.MainScene);
        game.gameFailUI.SetActive(false);
    }

    /// <summary>
    /// One level's layout: tagged objects at fixed x positions along one line, with the hero at x 4
    /// under a parent also named Hero.
    /// </summary>
    static void Level(GameObject level)
    {
        var board = Obj("Board", level);
        Obj("Board", board, "Broken", 0.1f).AddComponent<Board>().gameObject.AddComponent<Rigidbody2D>();
        Obj("Ice", board, "Broken", 1.1f).AddComponent<BoardIce>().gameObject.AddComponent<Rigidbody2D>();
        var prop = Obj("prop", level);
        Prop<Bomb>(prop, "Bomb", "Prop", 0);
        Prop<BombBall>(prop, "BombBall", "Prop", 1);
        Prop<Fan>(prop, "Fan", null, 3);
        Obj("Hero", Obj("Hero", level), null, 4).AddComponent<Hero>().gameObject.AddComponent<Rigidbody2D>();
        var finish = Obj("Finish", Obj("Finishs", level), "Finish");
        finish.AddComponent<FinshRole>();
        // A state of 0 gives "Base Layer.People1"; each state value maps to the name one higher.
        finish.AddComponent<Animator>().stateRule = p => "Base Layer.People" + (p("state") + 1);
        Obj("Block", level, "Block");
        var stars = Obj("Stars", level);
        // Each star gets a Collider2D so the host's enter command can pass it as a trigger.
        for (int i = 1; i <= 3; i++) Obj("Star" + i, stars, "Star").AddComponent<Star>().gameObject.AddComponent<Collider2D>();
        var hints = Obj("Hint", level);
        foreach (var name in new[] { "Hint", "Hint1" })
        {
            var hint = Obj(name, hints);
            Add<SpriteRenderer>("Arrow", hint);
            Add<TextMesh>("TextHint", hint);
        }
    }

    // A bomb, bomb ball or fan, with its animation on a child "Bomb".
    static void Prop<T>(GameObject prop, string name, string tag, float x) where T : Component
    {
        var go = Obj(name, prop, tag, x);
        go.AddComponent<T>();
        // Every prop's animator child is named Bomb, the fan's too; isBomb 1 picks Bomb_2 and any
        // other value, unset included, Bomb_1.
        Add<Animator>("Bomb", go).stateRule = p => p("isBomb") == 1 ? "Base Layer.Bomb_2" : "Base Layer.Bomb_1";
    }

    /// <summary>
    /// Has the common camera and fade, but no scene script takes the fade control.
    /// </summary>
    static void DuRankTest()
    {
        Common();
        Add<DuRankTest>("DuRankTest");
        // These two buttons get no listeners here.
        Add<Button>("Report Score Button");
        Add<Button>("Rank Page Button");
    }
}
