/// <summary>
/// bool setting whose nested holder reads and writes its value through bubr and bubs on its Target,
/// which must be set first.
/// </summary>
internal sealed class FlagSetting : zid<bool>
{
    private sealed class FlagHolder
    {
        internal bool GetValue()
        {
            return this.Target.bubr();
        }

        internal void SetValue(bool value)
        {
            this.Target.bubs(value);
        }

        public ValueBase Target;
    }
}
