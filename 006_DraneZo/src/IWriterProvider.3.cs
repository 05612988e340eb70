/// <summary>
/// Supplies a TextWriter from its implementer.
/// </summary>
internal interface IWriterProvider
{
    System.IO.TextWriter Writer();
}
