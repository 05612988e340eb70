/// <summary>
/// Plain holder of two doubles, a label, and table-initialised prefix and suffix.
/// </summary>
internal sealed class SyncOptions
{
    internal double ratio;
    internal double offset;
    internal string prefix = StringTable2.fmp(1901558537);
    internal string suffix = StringTable2.fmp(1901558634);
    internal string label;
}
