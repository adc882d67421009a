/*
 * Adapts the boss intro for DragonNosuke. During setup, the first room is hidden, the intro view
 * is dressed and shown, and the tactic map skybox is switched off. Behind a black screen, the
 * first room is shown and focused, the gameplay boss is hidden and the skybox comes back on. The
 * screen then fades in and the room's vehicles are revealed.
 */
using System.Collections;
using System.Collections.Generic;
using Rentetor.MetalSlug.Bosses.DragonNosuke;
using Rentetor.MetalSlug.Characters;
using Rentetor.MetalSlug.LevelBuilding;
using Rentetor.MetalSlug.Pathfinding;
using Rentetor.MetalSlug.TacticMap;
using Rentetor.Tools;
using Rentetor.Tools.GUI;
using UnityEngine;

namespace Rentetor.MetalSlug.Introductions
{
    public class DragonNosukeIntroPlayerDirector : IntroPlayerDirector<DragonNosukeInstance>
    {
        [SerializeField] private DragonNosukeInstanceView _dragonNosuke;
        [SerializeField] private BossSheet _bossSheet;

        private MetalSlug.TacticMap.Cameras.TacticMapSkybox _mainSkybox;

        protected override void FillPlayerSheets(List<CharacterSheet> units)
        {
            base.FillPlayerSheets(units);
        }

        protected override IEnumerator AdditionalSetup()
        {
            _firstRoom?.Hide();
            yield return _dragonNosuke.SetSheet(_bossSheet, EDirection.Left);
            _dragonNosuke.Show();

            // Only an active skybox in this object's root hierarchy is found; the reference is
            // kept so that PrepareTimelineToGameplay can turn it back on.
            _mainSkybox = transform.root.GetComponentInChildren<MetalSlug.TacticMap.Cameras.TacticMapSkybox>(false);
            _mainSkybox.SafeSetGameobjectActive(false);
        }

        protected override IEnumerator RevealBoss()
        {
            //Already show boss since gameplay room is at boss
            _firstRoom?.Show(true);
            yield break;
        }

        protected override IEnumerator PrepareTimelineToGameplay()
        {
            yield return BlackScreen.Fade(true);
            _firstRoom.Show(true);
            yield return _flow.FocusRoom(_firstRoom);

            _bossInstance.Hide();

            _mainSkybox.SafeSetGameobjectActive(true);
            _mainSkybox = null;
        }

        /// <summary>
        /// Replaces the base reveal: the room's units are not revealed here, only its vehicles
        /// after the fade-in.
        /// </summary>
        protected override IEnumerator RevealGameplay()
        {
            yield return BlackScreen.Fade(false);
            yield return _firstRoom.RevealVehicles();
        }
    }
}
