// Stand-in for the CodeStage Anti-Cheat Toolkit: plain value holders, no encryption.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredBool
    {
        private bool value;

        private ObscuredBool(bool value) { this.value = value; }

        public static void SetNewCryptoKey(byte newKey) { }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.value; }

        public override bool Equals(object obj) { return obj is ObscuredBool o && o.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }

        public override string ToString() { return value.ToString(); }
    }
}
