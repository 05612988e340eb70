/// <summary>
/// Opens a named entry as a stream. The name defaults to SourcePath(), and a fixed extension is
/// appended when the name has none.
/// </summary>
internal sealed class DefaultStreamOpener : ResourceReader
{
    internal override System.IO.Stream OpenStream(string nameFile = null)
    {
        var text = nameFile != null ? nameFile : SourcePath();
        if (global::System.IO.Path.GetExtension(text) == string.Empty)
        {
            text += StringTable5.Lookup(-845114940);
        }

        return OpenEntry(text, true).GetStream();
    }
}
