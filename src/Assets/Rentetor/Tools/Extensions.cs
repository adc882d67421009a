/*
 * Null-tolerant helpers for lists, collections and Unity objects, so callers can read or toggle
 * things that may be missing without writing the checks themselves. TryGet holds the range test,
 * and SafeGet builds on it.
 */
using System;
using System.Collections.Generic;
using Rentetor.Tools.References;
using UnityEngine;

namespace Rentetor.Tools
{
    public static class Extensions
    {
        /// <summary>
        /// The Equals(null) test also counts objects whose Equals claims equality with null, such
        /// as destroyed Unity objects, as null.
        /// </summary>
        public static bool IsNull(this object obj) => obj == null || obj.Equals(null);
        public static bool IsNotNull(this object obj) => obj.IsNull() is false;

        public static T SafeGet<T>(this IList<T> list, int index) => list.TryGet(index, out var item) ? item : default;

        public static bool TryGet<T>(this IList<T> list, int index, out T item)
        {
            var inRange = list != null && index >= 0 && index < list.Count;
            // A null list or an index outside 0..Count-1 gives default and false instead of
            // throwing.
            item = inRange ? list[index] : default;
            return inRange;
        }

        public static bool IsNullOrEmpty<T>(this ICollection<T> collection) => collection == null || collection.Count == 0;

        public static void AddNotNullNoDuplicate<T>(this IList<T> list, T item)
        {
            // Contains scans the list, so each add costs time linear in the list's length.
            if (item != null && list.Contains(item) is false) list.Add(item);
        }

        public static T RemoveAtAndGet<T>(this IList<T> list, int index)
        {
            // There is no range check here, unlike TryGet; the list's indexer decides what a bad
            // index does.
            var item = list[index];
            list.RemoveAt(index);
            return item;
        }

        public static void SafeSetActive(this GameObject gameObject, bool active) => gameObject?.SetActive(active);
        public static void SafeSetGameobjectActive(this Component component, bool active) => component?.gameObject.SetActive(active);

        public static void SafeSetEnabled(this Behaviour behaviour, bool enabled)
        {
            if (behaviour != null) behaviour.enabled = enabled;
        }

        public static T SafeGetObject<T>(this ObjectReference<T> reference) where T : UnityEngine.Object => reference?.Object;
    }

    public class LObsoleteAttribute : Attribute
    {
        public LObsoleteAttribute(string reason) { }
    }
}
