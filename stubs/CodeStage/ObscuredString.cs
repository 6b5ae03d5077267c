// Stand-in for the CodeStage Anti-Cheat Toolkit: plain value holders, no encryption.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>A string kept as is; converts to and from string implicitly; == compares the text.</summary>
    [Serializable]
    public sealed class ObscuredString
    {
        private string value;

        private ObscuredString(string value) { this.value = value; }

        public static void SetNewCryptoKey(string newKey) { }

        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
        public static implicit operator string(ObscuredString value) { return ReferenceEquals(value, null) ? null : value.value; }

        public static bool operator ==(ObscuredString a, ObscuredString b) { return string.Equals((string)a, (string)b); }
        public static bool operator !=(ObscuredString a, ObscuredString b) { return !(a == b); }

        public override bool Equals(object obj) { return obj is ObscuredString o && this == o; }
        public override int GetHashCode() { return value == null ? 0 : value.GetHashCode(); }

        public override string ToString() { return value; }
    }
}
