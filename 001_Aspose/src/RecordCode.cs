/// <summary>
/// Abstract class exposing two static ObjectIdentifier fields that alias
/// ChartRecordKeys.ChartKey064 and ChartKey115.
/// </summary>
internal abstract class RecordCode
{
    protected RecordCode()
    {
    }

    public static readonly ObjectIdentifier PrimaryStyle = ChartRecordKeys.ChartKey064;

    public static readonly ObjectIdentifier SecondaryStyle = ChartRecordKeys.ChartKey115;
}
