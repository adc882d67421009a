/*
 * Admin tool with one button that force-plays the assigned intro director; it is offered only
 * while the tactic map holds the boss from _sheetRef.
 */
using Rentetor.Tools.IMGUI;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Rentetor.MetalSlug.TacticMap.Introductions
{
    public class AeshiNeroIntroAdminInterface : BaseAdminInterface
    {
        [SerializeField] 
        private Flow.TacticMapFlowManager _flow;
        [SerializeField] 
        private AssetReferenceT<LevelBuilding.BossSheet> _sheetRef;
        [SerializeField]
        private MetalSlug.Introductions.IntroPlayerDirector _director;

        public override bool CanBeActivated
        {
            get
            {
                // Each query loads the sheet synchronously and releases it right after the check,
                // so no reference is held between calls.
                var sheet = _sheetRef.LoadAssetAsync().WaitForCompletion();
                var value = _flow.TacticMap != null && _flow.TacticMap.HasBoss(sheet);
                _sheetRef.ReleaseAsset();
                return value;
            }
        }

        protected override void DrawTool(int windowID)
        {
            if (GUILayout.Button("Play Intro"))
            {
                Run(_director.ForcePlay());
            }
        }
    }
}
