// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat: a plain float wrapper, not obscured.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredFloat
    {
        /// <summary>
        /// Serialized plain; the library serializes it encrypted.
        /// </summary>
        [SerializeField] private float value;

        public ObscuredFloat(float value) { this.value = value; }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat obscured) { return obscured.value; }
    }
}
