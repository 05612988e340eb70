/// <summary>
/// Supplies a System.IO.TextWriter.
/// </summary>
internal interface ITextWriterProvider
{
    System.IO.TextWriter GetWriter();
}
