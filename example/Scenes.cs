// The example's five scenes, built in code as the editor would have saved them: every object that
// a script looks up, its fields set by name, and blank named placeholders for art and sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code; the builders run from Engine.Load, which then wakes what
/// they made.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Templates made while the current scene builds; emptied after each build so none carries into
    /// the next scene.
    /// </summary>
    static readonly List<GameObject> templates = new List<GameObject>();

    public static void Register()
    {
        Register("MainMenu", MainMenu);
        Register("PlayMode", PlayMode);
        // LoadingScene holds only a LoadingController, and the two gameplay scenes share one
        // builder that differs only in adding a TimeController.
        Register("LoadingScene", () => Add<LoadingController>(Obj("LoadingController")));
        Register("GamePlay_BallBased", () => GamePlay(false));
        Register("GamePlay_TimeBased", () => GamePlay(true));
    }

    /// <summary>
    /// Templates leave the scene once they are whole.
    /// </summary>
    static void Register(string scene, Action build)
    {
        Engine.Register(scene, () =>
        {
            build();
            // This runs inside Engine.Load before it wakes the new objects, so templates are
            // already out of the object list and their scripts get no Awake, Start or Update until
            // a clone is made. Removal waits until the build ends so that children added later,
            // such as barrels under a stack, leave with their template.
            templates.ForEach(t => Engine.Prefab(t));
            templates.Clear();
        });
    }

    static void MainMenu()
    {
        // The camera's Animator is kept for AutoBallThrow's _Camera_anim field.
        Animator cameraAnimator = MainCamera();
        Add<TheGameController>(Obj("TheGameController"));
        GameObject soundButton = Obj("SoundButton"), musicButton = Obj("MusicButton");
        Add<Image>(soundButton);
        Add<Image>(musicButton);
        Sound(soundButton, musicButton);
        // Field names must match the script's own spelling, Exit_FronPanel included, since Add
        // looks each one up by name.
        Add<MenuController>(Obj("MenuController"), "extraBallText", Add<Text>(Obj("ExtraBallText")),
            "Exit_FronPanel", Obj("Exit_FronPanel", active: false), "Volume", Panel("Volume"),
            "Confirmation", Panel("Confirmation"), "MoreGamePanel", Obj("MoreGamePanel", active: false));
        Add<InterstitialAdForPlay>(Obj("InterstitialAdForPlay"), "adUnitId", "interstitial-for-play");
        GameObject ball = Template("MenuBall"), target = Obj("TargetPoint");
        Add<Rigidbody>(ball);
        // The menu ball's aim point sits at (0, 2, 20).
        target.transform.position = new Vector3(0f, 2f, 20f);
        Add<AutoBallThrow>(Obj("AutoBallThrow"), "SpwanPoint", Obj("SpawnPoint").transform, "PlayerPrefab", ball,
            "TargetPoint", target, "BarrelsPrefab", Template("BarrelSet"), "BarrleTarget", Obj("BarrelTarget"),
            "_Camera_anim", cameraAnimator);
    }

    static void PlayMode()
    {
        MainCamera();
        // This scene has no sound or music buttons, so both fields get null.
        Sound(null, null);
        GameObject ball = Template("Ball", "Player");
        Add<MenuBallController>(ball, "ballAnimationClip", Clip(1f));
        Add<Rigidbody>(ball, "useGravity", false);
        Add<Animator>(ball);
        Add<SphereCollider>(ball);
        Add<SpawnMenuBall>(Obj("SpawnMenuBall"), "Ball", ball, "Hand_Obj", Obj("Hand", active: false), "BackButton", Obj("BackButton"));
        foreach (string name in new[] { "BallBase_PlayMode", "TimeBase_PlayMode", "BallFloor", "BallObstacle" })
        {
            // Four named colliders with no script of their own.
            Add<Collider>(Obj(name));
        }
    }

    /// <summary>
    /// Both gameplay scenes; VariableManager comes first, since the others read its clock and
    /// multiplier from their Start.
    /// </summary>
    static void GamePlay(bool timed)
    {
        // Six left-ball materials named LeftBalls0 to LeftBalls5; objects passed with active false
        // start hidden.
        Add<VariableManager>(Obj("VariableManager"), "ScoreText", Label("ScoreText"), "HighScoreText", Label("HighScoreText"),
            "ScoreMultiplierText", Label("ScoreMultiplierText"), "ExtraBallInBoardText", Label("ExtraBallInBoardText"),
            "FrontPanel", Obj("FrontPanel", active: false), "ScoreMultiplierObject", Obj("ScoreMultiplierObject", active: false),
            "LeftBalls", Shown("LeftBalls"), "NewRecord", Obj("NewRecord", active: false),
            "ExtraBallObject", Obj("ExtraBallObject", active: false),
            "LeftBallMaterial", Enumerable.Range(0, 6).Select(i => Mat("LeftBalls" + i)).ToArray(),
            "ExtraBallParticle", Template("ExtraBallParticle"), "BlastBarrelParticle", Template("BlastBarrelParticle"),
            "BlastObject", Template("BlastObject"), "CylinderParticle", Template("CylinderParticle"),
            "ExtraBallText", Template("ExtraBallText"), "ExtraTimeText", Template("ExtraTimeText"),
            "_5MinusText", Template("_5MinusText"), "TimeUpText", Template("TimeUpText"),
            "Hand_Obj", Obj("Hand", active: false), "FrontPanel3D", Obj("FrontPanel3D", active: false),
            "TransparentPanel3D", Obj("TransparentPanel3D", active: false),
            "PausePanelAnimator", Add<Animator>(Obj("PausePanel")), "PausePanelAnimClip", Clip(1f), "FrontPanelClip", Clip(1.5f),
            "Pause", Mat("Pause"), "Resume", Mat("Resume"), "TimerText", Add<TextMesh>(Obj("TimerText")));
        MainCamera();
        // The Pause board is a child of PauseBoard, and the Rigidbody goes on that parent, reached
        // through transform.parent; the board itself gets the Pause material.
        GameObject pause = Board("Pause", Obj("PauseBoard"));
        Add<Rigidbody>(pause.transform.parent.gameObject);
        pause.GetComponent<Renderer>().sharedMaterial = Mat("Pause");
        foreach (string name in new[] { "Restart", "Back", "Information", "Next", "Previous", "OK" })
        {
            Board(name, null);
        }
        // The Sound and Music boards serve as this scene's sound and music buttons.
        Sound(Board("Sound", null), Board("Music", null));
        Add<InterstitialAdForNextLevel>(Obj("InterstitialAdForNextLevel"), "adUnitId", "interstitial-for-next-level");
        GameObject board = Obj("InstructionBoard");
        Add<Rigidbody>(board);
        // instructions holds Instruction1 to Instruction4 and instructionText holds
        // InstructionText1 to InstructionText4, all inactive.
        Add<GamePlayController>(Obj("GamePlayController"), "GameOverPanel", Obj("GameOverPanel", active: false),
            "UseExtraBallButton", Obj("UseExtraBallButton", active: false), "GOPPanelAnimator", Add<Animator>(Obj("GOPPanel")),
            "TryAgainTextAnimator", Add<Animator>(Obj("TryAgainText")), "UseExtraBallTextAnimator", Add<Animator>(Obj("UseExtraBallText")),
            "BackAnimator", Add<Animator>(Obj("BackButton")), "RefreshBtnAnim", Add<Animator>(Obj("RefreshButton")), "GOPClip", Clip(1f),
            "PauseButton", pause, "Exit_FronPanel", Obj("Exit_FronPanel", active: false), "Confirmation", Panel("Confirmation"),
            "NextLevelFontPanel", Obj("NextLevelFontPanel", active: false), "InstructionPanel", Panel("InstructionPanel"),
            "InstructionBlurPanel", Obj("InstructionBlurPanel", active: false), "InstructionBoard", board,
            "instructions", Enumerable.Range(1, 4).Select(i => Obj("Instruction" + i, active: false)).ToArray(),
            "instructionText", Enumerable.Range(1, 4).Select(i => Obj("InstructionText" + i, active: false)).ToArray());

        // Unlike PlayMode's ball, this template carries BallController and a Renderer.
        GameObject ball = Template("Ball", "Player");
        Add<BallController>(ball, "ballAnimationClip", Clip(1f));
        Add<Rigidbody>(ball, "useGravity", false);
        Add<Renderer>(ball);
        Add<Animator>(ball);
        Add<SphereCollider>(ball);
        // BottleBlast, tagged BlastBarrel, and Bottle1 to Bottle3 sit under the first stack,
        // Bottle4 and Bottle5 under the second; each gets HitController, Rigidbody and Collider.
        GameObject[] stacks = { Template("BarrelStack1"), Template("BarrelStack2") };
        Barrel("BottleBlast", stacks[0]).tag = "BlastBarrel";
        Barrel("Bottle1", stacks[0]);
        Barrel("Bottle2", stacks[0]);
        Barrel("Bottle3", stacks[0]);
        Barrel("Bottle4", stacks[1]);
        Barrel("Bottle5", stacks[1]);

        GameObject regular = Template("TimelyBarrel_Regular"), minus = Template("MinusTimeBarrel"), timeUp = Template("TimeUpBarrel");
        // With no name, Barrel puts its components on the template itself.
        Barrel(null, regular);
        Add<RBController>(regular);
        Barrel(null, minus);
        Add<RandomRotation>(minus);
        Add<MinusTime>(minus);
        Barrel(null, timeUp);
        Add<RandomRotation>(timeUp);
        Add<TimeUp>(timeUp);
        // Shards and its two inactive pieces are children of the glass template, so they leave the
        // scene with it; when Engine.Clone copies the glass, bottleChild is pointed at the copy's
        // own shards.
        GameObject glass = Template("BottleGlass"), shards = Obj("Shards", parent: glass);
        Barrel(null, glass);
        Add<RandomRotation>(glass);
        Add<BottleDestruble>(glass, "bottleChild", new[] { Obj("Shard1", active: false, parent: shards), Obj("Shard2", active: false, parent: shards) });
        Obj("BottleParent", parent: glass);
        GameObject indicator = Template("LevelIndicator");
        Add<Renderer>(indicator);
        // For BarrelSpawnPoint, Range(-1, 3) gives -1, 0 and 1, so three points at x = -2, 0 and
        // 2, each with y 3 and z 30.
        Add<SpawnController>(Obj("SpawnController"), "BallPrefab", ball, "BarrelsPrefab", stacks,
            "BonusBarrelPrefab_TimeBased", new[] { minus, timeUp, glass }, "NormalBarrelPrefab", regular,
            "LevelIndicatorPrefab", indicator, "LevelIndicatorParent", Obj("LevelIndicatorParent"),
            "FinalBallMaterial", Mat("FinalBall"), "NormalBallMaterial", Mat("NormalBall"), "TimeGPBallMaterial", Mat("TimeBall"),
            "BarrelSpawnPoint", Enumerable.Range(-1, 3).Select(i => Obj("BarrelSpawnPoint", position: new Vector3(i * 2f, 3f, 30f))).ToArray(),
            "SmokeEffect", Template("Smoke"), "LevelIndicatorMaterial", new[] { Mat("Level1"), Mat("Level2"), Mat("Level3") });

        // The second argument is the tag: these two are tagged with their own names.
        Add<Collider>(Obj("ScoreFloor", "ScoreFloor"));
        Add<Collider>(Obj("Wall", "Wall"));
        Add<BallCollision>(Obj("BallBack"));
        GameObject ring = Obj("Ring");
        Add<Collider>(ring);
        Add<RingController>(ring);
        // The only difference between the two gameplay scenes.
        if (timed)
        {
            Add<TimeController>(Obj("TimeController"));
        }
    }

    /// <summary>
    /// Sets the active state before parenting; unless given, the tag is Untagged, the parent none
    /// and the position the origin.
    /// </summary>
    static GameObject Obj(string name, string tag = "Untagged", bool active = true, GameObject parent = null, Vector3 position = default)
    {
        GameObject created = new GameObject(name) { tag = tag };
        created.SetActive(active);
        created.transform.SetParent(parent?.transform);
        created.transform.position = position;
        return created;
    }

    /// <summary>
    /// An object that leaves the scene once built, for the scripts to instantiate.
    /// </summary>
    static GameObject Template(string name, string tag = "Untagged")
    {
        // Stays in the scene, and so can take children, until Register's Prefab call removes it.
        GameObject template = Obj(name, tag);
        templates.Add(template);
        return template;
    }

    /// <summary>
    /// Adds the component and sets its fields by name, as the editor's serializer would.
    /// </summary>
    static T Add<T>(GameObject target, params object[] fields) where T : Component, new()
    {
        T component = target.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Names and values alternate, and private fields are found too, which reaches
            // [SerializeField] ones such as adUnitId. An unknown name makes GetField return null
            // and SetValue throw, an odd count runs past the array, and a value of the wrong type
            // makes SetValue throw.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(component, fields[i + 1]);
        }
        return component;
    }

    static Animator MainCamera()
    {
        // Tagged MainCamera so Camera.main can find it; the returned Animator goes to
        // AutoBallThrow in the menu.
        GameObject camera = Obj("Main Camera", "MainCamera");
        Add<Camera>(camera);
        return Add<Animator>(camera);
    }

    /// <summary>
    /// Sixteen sound sources and two music placeholders, with clip placeholders for every list.
    /// </summary>
    static void Sound(GameObject soundButton, GameObject musicButton)
    {
        GameObject sound = Obj("SoundManager");
        // All sources sit on the SoundManager object itself: Music, then Sound0 to Sound15. Each
        // clip list has the given count, so LevelComplete holds LevelComplete0 to LevelComplete2.
        Add<SoundManager>(sound, "BGMusic", Source(sound, "Music"),
            "Sounds", Enumerable.Range(0, 16).Select(i => Source(sound, "Sound" + i)).ToArray(),
            "SoundButton", soundButton, "MusicButton", musicButton,
            "SoundSprites", new[] { new Sprite { name = "SoundOff" }, new Sprite { name = "SoundOn" } },
            "MusicSprites", new[] { new Sprite { name = "MusicOff" }, new Sprite { name = "MusicOn" } },
            "SoundMaterial", new[] { Mat("SoundOff"), Mat("SoundOn") }, "MusicMaterial", new[] { Mat("MusicOff"), Mat("MusicOn") },
            "LevelCompleteClip", Clips("LevelComplete", 3), "GameOverClip", Clips("GameOver", 1),
            "BallThrowClip", Clips("BallThrow", 1), "WoodHitClip", Clips("WoodHit", 1), "CanHitClip", Clips("CanHit", 1),
            "PauseClip", Clips("Pause", 2), "InstantiateBarrelClip", Clips("InstantiateBarrel", 1));
    }

    static AudioSource Source(GameObject target, string clip)
    {
        return Add<AudioSource>(target, "clip", new AudioClip { name = clip });
    }

    static AudioClip[] Clips(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new AudioClip { name = name + i }).ToArray();
    }

    static AnimationClip Clip(float length)
    {
        // Every clip shares one name; only the length differs between them.
        return new AnimationClip { name = "Animation", length = length };
    }

    static Material Mat(string name)
    {
        return new Material { name = name };
    }

    static GameObject Panel(string name)
    {
        // Panels start hidden, each with an Animator.
        GameObject panel = Obj(name, active: false);
        Add<Animator>(panel);
        return panel;
    }

    static GameObject Label(string name)
    {
        GameObject label = Obj(name);
        Add<TextMesh>(label);
        return label;
    }

    static GameObject Shown(string name)
    {
        GameObject shown = Obj(name);
        Add<Renderer>(shown);
        return shown;
    }

    static GameObject Board(string name, GameObject parent)
    {
        // Shown gives the board a Renderer; a null parent leaves it at the scene's root.
        GameObject board = Shown(name);
        board.transform.SetParent(parent?.transform);
        Add<Collider>(board);
        Add<PointBoardController>(board);
        return board;
    }

    /// <summary>
    /// A barrel under the parent, or the parent itself when no name is given.
    /// </summary>
    static GameObject Barrel(string name, GameObject parent)
    {
        GameObject barrel = name == null ? parent : Obj(name, parent: parent);
        Add<HitController>(barrel);
        Add<Rigidbody>(barrel);
        Add<Collider>(barrel);
        return barrel;
    }
}
