/// <summary>
/// Guarded cache from channel states to font hosts: while the enabled flag is set, IsFull reports
/// false, otherwise the base rule decides; HasManyEntries is true past ten entries.
/// </summary>
internal sealed class ChartState : ResourceRegistry.GuardedCache<IChannelState, IFontHost> {
    private bool enabled;

    internal bool GetEnabled() {
        return enabled;
    }

    internal void SetEnabled(bool value) {
        enabled = value;
    }

    internal bool HasManyEntries() {
        return base.GetEntries().Count > 10;
    }

    protected override bool IsFull(SynchronizedDictionary<IChannelState, IFontHost> entries) {
        if (enabled) {
            return false;
        }

        return base.IsFull(entries);
    }
}
