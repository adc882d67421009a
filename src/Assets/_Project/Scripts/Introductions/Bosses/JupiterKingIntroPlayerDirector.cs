/*
 * Plays the JupiterKing intro through the controller's first phase instead of a timeline. After P1
 * initializes, the screen fades in and part one plays. An announcement object is then shown for
 * _announcementDuration seconds, and part two plays. The intro plays whenever the selected mission
 * is the boss mission, with no party check, and a skip goes to P1.
 */
using System.Collections;
using System.Collections.Generic;
using Rentetor.Helpers.Coroutines;
using Rentetor.MetalSlug.Bosses.JupiterKing;
using Rentetor.MetalSlug.Characters;
using Rentetor.MetalSlug.LevelBuilding;
using Rentetor.MetalSlug.Missions;
using Rentetor.MetalSlug.Pathfinding;
using Rentetor.MetalSlug.TacticMap;
using Rentetor.MetalSlug.TacticMap.Cameras;
using Rentetor.Tools;
using Rentetor.Tools.GUI;
using UnityEngine;
using UnityEngine.Playables;

namespace Rentetor.MetalSlug.Introductions
{
    public class JupiterKingIntroPlayerDirector : IntroPlayerDirector
    {
        [SerializeField] private MissionSheetReference _selectedMission;
        [SerializeField] private MissionSheet _bossMission;
        [SerializeField] private JupiterKingController _controller;
        [SerializeField] private float _announcementDuration = .1f;
        [SerializeField] private GameObject _announcementRoot;

        protected override bool ConditionToPlay()
        {
            return _bossMission.IsNotNull() && _bossMission == _selectedMission.SafeGetObject();
        }

        protected override IEnumerator Play()
        {
            yield return _controller.P1.Init();
            yield return BlackScreen.Fade(false);
            yield return _controller.P1.IntroPart1();
            // With a duration of 0.1, the announcement stays active for 0.1 s between the two
            // parts.
            _announcementRoot.SafeSetActive(true);
            yield return new RentetorWaitForSeconds(_announcementDuration);
            _announcementRoot.SafeSetActive(false);
            yield return _controller.P1.IntroPart2();
        }

        protected override void OnSkip()
        {
            _controller.P1.OnSkipIntro();
        }
    }
}
