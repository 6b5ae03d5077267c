// Stand-in for the CodeStage Anti-Cheat Toolkit: plain value holders, no encryption.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredFloat
    {
        private float value;

        private ObscuredFloat(float value) { this.value = value; }

        public static void SetNewCryptoKey(int newKey) { }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.value; }

        public static ObscuredFloat operator --(ObscuredFloat a) { return new ObscuredFloat(a.value - 1f); }

        public override bool Equals(object obj) { return obj is ObscuredFloat o && o.value.Equals(value); }
        public override int GetHashCode() { return value.GetHashCode(); }

        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
    }
}
