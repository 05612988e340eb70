/// <summary>
/// Wraps a bool, and its nested closure reads and writes that value through a FlaggedDisposable's
/// IsLocked and SetLocked.
/// </summary>
internal sealed class FlagTask : ScopeGuard2<bool>
{
    private sealed class FlagClosure
    {
        public FlaggedDisposable flagSource;

        internal bool ReadFlag()
        {
            return this.flagSource.IsLocked();
        }

        internal void WriteFlag(bool value)
        {
            this.flagSource.SetLocked(value);
        }
    }
}
