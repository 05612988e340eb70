/// <summary>
/// Writes an index through the inherited Write, using a format string decoded by id.
/// </summary>
internal sealed class IndexReporter : SectionWriter5
{
    public void ReportIndex(int index)
    {
        Write(StringDecoder2.GetString(1580219903), index);
    }
}
