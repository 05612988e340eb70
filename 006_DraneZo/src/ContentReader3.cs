/// <summary>
/// Factory base for stream processors. CreateFor picks a concrete subclass by testing the element's
/// runtime type in a fixed order, so the first matching check wins. It then stores the element and
/// stream on the new reader before returning it, so Process can rely on both. Offset is not
/// assigned here and stays 0 unless a subclass sets it.
/// </summary>
abstract class ContentReader3
{
    protected PdfElement Source;
    protected System.IO.Stream Stream;
    protected long Offset;
    public static ContentReader3 CreateFor(PdfElement element, System.IO.Stream stream, PdfElement.SaveFlags flags)
    {
        ContentReader3 reader;
        if (element is TrackedDocument)
        {
            reader = new TransitiveClosureUpdater();
        }
        else if (element is OpenTypeFont)
        {
            reader = new FontWriter2();
            (reader as FontWriter2).SetFontSource(flags);
        }
        else if (element is MetadataProvider3)
        {
            reader = new JsonReader();
        }
        else
        {
            // An element that matches none of the earlier checks must be a ScriptSession, or an
            // exception is thrown. LinkedSource is tested only inside this branch.
            if (!(element is ScriptSession))
                throw new ElementNotFoundException(StringDecoder2.GetString(1580581854));
            if (element is LinkedSource)
            {
                reader = new FontSubsetter6();
            }
            else
            {
                reader = new TextReader2();
            }
        }
        reader.Source = element;
        reader.Stream = stream;
        return reader;
    }
    public static FontTableReader2 CreateWrapper(StreamSource2 source, System.IO.Stream stream)
    {
        return new FontTableReader2(source, stream);
    }
    public virtual long GetOffset()
    {
        return Offset;
    }
    public PdfElement GetSource()
    {
        return Source;
    }
    public abstract void Process();
}
