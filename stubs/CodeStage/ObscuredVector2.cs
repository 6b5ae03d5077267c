// Stand-in for the CodeStage Anti-Cheat Toolkit: plain value holders, no encryption.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredVector2
    {
        private Vector2 value;

        private ObscuredVector2(Vector2 value) { this.value = value; }

        public static void SetNewCryptoKey(int newKey) { }

        public float x { get { return value.x; } }
        public float y { get { return value.y; } }

        public static implicit operator ObscuredVector2(Vector2 value) { return new ObscuredVector2(value); }
        public static implicit operator Vector2(ObscuredVector2 value) { return value.value; }

        public override string ToString() { return value.ToString(); }
    }
}
