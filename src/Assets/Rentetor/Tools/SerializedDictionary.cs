/*
 * Key/value pairs kept in a list and searched in order, usable as a serialized dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.Tools
{
    [Serializable]
    public class Pair<TKey, TValue>
    {
        public TKey Key;
        public TValue Value;
    }

    [Serializable]
    public class SerializedDictionary<TKey, TValue, TPair> where TPair : Pair<TKey, TValue>
    {
        [SerializeField] private List<TPair> _pairs = new();

        public bool TryGetValue(TKey key, out TValue value)
        {
            // object.Equals compares keys, so null matches a null key; with duplicate keys the
            // first pair wins.
            var pair = _pairs.Find(p => Equals(p.Key, key));
            value = pair != null ? pair.Value : default;
            return pair != null;
        }
    }
}
