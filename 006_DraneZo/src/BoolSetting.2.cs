/// <summary>
/// Nested Accessor passes boolean reads and writes to its Store's flag methods, so Store must be
/// assigned before Get or Set is called.
/// </summary>
internal sealed class BoolSetting : SettingBase<bool>
{
    sealed class Accessor
    {
        public SettingStore Store;
        internal bool Get()
        {
            var value = Store.GetFlag();
            return value;
        }
        internal void Set(bool value)
        {
            var store = Store;
            store.SetFlag(value);
        }
    }
}
