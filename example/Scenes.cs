/*
 * Builds the game's two scenes in code and registers them with Host, creating the shared assets
 * first so that every load of a scene reuses the same ScriptableObjects, materials, clips and UXML
 * trees. Register must run after Host.Reset, which clears registered scenes, and Player.Begin
 * keeps that order. Asset and Add set serialized fields by name through Host.Set, which throws on
 * a name the type does not declare, so these strings must match the components' fields. Inside
 * MainGame, the puzzles, badges, exit and lava talk through event channel and code assets, joined
 * by listener components on one Wiring object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;

namespace ixtador.brasatra.example
{
    /// <summary>
    /// The game's two scenes, built in code as the engine would load them, and the assets they share.
    /// Art is placeholder: named materials and clips with a length.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Every usable is put on this layer and SelectionManager gets the mask 1 &lt;&lt; 6 = 64,
        /// so the selection raycast hits only the usables.
        /// </summary>
        public const int InteractableLayer = 6;

        /// <summary>
        /// The finish time, kept across scene loads.
        /// </summary>
        public static FloatVariable VictoryTime { get; private set; }

        public static void Register()
        {
            // It is created before both builders, so the title screen and GameManager get the same
            // instance on every load.
            VictoryTime = Asset<FloatVariable>("VictoryTime", ("InitialValue", 0f));
            // The file is read from the UI folder beside the program once per Register call, not
            // once per scene load.
            var titleMenu = VisualTreeAsset.Load(Path.Combine(AppContext.BaseDirectory, "UI", "TitleMenu.uxml"));
            Host.Register("TitleScreen", () =>
            {
                var menu = new GameObject("TitleMenu");
                var document = menu.AddComponent<UIDocument>();
                document.visualTreeAsset = titleMenu;
                Add<TitleScreen>(menu, ("titleMenuDocument", document), ("victoryTime", VictoryTime));
            });
            RegisterMainGame(VisualTreeAsset.Load(Path.Combine(AppContext.BaseDirectory, "UI", "Hud.uxml")));
        }

        private static void RegisterMainGame(VisualTreeAsset hud)
        {
            // These assets are created once here and captured by the builder below, so every load
            // of MainGame gets the same instances.
            var gameState = Asset<GameStateSO>("GameState");
            // InputReader and both puzzles receive this one GameState asset.
            var inputReader = Asset<InputReader>("InputReader", ("_gameStateManager", gameState));
            var distance = Asset<FloatVariable>("SelectionDistance", ("InitialValue", 3f));
            var hasBobBadge = Asset<BoolVariable>("HasBobBadge", ("InitialValue", false));
            var hasJohnBadge = Asset<BoolVariable>("HasJohnBadge", ("InitialValue", false));
            var phoneChannel = Asset<AudioMessageEventChanelSO>("PhoneMessage");
            var helpChannel = Asset<AudioMessageEventChanelSO>("HelpMessage");
            var (noteUp, noteDown, bobTaken, johnTaken, exitOpened, lavaRoomEntered) = (Channel("NoteUp"), Channel("NoteDown"),
                Channel("BobBadgeTaken"), Channel("JohnBadgeTaken"), Channel("ExitOpened"), Channel("LavaRoomEntered"));
            // Each answer's length sets the size of its zero-filled current combination and
            // matches what drives it: four digit texts, nine grid cells and three switches.
            var digitCode = Code("DigitCode", 9, 1, 0, 0);
            var gridCode = Code("GridCode", 0, 0, 0, 0, 1, 1, 0, 0, 0);
            var switchCode = Code("SwitchCode", 1, 0, 1);
            var noteCode = Code("NoteCode", 1, -1, 1);
            var welcome = Message("Welcome", 4f, "Welcome. John's badge opens the exit; the lava will not wait.");
            var gridHint = Message("GridHint", 3.5f, "The grid wants the middle row's right half lit.");
            var johnThanks = Message("JohnThanks", 3f, "John here: you found my badge. The exit is yours.");
            // With no clip, the asset is named HelpText and carries text only.
            var doorLocked = Message(null, 0, "The exit needs John's badge.");
            var (wood, highlight, off, lit, green) = (Look("Wood"), Look("Highlight"), Look("Off"), Look("Lit"), Look("Green"));
            var (cellOff, cellOffSelected, cellOn, cellOnSelected) = (Look("CellOff"), Look("CellOffSelected"), Look("CellOn"), Look("CellOnSelected"));
            // At 44100 samples a second, 0.5 s gives 22050 samples, and the stub AudioClip turns
            // that back into a length of 0.5.
            var (noteUpClip, noteDownClip, endClip) = (Clip("NoteUpClip", 0.5f), Clip("NoteDownClip", 0.5f), Clip("EndOfMessagesClip", 0.5f));

            Host.Register("MainGame", () =>
            {
                // Camera.main looks for an enabled camera tagged MainCamera, and Player.Do needs
                // that camera for look and goto.
                new GameObject("MainCamera") { tag = "MainCamera" }.AddComponent<Camera>();
                // RaiseEventOnEnter on LavaRoom is given Player as its targetTag, and Player.Do's
                // goto moves this object.
                new GameObject("Player") { tag = "Player" }.AddComponent<Collider>().size = new Vector3(0.5f, 1.8f, 0.5f);
                new GameObject("Spawn");
                // Priority 5 is above the puzzle cameras' 0, so Player.LiveCamera reports
                // PlayerCam until something gives a puzzle camera a higher priority.
                Add<CinemachineVirtualCamera>(new GameObject("PlayerCam")).Priority = 5;
                var ui = new GameObject("HUD");
                var document = ui.AddComponent<UIDocument>();
                document.visualTreeAsset = hud;
                var gameManager = Add<GameManager>(ui, ("victoryTime", VictoryTime), ("uiDocument", document),
                    ("_hasBobBadge", hasBobBadge), ("_hasJohnBadge", hasJohnBadge));
                Add<DialogManager>(ui, ("uiDocument", document), ("phoneMessageEventChanel", phoneChannel), ("helpMessageEventChanel", helpChannel));
                Add<SelectionManager>(new GameObject("Selection"), ("interactableLayer", (LayerMask)(1 << InteractableLayer)),
                    ("distance", distance), ("inputReader", inputReader));

                // Counts the usables within one build, and each Usable call advances it.
                int slot = 0;
                GameObject Usable(string name)
                {
                    // Slots sit 30 degrees apart with a 15-degree offset on a circle of radius 2,
                    // so slot 0 gives angle π/12 and a position of about (0.52, 0, 1.93). The
                    // twelve usables below fill the twelve slots, the last at 345 degrees.
                    float angle = (slot++ + 0.5f) * MathF.PI / 6;
                    var usable = new GameObject(name) { layer = InteractableLayer };
                    usable.transform.position = new Vector3(2 * MathF.Sin(angle), 0, 2 * MathF.Cos(angle));
                    var renderer = usable.AddComponent<Renderer>();
                    renderer.material = wood;
                    // This box gives the selection raycast something to hit, and Highlight gets
                    // this one renderer.
                    usable.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
                    Add<Highlight>(usable, ("highlightMaterial", highlight), ("renderers", new List<Renderer> { renderer }));
                    return usable;
                }
                Renderer Light(string name)
                {
                    var light = new GameObject(name).AddComponent<Renderer>();
                    light.material = off;
                    return light;
                }
                AudioSource Speaker(string name, AudioClip clip)
                {
                    var speaker = new GameObject(name).AddComponent<AudioSource>();
                    speaker.clip = clip;
                    return speaker;
                }
                CinemachineVirtualCamera PuzzleCamera(string name)
                {
                    var vcam = new GameObject(name).AddComponent<CinemachineVirtualCamera>();
                    // Priority 0 is below PlayerCam's 5, so a puzzle camera is not live at the
                    // start.
                    vcam.Priority = 0;
                    return vcam;
                }

                var (phoneLight, switchLight, gridLight) = (Light("PhoneLight"), Light("SwitchLight"), Light("GridLight"));
                var (upSpeaker, downSpeaker, phoneBeep) = (Speaker("UpSpeaker", noteUpClip), Speaker("DownSpeaker", noteDownClip), Speaker("PhoneBeep", endClip));
                var target = new GameObject("LavaTarget");
                // The target sits 5 units above the LavaRoom centre, and the lava starts 30 units
                // further along z and 2 units lower.
                target.transform.position = new Vector3(0, 5, 10);
                var lavaObject = new GameObject("Lava");
                lavaObject.transform.position = new Vector3(0, -2, 40);
                var lava = lavaObject.AddComponent<LavaMovementComponent>();
                lava.targetTransform = target.transform;
                lava.maxSpeed = 0.25f;
                var zone = new GameObject("LavaRoom");
                zone.transform.position = new Vector3(0, 0, 10);
                var trigger = zone.AddComponent<Collider>();
                (trigger.size, trigger.isTrigger) = (new Vector3(4, 4, 4), true);
                Add<RaiseEventOnEnter>(zone, ("gameEvent", lavaRoomEntered), ("raiseJustOnce", true), ("targetTag", "Player"));

                var phone = Usable("Phone");
                // OnNoMoreMessage runs its two calls in order: the light goes off, then the beep
                // plays.
                Add<Phone>(phone, ("phoneMessageEventChanel", phoneChannel), ("audioSource", phone.AddComponent<AudioSource>()),
                    ("OnMessageReceive", Event(() => phoneLight.material = lit)), ("OnNoMoreMessage", Event(() => phoneLight.material = off, phoneBeep.Play)));
                // The Intercom, JohnBadge and DigitCode handlers below capture this component and
                // hand their messages to this phone.
                var phoneBox = phone.GetComponent<Phone>();
                Add<Acion>(Usable("Intercom"), ("OnEventRaised", Event(() => phoneBox.ReceiveMessage(welcome))));
                Add<SimpleButton>(Usable("NoteButton"), ("eventToRaise", noteUp));
                Add<MultiEventButton>(Usable("NoteLever"), ("eventsToRaise", new[] { noteDown, noteUp }));
                Add<TakeObject>(Usable("BobBadge"), ("eventToRaise", bobTaken));
                var johnBadge = Usable("JohnBadge");
                Add<TakeObject>(johnBadge, ("eventToRaise", johnTaken));
                // JohnBadge carries both TakeObject and Acion, and the Acion hands John's thanks
                // to the phone.
                Add<Acion>(johnBadge, ("OnEventRaised", Event(() => phoneBox.ReceiveMessage(johnThanks))));
                var exit = Usable("ExitDoor").AddComponent<UseObject>();
                (exit.hasObject, exit.missingObjectMessage, exit.dialogEvent, exit.successEvent) = (hasJohnBadge, doorLocked, helpChannel, exitOpened);
                for (int i = 0; i < 3; i++)
                {
                    var lever = Usable("Switch" + i);
                    // Switch i gets index i into SwitchCode's three entries and its own
                    // TextMeshPro.
                    Add<Switch>(lever, ("associateCodeSystem", switchCode), ("associateCodeIndex", i), ("text", lever.AddComponent<TextMeshPro>()));
                }
                var digits = Enumerable.Range(0, 4).Select(i => new GameObject("Digit" + i).AddComponent<TextMeshPro>()).ToArray();
                // Each digit starts with the text 0 before DigitPad takes it.
                Array.ForEach(digits, d => d.text = "0");
                Add<Digitcode>(Usable("DigitPad"), ("vcam", PuzzleCamera("DigitCam")), ("inputReader", inputReader),
                    ("_gameStateManager", gameState), ("digitsText", digits), ("code", digitCode));
                var cells = Enumerable.Range(0, 9).Select(i => new GameObject("Cell" + i).AddComponent<Renderer>()).ToArray();
                Add<GridPuzzle>(Usable("GridPanel"), ("vcam", PuzzleCamera("GridCam")), ("inputReader", inputReader),
                    ("_gameStateManager", gameState), ("buttonsRenderer", cells), ("code", gridCode), ("inactiveMaterial", cellOff),
                    ("hightlightInactiveMaterial", cellOffSelected), ("activeMaterial", cellOn), ("hightlightActiveMaterial", cellOnSelected));
                // NotePuzzle listens to the same two channels that the NoteButton, NoteLever and
                // speakers use.
                Add<EventSuitePuzzle>(new GameObject("NotePuzzle"), ("code", noteCode), ("up", noteUp), ("down", noteDown));
                new GameObject("Alarm").AddComponent<Alarm>();
                Add<LevelDebug>(new GameObject("LevelDebug"), ("codesToByPass", new[] { digitCode, gridCode, switchCode, noteCode }));

                var wiring = new GameObject("Wiring");
                // Each call adds one more listener component to Wiring, so all the wiring lives on
                // that object.
                void Listen(VoidEventChannelSO channel, UnityAction call) => Add<VoidEventListener>(wiring, ("_channel", channel), ("OnEventRaised", Event(call)));
                void Solved(CodeSO code, UnityAction call) => Add<CodeEventListener>(wiring, ("_code", code), ("OnCombinationSuccess", Event(call)));
                Listen(bobTaken, gameManager.TakeBobBadge);
                Listen(johnTaken, gameManager.TakeJohnBadge);
                Listen(exitOpened, gameManager.Victory);
                Listen(noteUp, upSpeaker.Play);
                Listen(noteDown, downSpeaker.Play);
                Listen(lavaRoomEntered, lava.Play);
                Solved(switchCode, () => switchLight.material = green);
                Solved(gridCode, () => gridLight.material = green);
                Solved(digitCode, () => phoneBox.ReceiveMessage(gridHint));
                Solved(noteCode, () => lava.TheEnd(3));
            });
        }

        private static T Asset<T>(string name, params (string, object)[] fields) where T : ScriptableObject
        {
            var asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            return Host.Set(asset, fields);
        }

        /// <summary>
        /// AddComponent runs first, then the fields are set; Host.LoadPending wakes the components
        /// collected during a build only after the builder returns, so these values are in place
        /// before Awake.
        /// </summary>
        private static T Add<T>(GameObject owner, params (string, object)[] fields) where T : Component, new()
        {
            return Host.Set(owner.AddComponent<T>(), fields);
        }

        private static VoidEventChannelSO Channel(string name) => Asset<VoidEventChannelSO>(name);

        private static CodeSO Code(string name, params int[] answer)
        {
            // The current combination starts as zeros of the answer's length, for example four
            // zeros for DigitCode.
            return Asset<CodeSO>(name, ("rightCombination", answer), ("currentCombination", new int[answer.Length]));
        }

        private static AudioMessage Message(string clip, float seconds, string text)
        {
            var message = Asset<AudioMessage>(clip ?? "HelpText");
            (message.audioMessage, message.textMessage) = (clip == null ? null : Clip(clip, seconds), text);
            return message;
        }

        /// <summary>
        /// The clip is mono at 44100 Hz, so 3.5 s for GridHint becomes 154350 samples, with the int
        /// cast truncating any fraction.
        /// </summary>
        private static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

        private static Material Look(string name) => new() { name = name };

        private static UnityEvent Event(params UnityAction[] calls)
        {
            var unityEvent = new UnityEvent();
            // Listeners are added in array order, and UnityEvent.Invoke calls them in that order.
            Array.ForEach(calls, unityEvent.AddListener);
            return unityEvent;
        }
    }
}
