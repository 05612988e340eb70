internal sealed class PdfInfoWriter : InfoWriterBase
{
    // A text name of component.
    public string GetProducerName()
    {
        return (StringDecoder2.GetString(1581095974));
    }

    // Adds the component entries to the document information.
    public void WriteInfo( DraneZo.Document document, EntryCache qualifiedItem )
    {
        // Adds two fixed entries; the second value matches the GetProducerName value.
        document.Info.Add(StringDecoder2.GetString(1581179469), StringDecoder2.GetString(1581179395));
        document.Info.Add(StringDecoder2.GetString(1581095986), StringDecoder2.GetString(1581095974));
    }
}
