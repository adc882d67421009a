/*
 * Tracks audio playback as state only. Each accepted SafePlay adds a PlayingAudioEvent to Events,
 * and a coroutine turns it from Delayed to Playing after the delay; stop, pause and resume only
 * set its state. Any open LockScope makes SafePlay refuse and return null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rentetor.Helpers.Coroutines;
using UnityEngine;

namespace Rentetor.Tools.Audio
{
    public enum EAudioState
    {
        Delayed,
        Playing,
        Paused,
        Stopped,
    }

    public class AudioPlayer : MonoBehaviour
    {
        private int _locks;

        public List<PlayingAudioEvent> Events { get; } = new();

        public IAudioEventPlayer SafePlay(AudioEvent audioEvent, float delay)
        {
            if (audioEvent == null || _locks > 0) return null;
            // New entries start Delayed, the enum's first value.
            var player = new PlayingAudioEvent { Event = audioEvent };
            Events.Add(player);
            // StartAfter promotes only an entry still Delayed, so a stop or pause during the delay
            // is kept.
            StartCoroutine(player.StartAfter(delay));
            return player;
        }

        public void SafeStop(IAudioEventPlayer player)
        {
            if (player is PlayingAudioEvent playing) playing.State = EAudioState.Stopped;
        }

        public IDisposable LockScope()
        {
            _locks++;
            return new DisposableAction(() => _locks--);
        }

        public void PlayMusic(AudioEvent music, bool loop)
        {
            // Delayed or Paused entries of the same event don't count, so the event gets a second
            // entry.
            if (Events.Exists(played => played.Event == music && played.State == EAudioState.Playing) is false)
                SafePlay(music, 0f);
        }
    }

    public interface IAudioEventPlayer
    {
        void Pause();
        void Resume();
    }

    public class PlayingAudioEvent : IAudioEventPlayer
    {
        public AudioEvent Event;
        public EAudioState State;

        internal IEnumerator StartAfter(float delay)
        {
            yield return new RentetorWaitForSeconds(delay);
            if (State == EAudioState.Delayed) State = EAudioState.Playing;
        }

        public void Pause() => State = EAudioState.Paused;
        public void Resume() => State = EAudioState.Playing;
    }
}
