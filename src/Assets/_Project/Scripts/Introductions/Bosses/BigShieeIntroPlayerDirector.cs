/*
 * Adapts the boss intro for BigShiee and skips puppet setup, the extra timeline step and the
 * separate boss reveal. The boss sheet is loaded through Addressables to dress and show the intro
 * view. After the timeline, the screen fades to black while the first room and the gameplay boss
 * are shown. It then fades back in while the controller's arrival routine plays. The loaded sheet
 * is kept until the component is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using Rentetor.Helpers.Coroutines;
using Rentetor.MetalSlug.Bosses.BigShiee;
using Rentetor.MetalSlug.Characters;
using Rentetor.MetalSlug.LevelBuilding;
using Rentetor.MetalSlug.Pathfinding;
using Rentetor.MetalSlug.TacticMap;
using Rentetor.Tools;
using Rentetor.Tools.GUI;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Rentetor.MetalSlug.Introductions
{
    public class BigShieeIntroPlayerDirector : IntroPlayerDirector<BigShieeInstance>
    {
        [SerializeField] private BigShieeInstanceView _bigShiee;
        [SerializeField] private AssetReferenceT<BossSheet> _bossSheetRef;
        [SerializeField] private float _delayAfterStartArrival = .1f;
        [SerializeField] private BigShieeController _controller;

        private void OnDisable()
        {
            ReleaseBossSheet();
        }

        /// <summary>
        /// Releases only when a load handle exists, so disabling before any load does not call
        /// ReleaseAsset.
        /// </summary>
        private void ReleaseBossSheet()
        {
            if (_bossSheetRef.OperationHandle.IsValid())
                _bossSheetRef.ReleaseAsset();
        }

        /// <summary>
        /// The load is awaited before Asset is read; the first room is hidden so that only the
        /// intro view shows.
        /// </summary>
        protected override IEnumerator AdditionalSetup()
        {
            yield return _bossSheetRef.LoadAssetAsync();
            _firstRoom?.Hide();
            yield return _bigShiee.SetSheet(_bossSheetRef.Asset as BossSheet, EDirection.Left);
            _bigShiee.Show();
        }

        protected override IEnumerator PrepareTimeline(List<CharacterSheet> units)
        {
            //Already prepared by Intro since no gameplay room yet
            return null;
        }

        protected override IEnumerator AdditionalPlayTimeline(List<CharacterSheet> units)
        {
            //Already played by Intro
            return null;
        }

        protected override IEnumerator RevealBoss()
        {
            //Already revealed since no gameplay room
            return null;
        }

        /// <summary>
        /// Runs behind the black screen and shows the boss that PrepareGameplayRoom hid; it needs a
        /// first room and a boss, since both are used without null checks.
        /// </summary>
        protected override IEnumerator PrepareTimelineToGameplay()
        {
            yield return BlackScreen.Fade(true);
            _firstRoom.Show(true);
            _flow.FocusFirstRoomImmediate();

            _bossInstance.Show();
        }

        protected override IEnumerator RevealGameplay()
        {
            // The camera goes back to the origin and its default bounds before focusing the first
            // room.
            _flow.Camera.FocusImmediate(Vector3.zero);
            _flow.Camera.ResetBounds();
            _flow.FocusFirstRoomImmediate();
            
            // Arrival starts first, the fade-in follows after _delayAfterStartArrival, and the
            // intro ends only when arrival finishes.
            var arrival = CoroutineHelper.StartCoroutine(_controller.ArrivalRoutine());
            yield return new RentetorWaitForSeconds(_delayAfterStartArrival);
            yield return BlackScreen.Fade(false);
            yield return arrival;
        }
    }
}
