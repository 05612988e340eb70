/// <summary>
/// Text node fixed to type 1, stream name "\005SummaryInformation" and code 16420, all passed to
/// TextNodeBase.
/// </summary>
internal sealed class RecordTypeOne : TextNodeBase
{
    public RecordTypeOne() : base(1, "\005SummaryInformation", 16420)
    {
    }
}
