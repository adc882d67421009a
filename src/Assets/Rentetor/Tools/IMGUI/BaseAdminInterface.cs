/*
 * Admin panel base: OnGUI draws the tool with window id 0 only while CanBeActivated holds, and Run
 * starts a routine on this component.
 */
using System.Collections;
using UnityEngine;

namespace Rentetor.Tools.IMGUI
{
    public abstract class BaseAdminInterface : MonoBehaviour
    {
        public virtual bool CanBeActivated => true;

        protected abstract void DrawTool(int windowID);

        protected void Run(IEnumerator routine) => StartCoroutine(routine);

        protected void OnGUI()
        {
            if (CanBeActivated) DrawTool(0);
        }
    }
}
