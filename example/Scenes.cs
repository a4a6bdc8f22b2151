/*
 * Builds the game's objects in code: Start registers seven scene builders at indexes 0 to 6 and
 * then builds FirstScene through World.Build. FirstScene makes the objects the other scenes rely
 * on: the items, the game manager with its save template and music, the damage number prefab, the
 * player and sword, a camera rig and the canvas with the bonfire menu's seven panels and their
 * buttons. Each level builder then places triggers, doors and bosses with the small helpers at the
 * end, which all end in Make. FirstScene fills the static items and sparTexts, and Boss reads
 * items, so it must run before any arena builder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: creates the first scene and the assets it points at, as Unity would read them
/// from the scene and asset files, and registers the level scenes by build index.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Boss reads items[0] and items[3] as drops, so it needs FirstScene to have filled this.
    /// </summary>
    private static Item[] items;
    /// <summary>
    /// One instance is given to both Inlay.information and CharacterInterface.strings.
    /// </summary>
    private static StringArray sparTexts;

    public static void Start()
    {
        // The keys match the sceneIndex values passed to Door, e.g. 2 for ArenaMSK and 1 for
        // Village.
        World.scenes[0] = Tutorial;
        World.scenes[1] = Village;
        World.scenes[2] = ArenaMSK;
        World.scenes[3] = ArenaScaler;
        World.scenes[4] = ArenaHider;
        World.scenes[5] = ArenaWaiting;
        World.scenes[6] = ArenaAvenger;
        World.Build(FirstScene);
    }

    private static void FirstScene()
    {
        // Each index argument equals the item's position, so items[n].itemIndex is n; the spars
        // are 4, 5 and 6.
        items = new[]
        {
            NewItem(0, "Fragment", "A fragment of a lost will. Levelling spends it."),
            NewItem(1, "Iron", "A lump of iron."),
            NewItem(2, "Salt", "Salt from the old mine."),
            NewItem(3, "Herb", "A bitter herb."),
            NewItem(4, "Combo Spar", "A spar that keeps the sword's rhythm.", Item.Type.Spar),
            NewItem(5, "Stone Spar", "A heavy grey spar.", Item.Type.Spar),
            NewItem(6, "Wind Spar", "A light green spar.", Item.Type.Spar),
        };
        // One line per spar in the order Combo, Stone, Wind, the same order the spar filter for
        // Inlay yields.
        sparTexts = Strings("Combo: each hit raises atk by a tenth, up to ten hits.", "Stone: a stone's calm.", "Wind: a breeze.");

        GameObject manager = Make("GameManager");
        GameManager gameManager = manager.AddComponent<GameManager>();
        gameManager.saveAndLoad = manager.AddComponent<SaveAndLoad>();
        gameManager.saveAndLoad.beginsd = Template();
        manager.AddComponent<AudioSource>();
        gameManager.music_sound = manager.AddComponent<Music_Sound>();
        // Five clips that carry only names; the music argument 1 to 4 given to Arena picks a fight
        // clip, e.g. 1 is Fight1.
        gameManager.music_sound.musics = new[] { "Village", "Fight1", "Fight2", "Fight3", "Fight4" }.Select(n => new AudioClip { name = n }).ToArray();

        GameObject scene = Make("TheScene");
        scene.AddComponent<TheScene>();
        // DamageJudge instantiates this prefab at the defender for each hit.
        GameObject number = World.Prefab(Make("DamageNumber"));
        DamageNumber damageNumber = number.AddComponent<DamageNumber>();
        damageNumber.damText = number.AddComponent<Text>();
        damageNumber.desTimer = 1;
        damageNumber.upSpeed = 1;
        scene.AddComponent<DamageJudge>().damageNumber = damageNumber;

        GameObject playerObject = Make("Player");
        // The Player tag is what EnemyAtkCollider and Enemy_Bullet test with CompareTag.
        playerObject.tag = "Player";
        Player player = playerObject.AddComponent<Player>();
        player.moveSpeed = 5;
        player.atkTime = 0.3f;
        playerObject.AddComponent<Rigidbody2D>();
        playerObject.AddComponent<BoxCollider2D>();
        // The sword is a child placed at x 1, one unit right of the player.
        GameObject swordObject = Make("Sword", playerObject, 1);
        player.sword = swordObject.AddComponent<Sword>();
        // The collider starts off; Player.AtkEnd turns it off again atkTime, 0.3 s, after each
        // attack.
        swordObject.AddComponent<BoxCollider2D>().enabled = false;
        swordObject.AddComponent<AudioSource>();
        player.sword.hitEnemy = new AudioClip { name = "Hit" };
        player.sword.par = Particles(swordObject);
        player.sword.keepTime = 2;
        CameraRig();

        GameObject canvas = Make("Canvas");
        UIManager ui = canvas.AddComponent<UIManager>();
        ui.eventsystem = Make("EventSystem");
        player.sword.hitsText = Label("HitsText", canvas);

        // The dialogue panel starts inactive, as do the boss bar and bonfire menu below.
        ui.dialoguePanel = Make("Dialogue", canvas, 0, 0, false);
        ui.dialogueText = Label("Text", ui.dialoguePanel);
        ui.nameText = Label("Name", ui.dialoguePanel);
        ui.dialogueLines = new[] { "Tap to talk." };

        GameObject notices = Make("TextArea", canvas);
        ui.textArea = notices.AddComponent<TextArea>();
        // Four back images named Back0 to Back3, each with its own Text child, so texts[i] sits on
        // backImages[i].
        ui.textArea.backImages = Enumerable.Range(0, 4).Select(i => Button("Back", notices, i)).ToArray();
        ui.textArea.texts = ui.textArea.backImages.Select(b => Label("Text", b)).ToArray();

        ui.bossHpArea = Make("BossHp", canvas, 0, 0, false);
        ui.bossName = Label("Name", ui.bossHpArea);
        ui.bossHp = Make("Slider", ui.bossHpArea).AddComponent<Slider>();

        ui.bonfireMenu = Make("BonfireMenu", canvas, 0, 0, false);
        // The order matches the indexes BonfireMenu.Click takes, e.g. 2 opens Diary; every panel
        // starts inactive.
        GameObject[] panels = new[] { "Backpack", "UpLevel", "Diary", "Inlay", "Compose", "CharacterInterface", "Setting" }
            .Select(n => Make(n, ui.bonfireMenu, 0, 0, false)).ToArray();
        ui.bonfireMenu.AddComponent<BonfireMenu>().menus = panels;

        ui.backpack = panels[0].AddComponent<Backpack>();
        ui.backpack.allItems = panels[0].AddComponent<AllItems>();
        ui.backpack.allItems.items = items;
        ui.backpack.content = Make("Content", panels[0]);
        ui.backpack.showText = Label("ShowText", panels[0]);
        // One button per item, named Button0 to Button6.
        for (int i = 0; i < items.Length; i++)
        {
            Backpack_Button button = Button("Button", ui.backpack.content, i).AddComponent<Backpack_Button>();
            button.backpack = ui.backpack;
            button.menuName = Label("Name", button.gameObject);
            button.number = Label("Number", button.gameObject);
            button.menuImage = Make("Icon", button.gameObject).AddComponent<Image>();
        }

        ui.upLevel = panels[1].AddComponent<UpLevel>();
        ui.upLevel.texts = Labels("Value", panels[1], 5);
        ui.upLevel.levelTxet = Label("Level", panels[1]);
        ui.upLevel.needExpText = Label("Fragments", panels[1]);

        ui.diary = panels[2].AddComponent<Diary>();
        ui.diary.menuName = Strings("The fire", "Salt", "MSK", "Scaler", "Hider", "Waiting", "Avenger");
        ui.diary.menuContent = Strings("I woke beside a dead fire.", "The salt tastes of the sea.", "The masked one fell.",
            "The scaler fell.", "The hider fell.", "The waiting one fell.", "The avenger fell.");
        ui.diary.content = Make("Content", panels[2]);
        ui.diary.showText = Label("ShowText", panels[2]);
        // The button count comes from the seven diary names.
        for (int i = 0; i < ui.diary.menuName.diary.Length; i++)
        {
            Diary_Button button = Button("Button", ui.diary.content, i).AddComponent<Diary_Button>();
            button.diary = ui.diary;
            button.menuName = Label("Name", button.gameObject);
        }

        ui.inlay = panels[3].AddComponent<Inlay>();
        // Holds the spar Items themselves, not numbers, in items order: Combo, Stone, Wind.
        ui.inlay.sparsIndex = items.Where(i => i.itemType == Item.Type.Spar).ToArray();
        ui.inlay.information = sparTexts;
        ui.inlay.content = Make("Content", panels[3]);
        ui.inlay.expain = Label("Explain", panels[3]);
        for (int i = 0; i < ui.inlay.sparsIndex.Length; i++)
        {
            Inlay_Button button = Button("Button", ui.inlay.content, i).AddComponent<Inlay_Button>();
            button.inlay = ui.inlay;
            button.spar_name = Label("Name", button.gameObject);
            button.spar_sprite = Make("Icon", button.gameObject).AddComponent<Image>();
        }
        // Three slots, Slot0 to Slot2; Button already gave each an Image, which becomes its back.
        ui.inlay.inlay_slots = Enumerable.Range(0, 3).Select(i => Button("Slot", panels[3], i).AddComponent<Inlay_Slot>()).ToArray();
        foreach (Inlay_Slot slot in ui.inlay.inlay_slots)
        {
            slot.inlay = ui.inlay;
            // The slots are distinct objects, so IndexOf yields 0, 1 and 2.
            slot.index = System.Array.IndexOf(ui.inlay.inlay_slots, slot);
            slot.back = slot.GetComponent<Image>();
            slot.slot = Make("Spar", slot.gameObject).AddComponent<Image>();
        }

        Compose compose = panels[4].AddComponent<Compose>();
        // intoItem and intoItemCount pair by position: 2 Iron and 5 Fragment make 1 Stone Spar,
        // and 3 Herb make 1 Wind Spar.
        compose.composes = new[]
        {
            new OneCompose { intoItem = new[] { items[1], items[0] }, intoItemCount = new[] { 2, 5 }, outItem = items[5], outItemCount = 1 },
            new OneCompose { intoItem = new[] { items[3] }, intoItemCount = new[] { 3 }, outItem = items[6], outItemCount = 1 },
        };
        compose.content = Make("Content", panels[4]);
        // Two name and count labels, as many as the largest recipe's inputs.
        compose.needNames = Labels("NeedName", panels[4], 2);
        compose.needCounts = Labels("NeedCount", panels[4], 2);
        compose.composeName = Label("ComposeName", panels[4]);
        for (int i = 0; i < compose.composes.Length; i++)
        {
            Compose_Button button = Button("Button", compose.content, i).AddComponent<Compose_Button>();
            button.compose = compose;
            button.itemName = Label("Name", button.gameObject);
            button.image = Make("Icon", button.gameObject).AddComponent<Image>();
        }

        CharacterInterface sheet = panels[5].AddComponent<CharacterInterface>();
        sheet.texts = Labels("Value", panels[5], 4);
        sheet.strings = sparTexts;
        sheet.sparTexts = Labels("Spar", panels[5], 3);

        panels[6].AddComponent<Setting>();
    }

    private static Begin_SaveDate Template()
    {
        // keys and values pair by position: key 0 with 10 and key 1 with 2.
        Begin_SaveDate template = ScriptableObject.CreateInstance<Begin_SaveDate>();
        template.keys = new List<int> { 0, 1 };
        template.values = new List<int> { 10, 2 };
        template.playerV = new OneCharacter { _atk = 10, _def = 2, _maxhp = 100, _maxmp = 50 };
        template.haveDots = 1;
        template.sceneIndex = 0;
        template.activeDiary = new[] { 0 };
        // 0 part, 1 salt, 2 to 6 the bosses.
        template.oneTime = Enumerable.Repeat(true, 7).ToArray();
        // Three zeros, one per inlay slot.
        template.inlaySpars = new int[3];
        template.versions = 1;
        return template;
    }

    private static void Tutorial()
    {
        CameraRig();
        GameObject tutorial = Make("Tutorial");
        TeachNewPlayer teach = tutorial.AddComponent<TeachNewPlayer>();
        teach.text = Label("Story", tutorial);
        teach.backStroy = "Long ago the fire went out. Walk on, and rest where it burns again.";
        // The door sits at x 25 and carries scene 1 with a player x of 0.
        Door("ToVillage", 25, 1, 0);
    }

    private static void Village()
    {
        CameraRig();
        // The village's triggers sit at x 3, 6, 9 and 12, and its doors from x 20 to 28 carry
        // scenes 2 to 6.
        Trigger("Bonfire", 3).AddComponent<Bonfire>();

        Talkable villager = Trigger("Villager", 6).AddComponent<Talkable>();
        villager.speakName = "Old Man";
        villager.allWords = new[] { "A masked one waits past the gate.", "Rest at the fire first.", "You beat the masked one!", "The others fear you now." };
        villager.oneTimeIndex = new[] { 2 };
        villager.wordsIndex = new[] { 0, 2, 4 };

        OnePart part = Trigger("Part", 9).AddComponent<OnePart>();
        part.activeListIndex = 0;
        part.itemIndex = 0;
        part.itemCount = 20;

        OneSalt salt = Trigger("Salt", 12).AddComponent<OneSalt>();
        salt.activeListIndex = 1;
        // Diary index 1 is the Salt entry in the diary names set in FirstScene.
        salt.activeDiaryIndex = 1;
        salt.itemIndex = 4;
        salt.itemCount = 1;

        GameObject test = Make("Test", null, 15);
        test.AddComponent<Rigidbody2D>();
        test.AddComponent<Test>().dir = new Vector2(0, 5);

        Door("ToMSK", 20, 2, 0);
        Door("ToScaler", 22, 3, 0);
        Door("ToHider", 24, 4, 0);
        Door("ToWaiting", 26, 5, 0);
        Door("ToAvenger", 28, 6, 0);
    }

    private static void ArenaMSK()
    {
        ScreenEffect effect = CameraRig();
        // Arena(2, 1) gives the fight flag and diary entry 2 and music clip 1.
        Boss_MSK msk = Boss<Boss_MSK>("Boss_MSK", Arena(2, 1));
        msk.moveSpeed = 3;
        msk.msklength = 0.5f;
        msk.se = effect;
        msk.atkDis = 2;
        msk.atkRestTime = 1;
        msk.mskSize = 3;
        msk.twoStateMskSize = 2;
        msk.pars = Particles(msk.gameObject);
        AtkCollider(msk.gameObject);
        // The clip for IsAtk is a function of the animator returning pairs of a time and an event
        // name: with AtkValue 1 it gives Jump_Atk at 0.3 and Atk_End at 0.8, otherwise only
        // Atk_End at 0.5.
        msk.GetComponent<Animator>().clips["IsAtk"] = a => a.floats["AtkValue"] == 1
            ? new[] { (0.3f, "Jump_Atk"), (0.8f, "Atk_End") }
            : new[] { (0.5f, "Atk_End") };
    }

    private static void ArenaScaler()
    {
        CameraRig();
        Boss_Scaler scaler = Boss<Boss_Scaler>("Boss_Scaler", Arena(3, 2));
        scaler.moveSpeed = 3;
        scaler.atkDis = 2;
        scaler.atkRestTime = 1;
        scaler.atkcdtime = 2;
        // These two are set by name through Set, which also reaches non-public fields.
        Set(scaler, "dis_max", 8f);
        Set(scaler, "dis_min", 4f);
        scaler.pars = Particles(scaler.gameObject);
        scaler.GetComponent<Animator>().clips["IsAtk"] = a => new[] { (0.3f, "Atk_Par"), (0.6f, "Atack_End") };

        GameObject spike = Make("Spike");
        Boss_Scaler_Atk rise = spike.AddComponent<Boss_Scaler_Atk>();
        rise.riseSpeed = 5;
        rise.riseTime = 0.5f;
        rise.desTime = 0.5f;
        rise.pars = Particles(spike);
        // The rising collider sits one unit below the spike, which is built at the origin and then
        // turned into a prefab.
        rise.atkCollider = Piece("Rise", spike, 0, -1);
        scaler.attackObject = World.Prefab(spike);

        GameObject wave = Make("Wave");
        // Five inactive pieces at x 0, -1, 1, -2 and 2 around the wave's centre.
        wave.AddComponent<Boss_Scaler_Atk2>().gameObjects = new[] { 0, -1, 1, -2, 2 }.Select(x => Piece("Piece", wave, x, 0, false)).ToArray();
        scaler.attack2Object = World.Prefab(wave);
    }

    private static void ArenaHider()
    {
        CameraRig();
        Boss_Hider hider = Boss<Boss_Hider>("Boss_Hider", Arena(4, 2));
        hider.atkCoolDown = 3;
        hider.line = Make("Line", hider.gameObject).AddComponent<LineRenderer>();
        hider.par = Particles(hider.gameObject);
        // Six points at x 3, 6, up to 18, with y alternating 0 and 2; point 1 is at (6, 2).
        hider.transforms = Enumerable.Range(0, 6).Select(i => Make("Point" + i, null, 3 + i * 3, i % 2 * 2).transform).ToArray();
        hider.defClolliders = Make("Shields", hider.gameObject).transform;
        // Each offset lies 1.5 from the centre and they sit 120 degrees apart: 0.75² + 1.3² is
        // about 1.5².
        foreach (Vector2 offset in new[] { new Vector2(1.5f, 0), new Vector2(-0.75f, 1.3f), new Vector2(-0.75f, -1.3f) })
        {
            // Make adds the parent's position, and Shields sits at the boss's (15, 0), so the
            // first shield starts at (16.5, 0).
            Boss_Hider_Def shield = Trigger("Shield", offset.x, offset.y, hider.defClolliders.gameObject).AddComponent<Boss_Hider_Def>();
            shield.pos = hider.defClolliders;
            shield.rotateSpeed = 2;
        }
        Trigger("Body", 0, 0, hider.gameObject).AddComponent<Boss_Hider_BodyC>().hider = hider;

        GameObject bullet = Trigger("Bullet", 0);
        bullet.AddComponent<Enemy_Bullet>().speed = 10;
        hider.attack1Object = World.Prefab(bullet);
    }

    private static void ArenaWaiting()
    {
        CameraRig();
        Door("ToVillage", -3, 1, 18);
        // With a null trigger, Boss leaves this boss active from the start, so its flag and diary
        // index are set on it directly.
        Boss_Waiting waiting = Boss<Boss_Waiting>("Boss_Waiting", null);
        waiting.activeListIndex = 5;
        waiting.activeDiaryIndex = 5;
        waiting.attack1Object = Shot("TrackingShot", true);
        waiting.attack2Object = Shot("LaneShot", false);
        Animator animator = waiting.GetComponent<Animator>();
        animator.loop = new[] { (0.5f, "Attack") };
        animator.loopLength = 1;
        // A plain box trigger at x -12 with no component of its own.
        Trigger("BossBulletCollider", -12);
    }

    private static void ArenaAvenger()
    {
        CameraRig();
        // Flag and diary entry 6, fight music 4.
        Boss_Avenger avenger = Boss<Boss_Avenger>("Boss_Avenger", Arena(6, 4));
        avenger.moveSpeed = 3;
        avenger.atkdis = 2;
        avenger.atkRestTime = 1;
        avenger.laserAtkCD = 4;
        AtkCollider(avenger.gameObject);
        avenger.GetComponent<Animator>().clips["IsAtk"] = a => new[] { (0.5f, "Atk_End") };

        // The wolf is built at the origin with its own Enemy tag and 20 hp, then turned into the
        // prefab the boss spawns.
        GameObject wolf = Trigger("Wolf", 0);
        wolf.tag = "Enemy";
        wolf.AddComponent<Rigidbody2D>();
        wolf.AddComponent<Animator>().clips["IsAtk"] = a => new[] { (0.4f, "Atk_End") };
        Boss_Avenger_Wolf wolfEnemy = wolf.AddComponent<Boss_Avenger_Wolf>();
        wolfEnemy.maxhp = 20;
        wolfEnemy.moveSpeed = 4;
        wolfEnemy.atkdis = 1.5f;
        wolfEnemy.atkRestTime = 1;
        AtkCollider(wolf);
        avenger.enemyBabys = World.Prefab(wolf);

        // The laser object starts inactive and its collider is switched off as well.
        avenger.laserAtk = Trigger("Laser", 0, 0, null, false);
        Boss_Avenger_Laser laser = avenger.laserAtk.AddComponent<Boss_Avenger_Laser>();
        laser.collider2 = laser.GetComponent<Collider2D>();
        laser.collider2.enabled = false;
        laser.line_Laser = Make("Beam", laser.gameObject, 0, 0, false);
        laser.pars_Ready = Particles(laser.gameObject);
        avenger.laserAtk.AddComponent<EnemyAtkCollider>();
    }

    /// <summary>
    /// An arena's camera, backway, boss trigger and door; the trigger's flag is also its diary entry.
    /// </summary>
    private static Boss_MSK_Trigger Arena(int flag, int music)
    {
        // The way back sits at x -3 and carries Village with a player x of 18.
        Door("ToVillage", -3, 1, 18);
        Boss_MSK_Trigger trigger = Trigger("BossTrigger", 5).AddComponent<Boss_MSK_Trigger>();
        trigger.activeListIndex = flag;
        trigger.activeDiaryIndex = flag;
        trigger.musicIndex = music;
        trigger.backway = Trigger("Backway", -2, 0, null, false);
        trigger.virtualCamera = Make("ArenaCamera").AddComponent<CinemachineVirtualCamera>();
        // 9 is below the 10 CameraRig gives the main virtual camera, so under Cinemachine's rule
        // that the highest priority is live, the main one stays live until a priority changes.
        trigger.virtualCamera.Priority = 9;
        return trigger;
    }

    /// <summary>
    /// A boss at x 15 with its body, values and drops; behind a trigger it starts off.
    /// </summary>
    private static T Boss<T>(string name, Boss_MSK_Trigger trigger) where T : Character
    {
        // Every boss stands at x 15 with the same base values; by DamageJudge's rule its hit on a
        // defender with def 2 does 15 - 2 = 13.
        GameObject body = Trigger(name, 15);
        body.tag = "Enemy";
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Animator>();
        body.AddComponent<SpriteRenderer>();
        T boss = body.AddComponent<T>();
        boss.atk = 15;
        boss.def = 3;
        boss.maxhp = 100;
        Set(boss, "bossName", name);
        Set(boss, "b_m_t", trigger);
        // Drops pair by position: Fragment 10 to 20 and Herb 1 to 3.
        Set(boss, "fallItems", new[] { items[0], items[3] });
        Set(boss, "fallMinCount", new[] { 10, 1 });
        Set(boss, "fallMaxCount", new[] { 20, 3 });
        if (trigger != null)
        {
            trigger.boss_msk = body;
            // Behind a trigger the body starts inactive, and the trigger keeps it in boss_msk.
            body.SetActive(false);
        }
        return boss;
    }

    private static ScreenEffect CameraRig()
    {
        // Each scene builder calls this once; ArenaMSK alone keeps the returned ScreenEffect, for
        // its boss.
        Make("CameraTarget").AddComponent<FollowPlayer>();
        Make("MainVirtualCamera").AddComponent<CinemachineVirtualCamera>().Priority = 10;
        ScreenEffect effect = Make("MainCamera").AddComponent<ScreenEffect>();
        effect.material = new Material();
        return effect;
    }

    private static void Door(string name, float x, int sceneIndex, float playerX)
    {
        TransferCollider door = Trigger(name, x).AddComponent<TransferCollider>();
        door.sceneIndex = sceneIndex;
        // The player position keeps y at 0.
        door.playerPos = new Vector3(playerX, 0);
    }

    private static GameObject Shot(string name, bool isOnce)
    {
        Boss_Waiting_Bullet shot = Trigger(name, 0).AddComponent<Boss_Waiting_Bullet>();
        // The tracking shot is made with isOnce true and the lane shot with false.
        shot.isOnce = isOnce;
        shot.speed = 6;
        Set(shot, "pushForce", 5f);
        return World.Prefab(shot.gameObject);
    }

    private static GameObject Piece(string name, GameObject parent, float x, float y, bool active = true)
    {
        GameObject piece = Trigger(name, x, y, parent, active);
        // Every piece gets a rise force of 8.
        piece.AddComponent<Boss_Scaler_AtkC>().riseForce = 8;
        return piece;
    }

    private static void AtkCollider(GameObject parent)
    {
        // The collider sits one unit in front; Enemy.Start looks it up with
        // GetComponentInChildren, so every Enemy needs one.
        Trigger("AtkCollider", 1, 0, parent).AddComponent<EnemyAtkCollider>();
    }

    private static GameObject Trigger(string name, float x, float y = 0, GameObject parent = null, bool active = true)
    {
        GameObject trigger = Make(name, parent, x, y, active);
        // The collider is added after Make has applied the active flag.
        trigger.AddComponent<BoxCollider2D>();
        return trigger;
    }

    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        // With no parent the object stays at the root.
        go.transform.SetParent(parent?.transform);
        // The offset is added to the parent's position at build time, so Make("Sword", player, 1)
        // with the player at the origin lands at (1, 0).
        go.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    private static GameObject Button(string name, GameObject parent, int index)
    {
        // The index is part of the name, e.g. Slot2, which keeps sibling buttons apart in paths.
        GameObject button = Make(name + index, parent);
        button.AddComponent<Image>();
        return button;
    }

    private static ParticleSystem Particles(GameObject parent)
    {
        return Make("Particles", parent).AddComponent<ParticleSystem>();
    }

    private static Text Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    private static Text[] Labels(string name, GameObject parent, int count)
    {
        // Names run name0 up to name(count - 1), e.g. Value0 to Value4.
        return Enumerable.Range(0, count).Select(i => Label(name + i, parent)).ToArray();
    }

    private static StringArray Strings(params string[] lines)
    {
        StringArray strings = ScriptableObject.CreateInstance<StringArray>();
        // The lines go into the field named diary, also for spar texts.
        strings.diary = lines;
        return strings;
    }

    private static Item NewItem(int index, string name, string information, Item.Type type = Item.Type.NoSpar)
    {
        Item item = ScriptableObject.CreateInstance<Item>();
        item.itemIndex = index;
        item.itemName = name;
        item.itemInformation = information;
        // The sprite carries only the item's name.
        item.itemImage = new Sprite { name = name };
        item.itemType = type;
        return item;
    }

    // Sets a field as the inspector would, private [SerializeField] ones too.
    private static void Set(object target, string field, object value)
    {
        // GetField returns null for a name the type lacks, so a misspelled field throws
        // NullReferenceException here.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
