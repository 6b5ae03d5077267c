// Stand-in for the CodeStage Anti-Cheat Toolkit: plain value holders, no encryption.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>An int kept as is; converts to and from int implicitly.</summary>
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>, IComparable
    {
        private int value;

        public ObscuredInt(int value) { this.value = value; }

        public static void SetNewCryptoKey(int newKey) { }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.value; }

        public static ObscuredInt operator ++(ObscuredInt a) { return new ObscuredInt(a.value + 1); }
        public static ObscuredInt operator --(ObscuredInt a) { return new ObscuredInt(a.value - 1); }

        public bool Equals(ObscuredInt other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredInt o && o.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        // Sorting (OrderBy on these keys) needs a comparer.
        public int CompareTo(ObscuredInt other) { return value.CompareTo(other.value); }
        public int CompareTo(object obj) { return obj is ObscuredInt o ? value.CompareTo(o.value) : 1; }

        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
    }
}
