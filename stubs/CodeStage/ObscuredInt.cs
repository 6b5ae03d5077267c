// Stand-in for the CodeStage Anti-Cheat Toolkit: plain value holders, no encryption.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        private int value;

        private ObscuredInt(int value) { this.value = value; }

        public static void SetNewCryptoKey(int newKey) { }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.value; }

        public static ObscuredInt operator ++(ObscuredInt a) { return new ObscuredInt(a.value + 1); }
        public static ObscuredInt operator --(ObscuredInt a) { return new ObscuredInt(a.value - 1); }

        public override bool Equals(object obj) { return obj is ObscuredInt o && o.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }

        public override string ToString() { return value.ToString(); }
    }
}
