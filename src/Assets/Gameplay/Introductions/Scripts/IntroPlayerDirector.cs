/*
 * Base class for intro cinematics. TryPlay runs Play only when the subclass's condition holds, and
 * ForcePlay runs it regardless while DebugForcePlay is set. SkipCinematicsSetUpGameplay
 * fast-forwards an intro that is already running, behind a black screen.
 */
using System.Collections;
using System.Collections.Generic;
using Rentetor.Helpers.Coroutines;
using Rentetor.MetalSlug.Bosses;
using Rentetor.MetalSlug.Campaigns;
using Rentetor.MetalSlug.Characters;
using Rentetor.MetalSlug.TacticMap;
using Rentetor.Tools;
using Rentetor.Tools.Audio;
using Rentetor.Tools.GUI;
using Rentetor.Tools.Inputs;
using UnityEngine;
using Values;

namespace Rentetor.MetalSlug.Introductions
{
    public abstract class IntroPlayerDirector : MonoBehaviour
    {
        [SerializeField] protected AudioPlayer _audioPlayer;
        [SerializeField] protected BossAudioProvider _audioProvider;
        [SerializeField] protected float _audioDelay;
        [SerializeField] private FloatValueRef _skipTimeScale = 100f;
        
        protected bool DebugForcePlay { get; set; }
        protected IAudioEventPlayer AudioEventPlayer { get; set; }

        internal IEnumerator TryPlay()
        {
            // Returns null instead of an empty routine when the condition fails, so callers get
            // null whenever the intro should not play.
            if (ConditionToPlay()) return Play();
            return null;
        }

        internal IEnumerator ForcePlay()
        {
            // The flag is cleared only after Play completes, so subclass code can read it for the
            // whole playback.
            DebugForcePlay = true;
            yield return Play();
            DebugForcePlay = false;
        }

        protected abstract bool ConditionToPlay();

        protected abstract IEnumerator Play();

        public IEnumerator SkipCinematicsSetUpGameplay(WaitForRentetorCoroutine routine)
        {
            yield return BlackScreen.Fade(true);

            _audioPlayer
                .SafeStop(AudioEventPlayer);

            AudioEventPlayer = null;

            // With instant room reveal forced and the audio player locked, the remaining intro
            // runs silently at the raised time scale (100 by default) and finishes almost at once.
            using (TacticMapRoom.ForceInstantRevealScope())
            using (_audioPlayer.LockScope())
            {
                OnSkip();
                Time.timeScale = _skipTimeScale;

                // Waits on the intro routine that is already running rather than a new one, so its
                // remaining steps still execute before timeScale returns to 1 and the screen fades
                // back in.
                yield return routine;

                Time.timeScale = 1f;
            }

            yield return BlackScreen.Fade(false);
        }

        protected abstract void OnSkip();
    }
}
