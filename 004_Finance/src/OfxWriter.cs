/// <summary>
/// Turns the options into an ActiveOptions instance, using defaults for null and wrapping any other
/// OwnedItem, then has a document writer write everything to the stream.
/// </summary>
internal sealed class OfxWriter
{

    internal static void WriteDocument(DocumentSession session, System.IO.Stream stream, DataType dataType, OwnedItem options)
    {
        if (options == null)
        {
            options = new ActiveOptions();
        }
        else if (!(options is ActiveOptions))
        {
            options = new ActiveOptions(options);
        }
        OfxDocumentWriter2 writer = new OfxDocumentWriter2(session, stream, dataType, (ActiveOptions) options);
        writer.WriteAll();
    }

}
