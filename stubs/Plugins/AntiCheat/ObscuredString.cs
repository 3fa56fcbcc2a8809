// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredString: a plain string wrapper, not obscured.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredString
    {
        /// <summary>
        /// Serialized plain; the library keeps the string encrypted.
        /// </summary>
        [SerializeField] private string value;

        public ObscuredString(string value) { this.value = value; }

        public static implicit operator ObscuredString(string value) { return new ObscuredString(value); }
        public static implicit operator string(ObscuredString obscured) { return obscured.value; }
    }
}
