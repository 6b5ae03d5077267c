// Stand-in for the CodeStage Anti-Cheat Toolkit: plain value holders, no encryption.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>A float kept as is; converts to and from float implicitly.</summary>
    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IComparable
    {
        private float value;

        public ObscuredFloat(float value) { this.value = value; }

        public static void SetNewCryptoKey(int newKey) { }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.value; }

        public static ObscuredFloat operator --(ObscuredFloat a) { return new ObscuredFloat(a.value - 1f); }

        public bool Equals(ObscuredFloat other) { return value.Equals(other.value); }
        public override bool Equals(object obj) { return obj is ObscuredFloat o && o.value.Equals(value); }
        public override int GetHashCode() { return value.GetHashCode(); }
        // Sorting (OrderBy on these keys) needs a comparer.
        public int CompareTo(ObscuredFloat other) { return value.CompareTo(other.value); }
        public int CompareTo(object obj) { return obj is ObscuredFloat o ? value.CompareTo(o.value) : 1; }

        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
    }
}
