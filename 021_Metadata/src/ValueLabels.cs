/// <summary>
/// Holds four label strings from the shared string table, indexed 0 to 3.
/// </summary>
internal static class ValueLabels {
public static readonly string[] labels = new string[]{StringTable.GetTagName(-510282712), StringTable.GetTagName(-510282698), StringTable.GetTagName(-510282692), StringTable.GetTagName(-510282743)};
}
