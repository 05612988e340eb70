/// <summary>
/// Record whose constructor sets only its record type, to 20.
/// </summary>
internal sealed class FormatRecord5 : RecordBase
{
    internal FormatRecord5(Operand2 c)
    {
        RecordType2 = 20;
    }
}
