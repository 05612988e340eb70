/// <summary>
/// Returns a fixed display name taken from the shared string table.
/// </summary>
internal sealed class ElementNameProvider : nwq {
    public override string GetDisplayName() {
        return StringTable.bjbg(391500867);
    }
}
