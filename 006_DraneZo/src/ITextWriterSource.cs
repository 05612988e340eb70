/// <summary>
/// Supplies a TextWriter.
/// </summary>
internal interface ITextWriterSource
{
    System.IO.TextWriter GetWriter();
}
