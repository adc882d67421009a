/*
 * Asset wrapping one InputAction, plus an extension that subscribes or unsubscribes a callback on
 * its performed event.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Rentetor.Tools.Inputs
{
    public class InputActionValueRef : ScriptableObject
    {
        [SerializeField] private InputAction _action;

        public InputAction Action => _action;
    }

    public static class InputActionValueRefExtensions
    {
        public static void SafeRegisterPerform(this InputActionValueRef reference, Action<InputAction> callback, bool register)
        {
            // As an extension it can be called on a null reference; a null reference or action is
            // ignored. Unsubscribing needs the same delegate that was subscribed.
            if (reference?.Action == null) return;
            if (register) reference.Action.performed += callback;
            else reference.Action.performed -= callback;
        }
    }
}
