/*
 * Builds the play scenes from a level number. BuildLevel first makes the effect prefabs and a
 * dwarf prefab, then the GameManager, HUD, score screen, player, camera, enemies, traps, exits and
 * music, plus tutorial hints for level 0 only. Most counts come from smallPerSide, which is level
 * + 1 dwarves on each of four sides: the GameManager's targets, the player's growth steps and the
 * dwarf layout. The s_ effect fields are shared state that BuildLevel sets before any Dwarf call
 * and that Dwarf copies into each dwarf.
 */
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Game
{
    /// <summary>
    /// These are null until BuildLevel's first lines run, and every call to BuildLevel replaces
    /// them with new prefabs.
    /// </summary>
    private static GameObject s_deathEffect;
    private static GameObject s_deathHat;
    private static GameObject s_slowEffect;
    private static GameObject s_stunnedEffect;

    /// <summary>
    /// Following effects get Follow and the others get Destroyer, never both. The built object is
    /// handed to Engine.Prefab, and that call's result is returned.
    /// </summary>
    private static GameObject Effect(string name, bool follows = false)
    {
        GameObject effect = Make(name);
        Add<SpriteRenderer>(effect);
        if (follows)
        {
            Add<Follow>(effect);
        }
        else
        {
            Add<Destroyer>(effect);
        }
        return Engine.Prefab(effect);
    }

    private static void Outline(GameObject sprite)
    {
        Add<SpriteRenderer>(sprite).material.SetFloat("_Thickness", 1.0f);
    }

    private static GameObject Dwarf(string name, Transform parent, float x, float y, SizeCategory size)
    {
        GameObject dwarf = Make(name, parent, x, y, "Untagged", 10);
        Add<Rigidbody2D>(dwarf);
        Add<SizeCategoryComponent>(dwarf).currentSizeCategory = size;
        EnemyController enemy = Add<EnemyController>(dwarf);
        // Small dwarves give a 2 second time bonus and move at 2; every other size gives 4 seconds
        // and moves at 1.5. Only non-small dwarves get EnemyAI.
        enemy.timeBonus = size == SizeCategory.Small ? 2.0f : 4.0f;
        enemy.deathParticleEffect = s_deathEffect;
        enemy.deathHat = s_deathHat;
        Add<AIPath>(dwarf).maxSpeed = size == SizeCategory.Small ? 2.0f : 1.5f;
        Add<AIDestinationSetter>(dwarf);
        Add<SetAIDestination>(dwarf);
        DetectPlayer detectPlayer = Add<DetectPlayer>(dwarf);
        detectPlayer.radius = 3.0f;
        // Bit 9 is set (value 512), so the mask selects layer 9, which is the player's layer in
        // BuildLevel; dwarves and their colliders use layer 10.
        detectPlayer.playerLayer = 1 << 9;
        if (size != SizeCategory.Small)
        {
            Add<EnemyAI>(dwarf);
        }
        // The Enemy-tagged Body trigger is separate from the untagged Feet trigger. Feet carries
        // DwarfEscape, GetSlowed with slow factor 0.5, and GetStunned with stun time 2.
        Add<BoxCollider2D>(Make("Body", dwarf.transform, 0.0f, 0.0f, "Enemy", 10)).isTrigger = true;
        GameObject feet = Make("Feet", dwarf.transform, 0.0f, 0.0f, "Untagged", 10);
        Add<CircleCollider2D>(feet).isTrigger = true;
        Add<DwarfEscape>(feet);
        GetSlowed getSlowed = Add<GetSlowed>(feet);
        getSlowed.slowFactor = 0.5f;
        getSlowed.slowEffect = s_slowEffect;
        GetStunned getStunned = Add<GetStunned>(feet);
        getStunned.stunTime = 2.0f;
        getStunned.stunnedEffect = s_stunnedEffect;
        GameObject sprite = Make("Sprite", dwarf.transform);
        Add<Animator>(sprite);
        Outline(sprite);
        DwarfAnimation dwarfAnimation = Add<DwarfAnimation>(sprite);
        dwarfAnimation.angryMark = Make("AngryMark", sprite.transform);
        Add<SpriteRenderer>(dwarfAnimation.angryMark);
        return dwarf;
    }

    /// <summary>
    /// The trebuchet sits at (7, 4) relative to parent. m_loot and m_lootCount receive the dwarf
    /// prefab and 3 from BuildLevel.
    /// </summary>
    private static void Trebuchet(Transform parent, GameObject loot, int lootCount)
    {
        GameObject trebuchet = Make("Trebuchet", parent, 7.0f, 4.0f, "Untagged", 10);
        Add<SizeCategoryComponent>(trebuchet).currentSizeCategory = SizeCategory.Medium;
        TrebuchetController trebuchetController = Add<TrebuchetController>(trebuchet);
        trebuchetController.timeBonus = 4.0f;
        trebuchetController.m_loot = loot;
        trebuchetController.m_lootCount = lootCount;
        trebuchetController.m_shotRange = 6.0f;
        trebuchetController.trebuchetDeathEffect = Effect("TrebuchetDeathEffect");
        trebuchetController.trebuchetBreakSound = Silence("TrebuchetBreak", 1.0f);
        // The boulder is built at the root, not under the trebuchet, and is only handed to
        // Engine.Prefab as m_boulderPrefab. Its child KittyCollider is tagged Boulder and has a
        // radius of 0.4.
        GameObject boulder = Make("Boulder", null, 0.0f, 0.0f, "Untagged", 10);
        Add<Rigidbody2D>(boulder).drag = 1.0f;
        Add<BoulderController>(boulder);
        Add<Destroyer>(boulder);
        CircleCollider2D kittyCollider = Add<CircleCollider2D>(Make("KittyCollider", boulder.transform, 0.0f, 0.0f, "Boulder", 10));
        kittyCollider.isTrigger = true;
        kittyCollider.radius = 0.4f;
        trebuchetController.m_boulderPrefab = Engine.Prefab(boulder);
        BoxCollider2D trebuchetBody = Add<BoxCollider2D>(Make("Body", trebuchet.transform, 0.0f, 0.0f, "Enemy", 10));
        trebuchetBody.isTrigger = true;
        trebuchetBody.size = new Vector2(2.0f, 2.0f);
        GameObject arm = Make("Arm", trebuchet.transform);
        // With the stub Animator, turning the Fire bool from false to true sends Shoot to this arm
        // object, which carries TrebuchetShoot.
        Add<Animator>(arm).AddEvent("Fire", "Shoot");
        Outline(arm);
        Add<TrebuchetShoot>(arm);
    }

    /// <summary>
    /// A square trigger with the given side length; it has no parent, so x and y are world
    /// coordinates.
    /// </summary>
    private static GameObject Trigger(string name, float x, float y, float size, string tag = "Untagged")
    {
        GameObject trigger = Make(name, null, x, y, tag);
        BoxCollider2D box = Add<BoxCollider2D>(trigger);
        box.isTrigger = true;
        box.size = new Vector2(size, size);
        return trigger;
    }

    private static void BuildLevel(int level, bool keyboard)
    {
        // Level 0 is the tutorial: one small dwarf, no big dwarf and no trebuchet.
        bool tutorial = level == 0;
        int smallPerSide = level + 1;
        int lootCount = 3;
        s_deathEffect = Effect("DeathEffect");
        s_deathHat = Effect("DeathHat");
        s_slowEffect = Effect("SlowEffect", true);
        s_stunnedEffect = Effect("StunnedEffect");
        // Built after the four effects because Dwarf reads them. This prefab is reused as
        // trebuchet loot and as the spawner's dwarf, and sits at (10, -8), where the spawn zone
        // also goes.
        GameObject dwarfPrefab = Engine.Prefab(Dwarf("Dwarf", null, 10.0f, -8.0f, SizeCategory.Small));

        GameManager gameManager = Add<GameManager>(Make("GameManager"));
        gameManager.timeRemaining = 60.0f;
        gameManager.m_smallDwarfCount = tutorial ? 1 : 4 * smallPerSide;
        gameManager.m_bigDwarfCount = tutorial ? 0 : 1;
        gameManager.m_trebuchetCount = tutorial ? 0 : 1;
        // For level 3, smallPerSide 4 gives 16 small dwarves and a perfect count of 16 + 2 + 3 =
        // 21. Integer division then sets bronze 5, silver 10 and gold 63 / 4 = 15. The tutorial's
        // fixed 10 gives 2, 5 and 7.
        gameManager.m_perfectDwarfCount = tutorial ? 10 : 4 * smallPerSide + 2 + lootCount;
        gameManager.m_bronzeDwarfCount = gameManager.m_perfectDwarfCount / 4;
        gameManager.m_silverDwarfCount = gameManager.m_perfectDwarfCount / 2;
        gameManager.m_goldDwarfCount = gameManager.m_perfectDwarfCount * 3 / 4;
        gameManager.dwarfRemainingArrowPrefab = Effect("DwarfRemainingArrow", true);

        GameObject hud = Make("HUD");
        GameObject dwarfScore = Make("DwarfScore");
        Add<Text>(dwarfScore);
        Add<DwarfScoreController>(dwarfScore);
        Add<DwarfScoreSpawner>(hud).m_dwarfScorePrefab = Engine.Prefab(dwarfScore);
        // The time display goes at (400, 560), taken from the 800 by 600 screen constants, local
        // to the HUD.
        Label("Timer", Make("TimeDisplay", hud.transform, Camera.ScreenWidth / 2, Camera.ScreenHeight - 40.0f).transform);
        Label("DwarfCount", hud.transform);
        Label("BigDwarfCount", hud.transform);
        Label("TrebuchetCount", hud.transform);
        Label("StartTimer", Make("StartTimeField", hud.transform).transform);
        Pause pause = Add<Pause>(hud);
        Button("PauseGame", hud.transform, pause.PauseGame);
        pause.pause = Make("PausePanel", hud.transform);
        Button("ResumeGame", pause.pause.transform, pause.ResumeGame);
        Button("RestartGame", pause.pause.transform, pause.RestartGame);
        Button("Quit", pause.pause.transform, pause.Quit);

        GameObject scoreDisplay = Make("ScoreDisplay", null, 0.0f, 0.0f, "ScoreDisplay");
        SwitchNewGame switcher = Add<SwitchNewGame>(scoreDisplay);
        Add<Image>(Make("BronzeDwarf", scoreDisplay.transform));
        Add<Image>(Make("SilverDwarf", scoreDisplay.transform));
        Add<Image>(Make("GoldDwarf", scoreDisplay.transform));
        Label("CompletionText", scoreDisplay.transform, "Level complete!");
        // FailureText, PerfectText and FailureRetry start hidden, while CompletionText and Retry
        // start shown.
        Label("FailureText", scoreDisplay.transform, "Sorry, try again").gameObject.SetActive(false);
        Label("PerfectText", scoreDisplay.transform, "Congrats, you ate perfectly!").gameObject.SetActive(false);
        Button("Retry", scoreDisplay.transform, pause.RestartGame);
        Button("FailureRetry", scoreDisplay.transform, pause.RestartGame).gameObject.SetActive(false);
        // Indexed by level, so each level's NextLevel goes to the next one: level 0 leads to
        // GoToLevel1, level 5 to GoToLevel6 and level 6 to the menu.
        UnityAction[] nextLevels = { switcher.GoToLevel1, switcher.GoToLevel2, switcher.GoToLevel3, switcher.GoToLevel4, switcher.GoToLevel5, switcher.GoToLevel6, switcher.GoToMenuScene };
        Button("NextLevel", scoreDisplay.transform, nextLevels[level]);
        Label("DwarvesEatenDisplay", scoreDisplay.transform);
        Label("DwarvesEscapedDisplay", scoreDisplay.transform);

        GameObject player = Make("Player", null, 0.0f, 0.0f, "Player", 9);
        Rigidbody2D body = Add<Rigidbody2D>(player);
        // Keyboard control gets drag 1 and tap-and-hold gets drag 5.
        body.drag = keyboard ? 1.0f : 5.0f;
        body.constraints = RigidbodyConstraints2D.FreezeRotation;
        Add<SizeCategoryComponent>(player);
        PlayerSizeController sizeController = Add<PlayerSizeController>(player);
        // Growth thresholds are 2 dwarves per side, and 4 per side plus 2. Level 1 gives 4 and 10;
        // the tutorial gives 2 and 6.
        sizeController.m_numDwarvesForMediumSize = 2 * smallPerSide;
        sizeController.m_numDwarvesForLargeSize = 4 * smallPerSide + 2;
        sizeController.catHurtFullClip = Silence("CatHurt", 10.0f);
        sizeController.catHurtSounds = new List<AudioClip>();
        sizeController.sizeChangeSound = Silence("SizeChange", 1.0f);
        sizeController.enemyEatSound = Silence("EnemyEat", 0.5f);
        Add<AudioClipper>(player);
        Add<ParticleSystemHandler>(player);
        if (keyboard)
        {
            Add<PlayerController>(player);
        }
        else
        {
            Add<PlayerControllerTapAndHold>(player);
        }
        Make("SizeGrowthEffect", player.transform).SetActive(false);
        GameObject catCollider = Make("Collider", player.transform, 0.0f, 0.0f, "Untagged", 9);
        Add<CircleCollider2D>(catCollider).isTrigger = true;
        Add<PlayerCollisionController>(catCollider);
        GameObject catSprite = Make("Sprite", player.transform);
        Animator catAnimator = Add<Animator>(catSprite);
        Add<SpriteRenderer>(catSprite);
        Add<KittyAnimation>(catSprite);
        Add<Sprite_Animate>(catSprite).animator = catAnimator;
        Add<SpriteRenderer>(Make("StunnedFace", player.transform));
        Add<SpriteRenderer>(Make("IdleEatFace", player.transform));
        Add<SpriteRenderer>(Make("WalkEatFace", player.transform));

        GameObject mainCamera = Make("Main Camera", null, 0.0f, 0.0f, "MainCamera");
        // The camera moves to z -10, behind the z = 0 plane where Make puts everything. The stub
        // camera's ScreenToWorldPoint adds the screen z to this, so a screen z of 10 lands on that
        // plane.
        mainCamera.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
        Add<Camera>(mainCamera);
        Add<CameraController>(mainCamera).m_target = player;
        Add<CameraShake>(mainCamera);
        Add<AudioSource>(Add<AudioManager>(Make("AudioManager")).gameObject);
        Add<ScanGraph>(Add<AstarPath>(Make("AStar")).gameObject);

        Transform enemies = Make("Enemies").transform;
        Transform smallDwarves = Make("SmallDwarves", enemies).transform;
        string[] sides = { "DwarvesWest", "DwarvesEast", "DwarvesNorth", "DwarvesSouth" };
        Vector2[] places = { new Vector2(-6.0f, 0.0f), new Vector2(6.0f, 0.0f), new Vector2(0.0f, 5.0f), new Vector2(0.0f, -5.0f) };
        for (int side = 0; side < 4; side++)
        {
            Transform holder = Make(sides[side], smallDwarves).transform;
            // The tutorial places a single dwarf, on the north side only; other levels place
            // smallPerSide dwarves on each side.
            for (int i = 0; i < (tutorial ? (side == 2 ? 1 : 0) : smallPerSide); i++)
            {
                // Dwarves sit 2 apart along their side. West and east start points have a nonzero
                // x, so offsets run along y; north and south offsets run along x. Level 2 puts
                // west dwarves at (-6, 0), (-6, 2), (-6, 4) and north ones at (0, 5), (2, 5), (4,
                // 5).
                Vector2 place = places[side] + (places[side].x == 0.0f ? new Vector2(2.0f * i, 0.0f) : new Vector2(0.0f, 2.0f * i));
                Dwarf("Dwarf", holder, place.x, place.y, SizeCategory.Small);
            }
        }
        if (!tutorial)
        {
            // The single big dwarf is medium size at (6, -5). It and the trebuchet exist only
            // outside the tutorial.
            Dwarf("BigDwarf", Make("BigDwarves", enemies).transform, 6.0f, -5.0f, SizeCategory.Medium);
            Trebuchet(Make("Trebuchets", enemies).transform, dwarfPrefab, lootCount);
        }

        // Four 2 by 2 escape points sit at x = ±14 and y = ±10.
        Trigger("EscapePoint", -14.0f, 0.0f, 2.0f, "EscapePoint");
        Trigger("EscapePoint", 14.0f, 0.0f, 2.0f, "EscapePoint");
        Trigger("EscapePoint", 0.0f, 10.0f, 2.0f, "EscapePoint");
        Trigger("EscapePoint", 0.0f, -10.0f, 2.0f, "EscapePoint");
        Trigger("SlowTrap", -3.0f, -3.0f, 2.0f, "SlowTrap");
        Trigger("StunTrap", -3.0f, 3.0f, 2.0f, "StunTrap");
        Add<LevelComplete>(Trigger("LevelExit", -10.0f, -8.0f, 2.0f));
        OutroInstancer outroInstancer = Add<OutroInstancer>(Make("OutroInstancer"));
        // transitionFrom is a newly built menu music object. transitionTo is a 2 second clip with
        // times 0 to 1, and its AudioBridge points at an 8 second level clip with times 0 to 4
        // that carries DoNotDestroy.
        outroInstancer.transitionFrom = Engine.Prefab(MenuMusic());
        outroInstancer.transitionTo = Engine.Prefab(Music("MusicBridge", 2.0f, 0.0f, 1.0f));
        AudioBridge bridge = Add<AudioBridge>(outroInstancer.transitionTo);
        bridge.bridgeTo = Engine.Prefab(Add<DoNotDestroy>(Music("LevelMusic", 8.0f, 0.0f, 4.0f)).gameObject);
        if (tutorial)
        {
            Transform hints = Make("Hints").transform;
            Label("MoveText", hints, "Touch and hold to move", "moveText");
            Label("EatText", hints, "Eat the dwarf", "eatText");
            Label("GrowText", hints, "Eat dwarves to grow", "growText");
            ControlSplashTimer splashTimer = Add<ControlSplashTimer>(Make("ControlSplashTimer"));
            // The splash timer holds the EventSystem object carrying MoveEatGrow and has a 2
            // second delay.
            splashTimer.eventSystem = Add<MoveEatGrow>(Make("EventSystem")).gameObject;
            splashTimer.delay = 2.0f;
        }
        DwarfSpawnController spawner = Add<DwarfSpawnController>(Make("DwarfSpawner"));
        spawner.m_dwarf = dwarfPrefab;
        // Levels 0 and 1, and so the working scene too, get no spawn zones; levels 2 to 6 get one
        // at (10, -8).
        spawner.m_spawnZones = level <= 1 ? new GameObject[0] : new[] { Make("SpawnZone", null, 10.0f, -8.0f) };
    }

    /// <summary>
    /// Each music object is tagged Music and gets a silent clip of clipSeconds; startTime and
    /// endTime go to its AudioPlayer unchanged.
    /// </summary>
    private static GameObject Music(string name, float clipSeconds, float startTime, float endTime)
    {
        GameObject music = Make(name, null, 0.0f, 0.0f, "Music");
        Add<AudioSource>(music);
        Add<AudioClipper>(music);
        AudioPlayer player = Add<AudioPlayer>(music);
        player.m_clip = Silence(name, clipSeconds);
        player.startTime = startTime;
        player.endTime = endTime;
        return music;
    }

    private static GameObject MenuMusic()
    {
        // Used by both the main menu and the level outro: an 8 second clip with times 1 to 3,
        // marked with DoNotDestroy.
        GameObject music = Music("MenuMusic", 8.0f, 1.0f, 3.0f);
        Add<DoNotDestroy>(music);
        return music;
    }
}
