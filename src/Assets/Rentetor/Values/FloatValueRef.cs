/*
 * Serialized float convertible to and from float implicitly; converting a null reference to float
 * throws NullReferenceException.
 */
using System;
using UnityEngine;

namespace Values
{
    [Serializable]
    public class FloatValueRef
    {
        [SerializeField] private float _value;

        public static implicit operator FloatValueRef(float value) => new() { _value = value };
        public static implicit operator float(FloatValueRef reference) => reference._value;
    }
}
