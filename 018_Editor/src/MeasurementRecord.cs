/// <summary>
/// Groups private fields for two long bounds, a decimal value, three strings and a validity flag.
/// </summary>
internal sealed class MeasurementRecord
{
    private long start;
    private long end;
    private decimal value;
    private string unit;
    private string name;
    private string description;
    private bool isValid;

    public MeasurementRecord() { }
}
