// Stand-in for the anti-cheat package's ObscuredInt and ObscuredString
// (CodeStage.AntiCheat.ObscuredTypes): they hold the value as it is, with no encryption.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        private int value;

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt { value = value }; }
        public static implicit operator int(ObscuredInt obscured) { return obscured.value; }
        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public sealed class ObscuredString
    {
        private string value = "";

        public static implicit operator ObscuredString(string value) { return new ObscuredString { value = value }; }
        public static implicit operator string(ObscuredString obscured) { return obscured is null ? null : obscured.value; }
        public override string ToString() { return value; }
    }
}
