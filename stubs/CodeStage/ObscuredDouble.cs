// Stand-in for the CodeStage Anti-Cheat Toolkit: plain value holders, no encryption.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredDouble : IComparable<ObscuredDouble>
    {
        private double value;

        private ObscuredDouble(double value) { this.value = value; }

        public static void SetNewCryptoKey(long newKey) { }

        public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble(value); }
        public static implicit operator double(ObscuredDouble value) { return value.value; }

        public override bool Equals(object obj) { return obj is ObscuredDouble o && o.value.Equals(value); }
        public override int GetHashCode() { return value.GetHashCode(); }
        // Sorting (OrderBy on these keys) needs a comparer.
        public int CompareTo(ObscuredDouble other) { return value.CompareTo(other.value); }

        public override string ToString() { return value.ToString(); }
    }
}
