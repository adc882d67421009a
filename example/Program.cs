/*
 * Builds a small tactic-map scene for the mission named on the command line, plays its boss intro
 * through the player loop and prints the resulting state. IntroScene creates every object and
 * asset in its constructor and fills their private serialized fields by reflection through Set. It
 * also registers loaders under addressable keys that build a boss sheet or an intro director
 * whenever that key is loaded. Run either presses the admin panel's Play Intro button once or
 * starts the fade-and-transition routine, then steps the loop until no coroutine is left or 3600
 * frames pass. Describe reports time scale, black-screen alpha, the two music states and every
 * object's path, active flag and position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pathfinding;
using Rentetor.Helpers.Coroutines;
using Rentetor.MetalSlug.Bosses;
using Rentetor.MetalSlug.Bosses.AeshiNero;
using Rentetor.MetalSlug.Bosses.Annoncement;
using Rentetor.MetalSlug.Bosses.BigShiee;
using Rentetor.MetalSlug.Bosses.DragonNosuke;
using Rentetor.MetalSlug.Bosses.JupiterKing;
using Rentetor.MetalSlug.Campaigns;
using Rentetor.MetalSlug.Characters;
using Rentetor.MetalSlug.Introductions;
using Rentetor.MetalSlug.LevelBuilding;
using Rentetor.MetalSlug.Missions;
using Rentetor.MetalSlug.TacticMap;
using Rentetor.MetalSlug.TacticMap.Cameras;
using Rentetor.MetalSlug.TacticMap.Flow;
using Rentetor.MetalSlug.TacticMap.Introductions;
using Rentetor.Tools.Audio;
using Rentetor.Tools.GUI;
using Rentetor.Tools.Inputs;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.InputSystem;
using UnityEngine.Playables;

// With no arguments FirstOrDefault gives null, which matches no mission, so a missing or unknown
// mission name prints usage and exits with code 2.
if (IntroScene.Missions.Contains(args.FirstOrDefault()) is false)
{
    Console.Error.WriteLine($"usage: dotnet run --project example -- <{string.Join("|", IntroScene.Missions)}> [skip] [admin]");
    return 2;
}

// args[0] is a valid mission here; "skip" and "admin" are matched anywhere in args, so their order
// does not matter.
var scene = new IntroScene(args[0]);
Console.WriteLine($"frames: {scene.Run(args.Contains("skip"), args.Contains("admin"))}");
foreach (var line in scene.Describe())
    Console.WriteLine(line);
return 0;

public class IntroScene
{
    /// <summary>
    /// Order matters: the constructor takes Missions[..4] as the boss missions, so "training" gets
    /// no boss, no boss sheet and no intro loader.
    /// </summary>
    public static readonly string[] Missions = { "aeshi-nero", "big-shiee", "dragon-nosuke", "jupiter-king", "training" };
    /// <summary>
    /// Boss destination, used as every boss's CurrentNode position and as Jupiter King's end point,
    /// while the boss object itself is created at (12, 0, 0).
    /// </summary>
    private static readonly Vector3 BossTarget = new(7, 2, 0);

    /// <summary>
    /// One distinct blank sheet per mission name; sheets are matched by identity, so this same
    /// dictionary feeds the selection, the intro pairs and each director's _bossMission.
    /// </summary>
    public readonly Dictionary<string, MissionSheet> MissionSheets = Missions.ToDictionary(mission => mission, _ => Asset<MissionSheet>());
    public readonly MissionSheetReference SelectedMission = Asset<MissionSheetReference>();
    public readonly CharacterParty Party = Asset<CharacterParty>();
    /// <summary>
    /// Parent of every scene object except the intros built by the addressable loaders, which start
    /// with no parent; Describe lists only what lies under it.
    /// </summary>
    private readonly GameObject _root = new("Scene");
    /// <summary>
    /// _music reaches the transition through an AudioEventProvider and _introMusic reaches each
    /// director through a BossAudioProvider; Describe reports the last recorded state of each.
    /// </summary>
    private readonly AudioEvent _music = Asset<AudioEvent>();
    private readonly AudioEvent _introMusic = Asset<AudioEvent>();
    /// <summary>
    /// Wrapped in the transition's InputActionValueRef; Run performs it on frame 60 when skipping.
    /// </summary>
    private readonly InputAction _skipInput = new();
    private readonly AudioPlayer _audio;
    private readonly BossInstance _boss;
    private readonly TacticMapFlowManager _flow;
    private readonly IntroductionsTransition _transition;
    private readonly AeshiNeroIntroAdminInterface _admin;

    public IntroScene(string mission)
    {
        // Only names from Missions are keys; any other name throws KeyNotFoundException.
        SelectedMission.Object = MissionSheets[mission];
        var map = Child("Map", _root).AddComponent<TacticMap>();
        var room = Child("Room1", map.gameObject);
        // Room1 becomes revealed room 0, the room FocusFirstRoomImmediate reads.
        map.RevealedRoomsContext.RevealedRooms.Add(room.AddComponent<TacticMapRoom>());
        // Each member gets a fresh sheet, a PartyMember entry and an active unit whose x is the
        // current instance count: Marco at 0, Eri at 1, Tarma at 2.
        foreach (var name in new[] { "Marco", "Eri", "Tarma" })
        {
            var sheet = Asset<CharacterSheet>();
            Party.GetValue.Add(new PartyMember { character = sheet });
            Party.Instances.Add(Set(Unit(name, room, Party.Instances.Count, 0, true), new { _sheet = sheet, _equippedWeapon = Asset<WeaponSheet>() }));
        }
        // Creates an empty value of whatever type the transition declares for _introsRef, found by
        // reflection; that type needs a parameterless constructor.
        var intros = Activator.CreateInstance(Field(typeof(IntroductionsTransition), "_introsRef").FieldType);
        // Read as a plain IList so pairs can be added without naming the pair type.
        var pairs = (IList)Field(intros.GetType(), "_pairs").GetValue(intros);
        foreach (var intro in Missions[..4])
        {
            var sheet = Asset<BossSheet>();
            // Served under "<mission> boss"; the admin panel and the Big Shiee director refer to
            // these keys.
            Addressables.Register(intro + " boss", () => sheet);
            // Every load of this key builds a new, parentless intro director for that mission.
            Addressables.Register(intro, () => BuildIntro(intro, null).gameObject);
            // The pair type is the list's generic argument; each pair maps a mission's sheet to a
            // game object reference keyed by the mission name.
            pairs.Add(Set(Activator.CreateInstance(pairs.GetType().GetGenericArguments()[0]), new { Key = MissionSheets[intro], Value = new AssetReferenceGameObject(intro) }));
            // Only the selected mission gets a boss, created under Map at (12, 0, 0) and given the
            // sheet registered above; for "training" _boss stays null.
            if (intro == mission)
                _boss = Set(BuildBoss(mission, Child("Boss", map.gameObject, true, new(12, 0, 0))), new { _sheet = sheet });
        }
        Set(map, new { _boss });
        // Room1 holds the three party units plus two rebels at x 4 and 5; the tank at x 6 is
        // inactive and is the room's only vehicle.
        var units = Party.Instances.Append(Unit("Rebel1", room, 4, 0, true)).Append(Unit("Rebel2", room, 5, 0, true)).ToList();
        Set(room.GetComponent<TacticMapRoom>(), new { _units = units, _vehicles = new List<CharacterInstance> { Unit("Tank", room, 6, 0, false) } });

        var mainCamera = Child("MainCamera", _root, true, new(0, 0, -10));
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraProcessor>();
        // TacticMapCamera reaches the Camera through GetComponent, so both sit on the same object.
        _flow = Set(Child("Flow", _root).AddComponent<TacticMapFlowManager>(), new { _tacticMap = map, _camera = mainCamera.AddComponent<TacticMapCamera>() });
        Child("Skybox", _root).AddComponent<TacticMapSkybox>();
        _audio = Child("AudioPlayer", _root).AddComponent<AudioPlayer>();

        var transition = Child("Transition", _root);
        _transition = Set(transition.AddComponent<IntroductionsTransition>(), new
        {
            _selectedMission = SelectedMission,
            _skipInput = Set(Asset<InputActionValueRef>(), new { _action = _skipInput }),
            _introParent = Child("Intros", transition).transform,
            _introsRef = intros,
            _audioPlayer = _audio,
            _music = Set(Asset<AudioEventProvider>(), new { _event = _music }),
        });
        var admin = Child("AeshiNeroAdmin", _root);
        // The panel's Aeshi Nero director is built at once as a child of the panel, whatever
        // mission was chosen; its sheet resolves through the "aeshi-nero boss" key.
        _admin = Set(admin.AddComponent<AeshiNeroIntroAdminInterface>(), new { _flow, _sheetRef = new AssetReferenceT<BossSheet>("aeshi-nero boss"), _director = BuildIntro("aeshi-nero", admin) });
    }

    public int Run(bool skip, bool admin, Action onFrame = null)
    {
        if (admin)
        {
            // GUILayout.Button reports a press only while clicked matches its text, so the click
            // is set around a single OnGUI call; SendMessage calls OnGUI on each MonoBehaviour of
            // the panel object, public or not.
            GUILayout.clicked = "Play Intro";
            _admin.gameObject.SendMessage("OnGUI");
            GUILayout.clicked = null;
        }
        else
        {
            RunTransition().StartCoroutine();
        }

        var frames = 0;
        // Stops when no coroutine is running, capped at 3600 frames, which is 60 seconds at time
        // scale 1; 3600 means the cap was hit, 0 means nothing was left running.
        for (; PlayerLoop.Idle is false && frames < 3600; frames++)
        {
            // Fires once, before the 61st step, which is one second in at time scale 1.
            if (skip && frames == 60)
                _skipInput.Perform();
            PlayerLoop.Step();
            onFrame?.Invoke();
        }
        return frames;
    }

    /// <summary>
    /// Four summary lines, then a depth-first listing of every object below _root; _root itself is
    /// not listed.
    /// </summary>
    public IEnumerable<string> Describe() =>
        new[] { $"time scale: {Time.timeScale}", $"black screen alpha: {BlackScreen.Alpha}", $"music: {AudioState(_music)}", $"intro audio: {AudioState(_introMusic)}" }
            .Concat(_root.transform.children.SelectMany(child => Describe(child, "")));

    /// <summary>
    /// FindLast takes the most recent entry for the event, so a replay overrides an earlier stop;
    /// no entry, for example when a lock refused playback, gives "not played".
    /// </summary>
    private string AudioState(AudioEvent audioEvent) => _audio.Events.FindLast(played => played.Event == audioEvent)?.State.ToString() ?? "not played";

    /// <summary>
    /// Names are joined with "/" and each parent is printed before its children, e.g.
    /// "Map/Room1/Marco active (0, 0, 0)"; the flag is the object's own, not its parents'.
    /// </summary>
    private static IEnumerable<string> Describe(Transform transform, string path)
    {
        path += transform.gameObject.name;
        return transform.children.SelectMany(child => Describe(child, path + "/"))
            .Prepend($"{path} {(transform.gameObject.activeSelf ? "active" : "inactive")} {transform.position}");
    }

    private IEnumerator RunTransition()
    {
        yield return BlackScreen.Fade(true);
        yield return _transition.Run();
    }

    /// <summary>
    /// Big Shiee and Jupiter King get a controller beside their instance; Jupiter King's phase goes
    /// from (7, 9, 0) to (7, 5, 0) and then to BossTarget, and it falls to a plain BossInstance.
    /// </summary>
    private static BossInstance BuildBoss(string mission, GameObject boss)
    {
        if (mission == "big-shiee")
            boss.AddComponent<BigShieeController>();
        if (mission == "jupiter-king")
            Set(boss.AddComponent<JupiterKingController>().P1, new { _king = boss.transform, _entry = new Vector3(7, 9, 0), _landing = new Vector3(7, 5, 0), _end = BossTarget });
        BossInstance instance = mission switch
        {
            "aeshi-nero" => boss.AddComponent<AeshiNeroInstance>(),
            "big-shiee" => boss.AddComponent<BigShieeInstance>(),
            "dragon-nosuke" => boss.AddComponent<DragonNosukeInstance>(),
            _ => boss.AddComponent<BossInstance>(),
        };
        instance.CurrentNode = new GraphNode { position = BossTarget };
        return instance;
    }

    private IntroPlayerDirector BuildIntro(string mission, GameObject parent)
    {
        // With a null parent the intro is created at root level, outside _root.
        var intro = Child(mission + " intro", parent);
        var shared = new { _audioPlayer = _audio, _selectedMission = SelectedMission, _bossMission = MissionSheets[mission] };
        // Jupiter King's director has no timeline and takes the boss's controller directly, so it
        // needs the boss built for jupiter-king.
        if (mission == "jupiter-king")
        {
            return Set(Set(intro.AddComponent<JupiterKingIntroPlayerDirector>(), shared), new { _controller = _boss.GetComponent<JupiterKingController>(), _announcementRoot = Announcement(intro) });
        }

        // Any other name, in practice dragon-nosuke, gets the Dragon Nosuke director.
        IntroPlayerDirector director = mission switch
        {
            "aeshi-nero" => intro.AddComponent<AeshiNeroIntroPlayerDirector>(),
            "big-shiee" => intro.AddComponent<BigShieeIntroPlayerDirector>(),
            _ => intro.AddComponent<DragonNosukeIntroPlayerDirector>(),
        };
        var timeline = Child("Timeline", intro, false);
        var playable = timeline.AddComponent<PlayableDirector>();
        // The timeline lasts 3 seconds and keeps the announcement active while its time is in [1,
        // 2).
        playable.duration = 3;
        playable.BindActivation(Announcement(timeline), 1, 2);
        Set(Set(director, shared), new
        {
            _audioProvider = Set(Asset<BossAudioProvider>(), new { _event = _introMusic }),
            _playerParty = Party,
            _flow,
            _root = timeline,
            _playable = playable,
            _rooms = new[] { Child("IntroRoom", timeline).AddComponent<Room>() },
            _introCamera = Child("IntroCamera", intro, false, new(1, 3, -10)),
            _timelineUnits = Party.GetValue.Select((member, i) => Set(Unit($"TimelineUnit{i + 1}", timeline, i, 3, false), new { _sheet = member.character })).ToList(),
        });

        if (mission == "aeshi-nero")
        {
            // The party's sheets reversed, so the third member's sheet sorts first.
            var seatOrder = Party.GetValue.Select(member => member.character).Reverse().ToList();
            Set(director, new { _delayBeforeBlackScreenFadeOut = .6f, _car = Set(Child("Car", intro, true, new(-9, 3, 0)).AddComponent<CampaignSelectionCarAnimation>(), new { _seatOrder = seatOrder, _arrival = new Vector3(-3, 3, 0) }) });
        }
        else if (mission == "big-shiee")
        {
            var view = Child("BigShieeView", timeline, false).AddComponent<BigShieeInstanceView>();
            Set(director, new { _bigShiee = view, _bossSheetRef = new AssetReferenceT<BossSheet>("big-shiee boss"), _controller = _boss.GetComponent<BigShieeController>() });
        }
        else
        {
            // Reads the boss's sheet, so it needs the boss built for dragon-nosuke.
            Set(director, new { _dragonNosuke = Child("DragonNosukeView", timeline, false).AddComponent<DragonNosukeInstanceView>(), _bossSheet = _boss.Sheet });
        }
        return director;
    }

    private static CharacterInstance Unit(string name, GameObject parent, float x, float y, bool active)
    {
        // View and instance share one object, since CharacterInstance.View finds the view with
        // GetComponent.
        var unit = Child(name, parent, active, new(x, y, 0));
        unit.AddComponent<CharacterInstanceView>();
        return unit.AddComponent<CharacterInstance>();
    }

    private static GameObject Announcement(GameObject parent) => Child("Announcement", parent, false).AddComponent<IntroAnnoncement>().gameObject;

    private static GameObject Child(string name, GameObject parent, bool active = true, Vector3 position = default)
    {
        var child = new GameObject(name);
        child.transform.parent = parent?.transform;
        child.transform.position = position;
        // Runs before any component is added, so no component receives OnDisable at creation; an
        // announcement made here raises onPlay(true) only when it is later activated.
        child.SetActive(active);
        return child;
    }

    /// <summary>
    /// Each call makes a new, distinct instance, so separately made assets never compare equal.
    /// </summary>
    private static T Asset<T>() where T : ScriptableObject, new() => ScriptableObject.CreateInstance<T>();

    /// <summary>
    /// Copies each property of the anonymous object into the target's field of the same name, at
    /// any access level, on the type or a base class, and returns the target so calls chain. A name
    /// with no such field runs the base-type search to null and throws NullReferenceException; a
    /// value of the wrong type makes SetValue throw.
    /// </summary>
    private static T Set<T>(T target, object fields)
    {
        foreach (var field in fields.GetType().GetProperties())
            Field(target.GetType(), field.Name).SetValue(target, field.GetValue(fields));
        return target;
    }

    /// <summary>
    /// DeclaredOnly plus recursion on BaseType is needed because GetField does not return private
    /// fields declared on base classes.
    /// </summary>
    private static FieldInfo Field(Type type, string name) =>
        type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) ?? Field(type.BaseType, name);
}
