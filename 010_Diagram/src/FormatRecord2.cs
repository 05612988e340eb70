/// <summary>
/// Record that fills a table format string, using the given parts as format arguments.
/// </summary>
internal sealed class FormatRecord2 : RecordBase {
    public FormatRecord2() : base(5, 1) {
    }

    public override string FormatText(params string[] parts) {
        return string.Format(StringTable.GetString2(-231457779), (object[])parts);
    }
}
