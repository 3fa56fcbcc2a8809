// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredInt: a plain int wrapper, not obscured.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        /// <summary>
        /// Serialized plain; the library stores an encrypted int.
        /// </summary>
        [SerializeField] private int value;

        public ObscuredInt(int value) { this.value = value; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt obscured) { return obscured.value; }

        public override string ToString() { return value.ToString(); }
    }
}
