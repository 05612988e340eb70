/// <summary>
/// Groups four SettingKey values in a nested static class. Its static constructor builds each key
/// from a StringTable name before any of them is first read.
/// </summary>
internal sealed class SettingKeys {
    internal static class KeyTable {
        public static readonly SettingKey FirstKey;
        public static readonly SettingKey SecondKey;
        public static readonly SettingKey ThirdKey;
        public static readonly SettingKey FourthKey;
        static KeyTable()  {
            FirstKey = new SettingKey(StringTable.Get(-532490459));
            SecondKey = new SettingKey(StringTable.Get(-532498408));
            ThirdKey = new SettingKey(StringTable.Get(-532498187));
            FourthKey = new SettingKey(StringTable.Get(-532498223));
        }
    }
}
