/// <summary>
/// Contract that returns an IReusable writer.
/// </summary>
internal interface IWriterSource
{
    IReusable GetWriter();
}
