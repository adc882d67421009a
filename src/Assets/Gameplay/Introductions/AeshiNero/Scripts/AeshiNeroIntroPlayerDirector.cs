/*
 * Specialises the intro director for the AeshiNero boss. It picks three character sheets for the
 * intro, passes them to the car animation as an extra timeline step, and reveals the boss by
 * making it exit the sand at its current node on the tactic map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rentetor.MetalSlug.Bosses.AeshiNero;
using Rentetor.MetalSlug.Campaigns;
using Rentetor.MetalSlug.Missions;
using Rentetor.Tools.FSM;
using Rentetor.Tools.Audio;
using Rentetor.Helpers.Coroutines;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using Rentetor.MetalSlug.Characters;
using Rentetor.MetalSlug.TacticMap;
using Rentetor.Tools.GUI;
using Rentetor.Tools.Inputs;
using Rentetor.Tools;
using UnityEngine.InputSystem;
using Pathfinding;

namespace Rentetor.MetalSlug.Introductions
{
    public class AeshiNeroIntroPlayerDirector : IntroPlayerDirector<AeshiNeroInstance>
    {
        [SerializeField] private CampaignSelectionCarAnimation _car;
        /// <summary>
        /// Outside forced debug play, the first collected party sheet becomes the lead and the rest
        /// are ordered by the car's Sort before being added, so units receives three entries.
        /// </summary>
        protected override void FillPlayerSheets(List<CharacterSheet> units)
        {
            if (DebugForcePlay)
            {
                base.FillPlayerSheets(units);
                return;
            }

            using (PoolableList<CharacterSheet>.Pool(out List<CharacterSheet> sheets))
            {
                foreach (var instance in _playerParty.Instances) sheets.AddNotNullNoDuplicate(instance?.Sheet);
                var selected = sheets.RemoveAtAndGet(0);

                _car.Sort(sheets);

                units.Add(selected);
                units.Add(sheets.SafeGet(0));
                units.Add(sheets.SafeGet(1));
            }
        }

        protected override IEnumerator AdditionalPlayTimeline(List<CharacterSheet> units)
        {
            // Reads indices 0 to 2, which the override of FillPlayerSheets above fills.
            yield return _car.ANIntroPlayMove(units[0], units[1], units[2]).StartCoroutine();
        }

        protected override IEnumerator RevealBoss()
        {
            yield return _bossInstance.ExitSand(_flow.TacticMap, _bossInstance.CurrentNode, true);
        }
    }
}
