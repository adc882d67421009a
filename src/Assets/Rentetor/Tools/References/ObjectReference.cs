/*
 * Asset holding one settable reference to a Unity object of type T.
 */
using UnityEngine;

namespace Rentetor.Tools.References
{
    public class ObjectReference<T> : ScriptableObject where T : UnityEngine.Object
    {
        public T Object { get; set; }
    }
}
