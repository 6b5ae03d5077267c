// Stand-in for the CodeStage Anti-Cheat Toolkit: plain value holders, no encryption.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>A double kept as is; converts to and from double implicitly.</summary>
    [Serializable]
    public struct ObscuredDouble : IEquatable<ObscuredDouble>, IComparable<ObscuredDouble>, IComparable
    {
        private double value;

        public ObscuredDouble(double value) { this.value = value; }

        public static void SetNewCryptoKey(long newKey) { }

        public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble(value); }
        public static implicit operator double(ObscuredDouble value) { return value.value; }


        public bool Equals(ObscuredDouble other) { return value.Equals(other.value); }
        public override bool Equals(object obj) { return obj is ObscuredDouble o && o.value.Equals(value); }
        public override int GetHashCode() { return value.GetHashCode(); }
        // Sorting (OrderBy on these keys) needs a comparer.
        public int CompareTo(ObscuredDouble other) { return value.CompareTo(other.value); }
        public int CompareTo(object obj) { return obj is ObscuredDouble o ? value.CompareTo(o.value) : 1; }

        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
    }
}
