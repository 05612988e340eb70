/// <summary>
/// Gives six chart record identifiers fixed, shared names: StyleOne through StyleSix, taken in
/// order from ChartRecordKeys.ChartKey102 through ChartKey107.
/// </summary>
internal abstract class DefaultStyles
{
    public static readonly ObjectIdentifier StyleOne = ChartRecordKeys.ChartKey102;
    public static readonly ObjectIdentifier StyleTwo = ChartRecordKeys.ChartKey103;
    public static readonly ObjectIdentifier StyleThree = ChartRecordKeys.ChartKey104;
    public static readonly ObjectIdentifier StyleFour = ChartRecordKeys.ChartKey105;
    public static readonly ObjectIdentifier StyleFive = ChartRecordKeys.ChartKey106;
    public static readonly ObjectIdentifier StyleSix = ChartRecordKeys.ChartKey107;
}
