/// <summary>
/// Forwarding writer that, when the dictionary given to ApplyState holds its key, switches its
/// inner target to that entry cast to PointLabel; otherwise inner stays unchanged.
/// </summary>
internal sealed class SettingKeyed : ForwardingWriter2 {
    private readonly int key;
    public SettingKeyed(int key) {
        this.key = key;
    }
    internal override void ApplyState(System.Collections.IDictionary state) {
        if (state.Contains(key)) {
            inner = (PointLabel)state[key];
        }
    }
}
