// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredBool: a plain bool wrapper, not obscured.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredBool
    {
        /// <summary>
        /// Serialized raw here; the library saves an encrypted value.
        /// </summary>
        [SerializeField] private bool value;

        public ObscuredBool(bool value) { this.value = value; }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool obscured) { return obscured.value; }
    }
}
