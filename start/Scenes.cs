// The three scenes, made in code as a Unity scene would hold them: objects, their scripts and the
// public fields the scripts read. Clips, sprites and icons are plain named placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each name here is the key that Engine.Load and SceneManager.LoadScene look up, so exit
    /// scenes given to Block and the start's default must match exactly.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Scenes/TitleScreen", TitleScreen);
        Engine.AddScene("Scenes/Game", Game);
        Engine.AddScene("Scenes/Ad", Ad);
    }

    /// <summary>
    /// The GameObject constructor adds the object to Engine.objects, so everything made while a
    /// scene builder runs belongs to that scene; positions get z 0.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y);
        return made;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// The size is the box the engine tests for overlap each frame to send OnCollisionStay2D to
    /// both objects' scripts.
    /// </summary>
    static Collider2D Box(GameObject o, float width, float height)
    {
        Collider2D box = o.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static AudioSource Sound(GameObject o, string clip)
    {
        AudioSource source = o.AddComponent<AudioSource>();
        source.clip = Clip(clip);
        return source;
    }

    /// <summary>
    /// The camera, the screen shaker and the music, in every scene.
    /// </summary>
    static GameObject Common()
    {
        GameObject camera = Make("MainCamera", 0, 0, "MainCamera");
        // Overrides Make's z of 0 so the camera stands 10 units in front of the objects at z 0;
        // the MainCamera tag is what Camera.main looks for.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        // Wide enough to show both poles at home.
        camera.AddComponent<ScaleToWidth>().screenWorldWidth = 17.6f;

        // ScreenShake takes the camera's position as its rest place in Start, which runs on the
        // first frame, after the whole scene is built.
        Make("ScreenShaker").AddComponent<ScreenShake>();

        GameObject music = Make("MusicHolder", 0, 0, "GameMusic");
        // Common runs in all three scenes, so every load builds a fresh MusicHolder tagged
        // GameMusic at volume 0.8.
        Sound(music, "music").volume = 0.8f;
        music.AddComponent<DontDestroyMan>();
        return camera;
    }

    /// <summary>
    /// exitScene should be one of the names in Register, the only ones Engine can load.
    /// </summary>
    static BlockTransitionHandler Block(string name, string exitScene)
    {
        GameObject block = Make(name);
        Sound(block, "block landing");
        BlockTransitionHandler handler = block.AddComponent<BlockTransitionHandler>();
        handler.nameOfExitScene = exitScene;
        return handler;
    }

    static void TitleScreen()
    {
        Common();

        GooglePlayButton button = Make("GooglePlayButton", 0, -6).AddComponent<GooglePlayButton>();
        button.successSound = Clip("sign-in success");
        button.failureSound = Clip("sign-in failure");
        button.googleGamesIcon = Make("GoogleGamesIcon", 0, -6);
        button.acheivementsIcon = Make("AchievementsIcon", 0, -6);

        GameObject tapText = Make("TapText", 0, -2);
        tapText.AddComponent<Text>().text = "tap to play";
        tapText.AddComponent<BlinkText>();

        Block("Block", "Scenes/Game");
    }

    static void Game()
    {
        Common();

        // Each pole's 6 by 1 box sits on its own side: centred at x -5.86 the left box spans -8.86
        // to -2.86, so at rest it does not touch the stone's box, which spans -0.3 to 0.3.
        MovePoles leftPole = Pole("LeftPole", true, -5.86f, 0f);
        MovePoles rightPole = Pole("RightPole", false, 5.86f, 4f);

        GameObject wall = Make("Wall", 0, 4, "Stationary");
        // The 0.6 by 2 box centred at (0, 4) spans x -0.3 to 0.3 and y 3 to 5, the height of the
        // right pole.
        Box(wall, 0.6f, 2f);

        GameObject countdown = Make("Countdown");
        countdown.AddComponent<SpriteRenderer>();
        CountdownHandler counter = countdown.AddComponent<CountdownHandler>();
        counter.twoSprite = Art("two");
        counter.oneSprite = Art("one");
        counter.goSprite = Art("go");
        counter.countSound = Clip("count");
        counter.goSound = Clip("go");
        counter.poleOne = leftPole.gameObject;
        counter.poleTwo = rightPole.gameObject;

        // StoneHandler finds the score board by the ScoreBoardTag tag, and ScoreBoard's Start
        // writes the saved score into the Text on this same object, so both must sit here.
        GameObject scoreBoard = Make("ScoreBoard", 0, 12, "ScoreBoardTag");
        scoreBoard.AddComponent<Text>();
        scoreBoard.AddComponent<ScoreBoard>();

        GameObject pauseMenu = Make("PauseMenu");
        PauseScreenHandler pause = Make("PauseHandler").AddComponent<PauseScreenHandler>();
        pause.pauseMenu = pauseMenu;
        pause.pressSound = Clip("press");
        pause.blockTransition = Block("ExitBlock", "Scenes/TitleScreen").gameObject;

        GameObject roundBlock = Make("RoundBlock");
        Sound(roundBlock, "block landing");
        // StoneHandler calls InitiateDeathSequence on this object's RestartSequence when the stone
        // reaches either end state, after freezing both poles.
        RestartSequence restart = roundBlock.AddComponent<RestartSequence>();
        restart.pauseScriptHolder = pause.gameObject;
        restart.winnerIcon = Make("WinnerIcon", -181.7f, 32.6f);
        restart.loserIcon = Make("LoserIcon", 193.6f, 32.6f);
        restart.winSound = Clip("win");

        // StoneHandler's Start moves the stone to the middle state: with five positions, index 5 /
        // 2 = 2, x 0, keeping y and z.
        GameObject stone = Make("Stone", 0, 0, "Stone");
        Box(stone, 0.6f, 1.6f);
        StoneHandler stoneHandler = stone.AddComponent<StoneHandler>();
        stoneHandler.leftPole = leftPole.gameObject;
        stoneHandler.rightPole = rightPole.gameObject;
        stoneHandler.restartSequenceHolder = roundBlock;
    }

    static MovePoles Pole(string name, bool isLeft, float x, float y)
    {
        GameObject pole = Make(name, x, y);
        Sound(pole, "poke");
        Box(pole, 6f, 1f);
        MovePoles mover = pole.AddComponent<MovePoles>();
        mover.trueForLeft_falseForRight = isLeft;
        mover.hitWallSound = Clip("wall hit");
        return mover;
    }

    static void Ad()
    {
        // Common returns the camera, whose ScaleToWidth makes it the holder BlinkAdHandler is
        // given.
        GameObject camera = Common();

        DetectWhoWon winner = Make("WinnerScreen").AddComponent<DetectWhoWon>();
        winner.leftWin = Make("WinnerMarker", -4, 4);
        winner.rightWin = Make("RightSide", 4, 4);

        GameObject blinkAd = Make("BlinkAd", 0, -40);
        BlinkAdHandler noAd = blinkAd.AddComponent<BlinkAdHandler>();
        noAd.skipButton = Make("BlinkSkipButton", -2, -44);
        noAd.findOutButton = Make("FindOutButton", 2, -44);
        noAd.pressSound = Clip("press");
        noAd.scaleToWidthHolder = camera;

        BlockTransitionHandler block = Block("Block", "Scenes/TitleScreen");
        block.blinkAd = blinkAd;

        CreateAd choice = Make("AdChoice").AddComponent<CreateAd>();
        choice.adButton = Make("AdButton", -3, -6);
        choice.spareButton = Make("SkipButton", 3, -6);
        choice.blockTransition = block.gameObject;
        choice.pressSound = Clip("press");
    }
}
