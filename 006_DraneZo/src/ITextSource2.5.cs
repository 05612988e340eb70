/// <summary>
/// Supplies a System.IO.TextReader.
/// </summary>
internal interface ITextSource2
{
    global::System.IO.TextReader GetReader();
}
