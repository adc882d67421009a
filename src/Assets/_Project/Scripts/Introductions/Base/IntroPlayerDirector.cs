/*
 * Runs a scripted boss intro as one coroutine. It hides the map's boss and the first revealed
 * room's units, dresses three timeline puppet units from the player party, and switches from the
 * gameplay camera to the intro camera and root. It then plays a PlayableDirector timeline under a
 * black-screen fade-in, hands the puppets' places to the real party units, and returns to the
 * gameplay camera to reveal the room. Subclasses hook in through virtual steps that Play calls in
 * a fixed order. _bossInstance and _firstRoom are filled at the start of Play, shared with those
 * hooks, and reset by Clear at the end.
 */
using System.Collections;
using System.Collections.Generic;
using Rentetor.Helpers.Coroutines;
using Rentetor.MetalSlug.Bosses.Annoncement;
using Rentetor.MetalSlug.Characters;
using Rentetor.MetalSlug.LevelBuilding;
using Rentetor.MetalSlug.Missions;
using Rentetor.MetalSlug.TacticMap;
using Rentetor.MetalSlug.TacticMap.Cameras;
using Rentetor.MetalSlug.TacticMap.Flow;
using Rentetor.Rendering;
using Rentetor.Tools;
using Rentetor.Tools.Audio;
using Rentetor.Tools.GUI;
using Rentetor.Tools.References;
using UnityEngine;
using UnityEngine.Playables;

namespace Rentetor.MetalSlug.Introductions
{
    /// <summary>
    /// <para> Handle all the flow of a boss intro. </para>
    /// <para> Handling of single-use :
    /// the vanilla game only has a single intro per boss (there's no extra mission and no replay),
    /// so this <see cref="IntroPlayerDirector"/> pattern only solve such use case.</para>
    /// </summary>
    public abstract class IntroPlayerDirector<T> : IntroPlayerDirector
        where T : BossInstance
    {
        /// <summary>
        /// Seconds the timeline runs under the black screen before the fade-out starts; from then
        /// on the fade and the timeline overlap.
        /// </summary>
        [SerializeField] private float _delayBeforeBlackScreenFadeOut = .1f;
        [SerializeField] private float _timeBeforeTimelineEndToInitializeGameplayUnits = .1f;
        /// <summary>
        /// When false, PreparePlayerUnits returns at once, so the party units never take over the
        /// puppets' positions.
        /// </summary>
        [SerializeField] private bool _mimicPlayerUnits = true;
        /// <summary>
        /// Number of frames the camera's CameraProcessor stays disabled during the gameplay reveal;
        /// zero re-enables it at once.
        /// </summary>
        [SerializeField] private int _cameraProcessorBugFramesSkip = 10;

        [SerializeField] private MissionSheetReference _selectedMission;
        [SerializeField] private MissionSheet _bossMission;
        [SerializeField] protected CharacterParty _playerParty;
        [SerializeField] protected TacticMapFlowManager _flow;
        [SerializeField]
        private GameObject _root;
        [SerializeField]
        private PlayableDirector _playable;
        [SerializeField]
        private Room[] _rooms;
        [SerializeField] private GameObject _introCamera;

        /// <summary>
        /// SetupTimelineUnits reads indices 0 to 2, so this list needs at least three entries,
        /// matched by index to party slots.
        /// </summary>
        [SerializeField] private List<CharacterInstance> _timelineUnits;

        protected T _bossInstance;
        /// <summary>
        /// Null when the map or its revealed-rooms context is missing.
        /// </summary>
        protected TacticMapRoom _firstRoom;
        
        protected UnityEngine.Camera MainCamera => _flow.Camera?.Camera;

        /// <summary>
        /// Plays only when the party has instances, and the boss mission is set and is the very
        /// object the selected mission reference holds.
        /// </summary>
        protected override bool ConditionToPlay()
        {
            if (_playerParty.Instances.IsNullOrEmpty())
                return false;
            return _bossMission.IsNotNull() && _bossMission == _selectedMission.SafeGetObject();
        }

        protected override IEnumerator Play()
        {
            // The pooled sheet list lives for the whole intro and is returned when the using block
            // ends, after Clear.
            using (PoolableList<CharacterSheet>.Pool(out var units))
            {
                //Prepare event dependent game state
                PrepareGameplayRoom();
                yield return PrepareTimeline(units);
                yield return AdditionalSetup();

                Show(true);
                yield return BeforeStart();
                yield return StartAudio();
                // The timeline runs as its own coroutine so the black screen can fade while it
                // plays; with a delay of 0.1 the fade starts 0.1 s into the timeline.
                var timeline = CoroutineHelper.StartCoroutine(PlayTimeline(units));
                yield return new RentetorWaitForSeconds(_delayBeforeBlackScreenFadeOut);
                yield return BlackScreen.Fade(false);
                yield return timeline;

                yield return PrepareTimelineToGameplay();
                Show(false);
                // The frame-skipping camera routine runs in parallel with RevealGameplay, and both
                // are awaited before Clear.
                var cameraProcessor = CoroutineHelper.StartCoroutine(CameraProcessorBugWorkaround());
                yield return RevealGameplay();
                yield return cameraProcessor;
                Clear();
            }
        }

        /// <summary>
        /// Hides the boss and the first room's units so that only the timeline puppets are seen;
        /// RevealGameplay shows the units again.
        /// </summary>
        private void PrepareGameplayRoom()
        {
            _flow.TacticMap.TryGetBoss(out _bossInstance);
            _firstRoom = _flow.TacticMap?.RevealedRoomsContext?.RevealedRooms.SafeGet(0);
            _bossInstance?.Hide();
            _firstRoom?.HideUnits();
        }

        protected virtual IEnumerator PrepareTimeline(List<CharacterSheet> units)
        {
            FillPlayerSheets(units);
            yield return SetupTimelineUnits(units);
        }

        /// <summary>
        /// Adds three entries in slot order, so units[i] pairs with _timelineUnits[i]; an empty
        /// slot adds null.
        /// </summary>
        protected virtual void FillPlayerSheets(List<CharacterSheet> units)
        {
            for (var i = 0; i < 3; i++)
            {
                var sheet = _playerParty.GetValue.SafeGet(i)?.character;
                units.Add(sheet);
            }
        }

        private IEnumerator SetupTimelineUnits(List<CharacterSheet> units)
        {
            for (var i = 0; i < 3; i++)
                yield return InitTimelineUnit(_timelineUnits[i], units[i]);
        }

        /// <summary>
        /// Applies the sheet to the puppet and copies the weapon of the first living party unit
        /// with that sheet, if any. It then reveals the puppet; the pooled list is disposed when
        /// the block ends.
        /// </summary>
        private IEnumerator InitTimelineUnit(CharacterInstance unit, CharacterSheet sheet)
        {
            using (_playerParty.PoolUnitsAliveWithSheet(sheet, out var fittingUnitList))
            {
                yield return unit.SetSheet(sheet);
                if (fittingUnitList.TryGet(0, out var playerUnit) is true)
                {
                    unit.SetWeapon(playerUnit.EquippedWeapon);
                }
                unit.View.Reveal();
            }
        }

        /// Additional setup while in Tactic Map:
        /// make a boss appear with an animation in the arena
        protected virtual IEnumerator AdditionalSetup()
        {
            return null;
        }

        /// <summary>
        /// True switches to the intro camera and root and turns the main camera off; false reverses
        /// this. Before switching back, the flow camera is focused where the intro camera stands.
        /// </summary>
        private void Show(bool toggle)
        {
            if (toggle is false)
                _flow.Camera?.FocusImmediate(_introCamera.transform.position);
            _introCamera.SafeSetActive(toggle);
            MainCamera.SafeSetGameobjectActive(!toggle);
            _root.SafeSetActive(toggle);
            if (toggle)
            {
                foreach (var room in _rooms)
                    room.SetAlpha(1f);
            }
        }

        /// <summary>
        /// Waits one frame and then for tilemap shadow processing, so audio and the timeline start
        /// only after that processing ends.
        /// </summary>
        protected virtual IEnumerator BeforeStart()
        {
            yield return null;
            yield return OrthographicTilemapShadow.WaitForShadowProcessing();
        }

        /// <summary>
        /// AdditionalPlayTimeline runs alongside the director; PreparePlayerUnits and the lead time
        /// go to the completion wait, and this routine ends only after both have finished.
        /// </summary>
        private IEnumerator PlayTimeline(List<CharacterSheet> units)
        {
            var additionalAnim = CoroutineHelper.StartCoroutine(AdditionalPlayTimeline(units));
            _playable.Play();
            yield return _playable.WaitForCompletion(PreparePlayerUnits, _timeBeforeTimelineEndToInitializeGameplayUnits);

            yield return additionalAnim;
        }

        protected virtual IEnumerator AdditionalPlayTimeline(List<CharacterSheet> units)
        {
            return null;
        }

        /// <summary>
        /// Assigning null to IntroAnnoncement.onPlay drops every handler on it, including the
        /// OnIntro added by StartAudio.
        /// </summary>
        private void Clear()
        {
            _bossInstance = null;
            _firstRoom = null;
            AudioEventPlayer = null;
            IntroAnnoncement.onPlay = null;
        }

        protected virtual IEnumerator PrepareTimelineToGameplay()
        {
            return null;
        }

        protected virtual IEnumerator RevealGameplay()
        {
            // This only creates the enumerator; an iterator override's body runs when it is
            // yielded, after the first room's units have finished revealing.
            var revealBoss = RevealBoss();

            yield return _firstRoom?.RevealUnits();
            yield return revealBoss;
        }

        protected virtual IEnumerator RevealBoss()
        {
            return null;
        }

        private void PreparePlayerUnits()
        {
            if (_mimicPlayerUnits is false)
                return;
            foreach (var timelineUnit in _timelineUnits)
                MimicTimelineUnit(timelineUnit);
        }

        /// <summary>
        /// Puts the party unit with the same sheet at the puppet's position, copies its animations,
        /// then shows it and hides the puppet. A puppet with no matching party unit stays visible.
        /// </summary>
        private void MimicTimelineUnit(CharacterInstance timelineUnit)
        {
            if (_playerParty.TryGetUnit(timelineUnit.Sheet, out var playerUnit) is false)
                return;
            
            playerUnit.SetPosition(timelineUnit.transform.position);
            playerUnit.CopyAnims(timelineUnit);
            playerUnit.View.Show();
            timelineUnit.View.Hide();
        }

        [LObsolete("Hack for Vertical Slice")]
        private IEnumerator CameraProcessorBugWorkaround()
        {
            var processor = _flow.Camera?.GetComponent<CameraProcessor>();
            processor.SafeSetEnabled(false);
            for (var i = 0; i < _cameraProcessorBugFramesSkip; i++)
                yield return null;
            processor.SafeSetEnabled(true);
        }

        /// <summary>
        /// Skips audio when no player is assigned or the provider has no event. A negative
        /// _audioDelay holds back the intro by its absolute value; for example, -0.5 waits 0.5 s
        /// before the timeline starts.
        /// </summary>
        private IEnumerator StartAudio()
        {
            if (_audioPlayer.IsNull() || !_audioProvider.TryGetEvent(out var audioEvent))
                yield break;

            AudioEventPlayer = _audioPlayer.SafePlay(audioEvent, _audioDelay);
            IntroAnnoncement.onPlay += OnIntro;
            if (_audioDelay < 0f)
                yield return new RentetorWaitForSeconds(-_audioDelay);
        }

        /// <summary>
        /// Pauses the audio while the intro announcement plays and resumes it afterwards; does
        /// nothing while no player is set.
        /// </summary>
        private void OnIntro(bool playingIntro)
        {
            //Pause in case of intro announcement play
            if (AudioEventPlayer == null)
                return;
            if (playingIntro)
                AudioEventPlayer.Pause();
            else
                AudioEventPlayer.Resume();
        }

        protected override void OnSkip()
        {
            // Nothing
        }

        #region Debug
        /// <summary>
        /// Stops any earlier debug run first, so only one debug playback is tracked at a time.
        /// </summary>
        private void DebugPlay()
        {
            DebugRoutine.SafeStopIfRunning();
            DebugRoutine = null;
            DebugRoutine = CoroutineHelper.StartCoroutine(ForcePlay());
        }

        private WaitForRentetorCoroutine DebugRoutine { get; set; }

        #endregion

        public enum PlayMode
        {
            OnAwake = 0,
            OnStart = 1,
            OnCallback = 2,
        }
    }
}
