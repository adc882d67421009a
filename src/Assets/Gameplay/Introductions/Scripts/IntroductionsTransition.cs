/*
 * Plays a mission-specific intro during a transition. The selected mission is looked up in a
 * serialized mission-to-prefab map, and the matching prefab is instantiated through Addressables.
 * Its IntroPlayerDirector is played, and the instance is released once the intro ends. A skip
 * input stays registered for the whole run. Pressing it while an intro is playing starts the
 * director's skip routine, which is kept in Interrupt. GetRun and the skip callback share Current,
 * Interrupt and CurrentIntro, and these are cleared after playback before music is ensured.
 */
using System;
using System.Collections;
using Rentetor.Helpers.Coroutines;
using Rentetor.MetalSlug.Missions;
using Rentetor.Tools;
using Rentetor.Tools.Audio;
using Rentetor.Tools.FSM;
using Rentetor.Tools.Inputs;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.InputSystem;
using UnityEngine.ResourceManagement.AsyncOperations;


namespace Rentetor.MetalSlug.Introductions
{
    public class IntroductionsTransition : TransitionView
    {
        [Serializable] private class MissionSheetIntroPlayerDirectorPair : Pair<MissionSheet, AssetReferenceGameObject> { }
        [Serializable] private class SerializedMissionSheetIntroPlayerDirectorDictionary : SerializedDictionary<MissionSheet, AssetReferenceGameObject, MissionSheetIntroPlayerDirectorPair> { }



        [SerializeField] private MissionSheetReference _selectedMission;
        [SerializeField] private InputActionValueRef _skipInput;

        [SerializeField] private Transform _introParent;
        [SerializeField] private SerializedMissionSheetIntroPlayerDirectorDictionary _introsRef;
        

        [SerializeField] private AudioPlayer _audioPlayer;
        [SerializeField] private AudioEventProvider _music;

        private Action<InputAction> _onSkipCallback;
        /// <summary>
        /// Lazily creates one delegate and caches it, so the same instance is reused when the input
        /// is registered and unregistered.
        /// </summary>
        private Action<InputAction> _onSkip
        {
            get
            {
                _onSkipCallback ??= OnSkipButton;
                return _onSkipCallback;
            }
        }

        private IntroPlayerDirector CurrentIntro { get; set; }
        private WaitForRentetorCoroutine Current { get; set; }
        private WaitForRentetorCoroutine Interrupt { get; set; }
        protected override IEnumerator GetRun()
        {
            Register(true);

            // Missions with no entry in the map go straight to unregistering the skip input.
            if (_introsRef.TryGetValue(_selectedMission.Object, out AssetReferenceGameObject introduction))
            {
                var asyncOperationHandle = introduction.InstantiateAsync(_introParent, false);
                yield return asyncOperationHandle;
                var introductionGo = asyncOperationHandle.Result;

                CurrentIntro = introductionGo.GetComponent<IntroPlayerDirector>();

                Current = CurrentIntro.TryPlay().StartCoroutine();
                yield return Current;
                // Interrupt stays null unless skip was pressed. Otherwise this waits for the skip
                // routine's fades to finish before releasing the instance.
                yield return Interrupt;

                introduction.ReleaseInstance(introductionGo);
                Current = null;
                Interrupt = null;
                CurrentIntro = null;

                EnsureMusicPlaying();
            }

            Register(false);
        }

        private void Register(bool toggle)
        {
            _skipInput.SafeRegisterPerform(_onSkip, toggle);
        }

        private void OnSkipButton(InputAction inputAction)
        {
            // Ignored before the intro starts and after cleanup, when Current is null.
            if (Current == null || CurrentIntro.IsNull()) return;
            Interrupt = CurrentIntro.SkipCinematicsSetUpGameplay(Current).StartCoroutine();
        }

        private void EnsureMusicPlaying()
        {
            // Music only plays when both the player and the provider are assigned and the provider
            // yields an event.
            if (_audioPlayer.IsNotNull() && _music.IsNotNull() && _music.TryGetEvent(out var evt))
            {
                _audioPlayer.PlayMusic(evt, true);
            }
        }
    }
}
