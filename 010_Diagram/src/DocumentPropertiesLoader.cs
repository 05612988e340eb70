/// <summary>
/// Copies document metadata into diagram.DocumentProps from two property-set streams of the
/// diagram's storage, then reads the created and edited build numbers from a byte block. Execute2
/// handles "\005SummaryInformation" and then "\005DocumentSummaryInformation". Each stream is
/// parsed with DirectoryParser, and only the property table of its first entry is used; a missing
/// stream or an empty parse skips that set. ReadBuildNumbers runs last, so its BuildNumberEdited
/// replaces any value taken from property 9.
/// </summary>
internal sealed class DocumentPropertiesLoader : ExecutableStep
{
    private DocumentContext2 context;
    private Aspose.Diagram.Diagram diagram;
    public DocumentPropertiesLoader(Aspose.Diagram.Diagram diagram, DocumentContext2 context) :
        base(diagram.DocumentProps.admp(), context.wcb())
    {
        this.context = context;
        this.diagram = diagram;
    }
    protected override void Execute2()
    {
        System.Collections.Hashtable hashtable;
        System.Collections.Hashtable hashtable2;
        // A null result means the stream is absent, and the whole summary block is then skipped.
        System.IO.MemoryStream memoryStream = this.context.wcc().ijr().aaqr("\005SummaryInformation");
        if (memoryStream != null)
        {
            // The stream is copied in a single Read call, with its length cast to int.
            byte[] array = new byte[(int)memoryStream.Length];
            memoryStream.Read(array, 0, (int)memoryStream.Length);
            DirectoryParser parser = new DirectoryParser();
            parser.Parse(array);
            array = null;
            memoryStream = null;
            if (parser.GetEntries().Count > 0)
            {
                SummaryInformation summary = (SummaryInformation)parser.GetEntries()[0];
                hashtable = summary.Properties();
                // Keys 2 to 7 are read without a ContainsKey check; a missing key makes the
                // Hashtable indexer return null, so that property is set to null.
                this.diagram.DocumentProps.Title = (string)hashtable[2];
                this.diagram.DocumentProps.Subject = (string)hashtable[3];
                this.diagram.DocumentProps.Creator = (string)hashtable[4];
                this.diagram.DocumentProps.Keywords = (string)hashtable[5];
                this.diagram.DocumentProps.Desc = (string)hashtable[6];
                this.diagram.DocumentProps.Template = (string)hashtable[7];
                if (hashtable.ContainsKey(12))
                {
                    this.diagram.DocumentProps.TimeCreated = (System.DateTime)hashtable[12];
                }
                if (hashtable.ContainsKey(9))
                {
                    this.diagram.DocumentProps.BuildNumberEdited = (string)hashtable[9];
                }
                if (hashtable.ContainsKey(11))
                {
                    this.diagram.DocumentProps.TimePrinted = (System.DateTime)hashtable[11];
                }
                if (hashtable.ContainsKey(12))
                {
                    this.diagram.DocumentProps.TimeCreated = (System.DateTime)hashtable[12];
                }
                if (hashtable.ContainsKey(13))
                {
                    this.diagram.DocumentProps.TimeSaved = (System.DateTime)hashtable[13];
                }
                // The bytes under key 17 lose their first 8 bytes, and the rest becomes
                // PreviewPicture; 8 bytes or fewer leave PreviewPicture unchanged. Example: 108
                // bytes store 100.
                if (hashtable.ContainsKey(17))
                {
                    byte[] array2 = (byte[])hashtable[17];
                    int num = array2.Length;
                    if (num > 8)
                    {
                        byte[] array3 = new byte[num - 8];
                        System.Array.Copy(array2, 8, array3, 0, num - 8);
                        this.diagram.DocumentProps.PreviewPicture = array3;
                    }
                }
            }
        }
        memoryStream = this.context.wcc().ijr().aaqr("\005DocumentSummaryInformation");
        if (memoryStream != null)
        {
            byte[] array4 = new byte[(int)memoryStream.Length];
            memoryStream.Read(array4, 0, (int)memoryStream.Length);
            DirectoryParser parser2 = new DirectoryParser();
            parser2.Parse(array4);
            array4 = null;
            memoryStream = null;
            if (parser2.GetEntries().Count > 0)
            {
                SummaryInformation summary2 = (SummaryInformation)parser2.GetEntries()[0];
                hashtable2 = summary2.Properties();
                // Unlike the first set, each of these is assigned only when its key is present, so
                // absent keys keep the existing values.
                if (hashtable2.ContainsKey(2))
                {
                    this.diagram.DocumentProps.Category = (string)hashtable2[2];
                }
                if (hashtable2.ContainsKey(14))
                {
                    this.diagram.DocumentProps.Manager = (string)hashtable2[14];
                }
                if (hashtable2.ContainsKey(15))
                {
                    this.diagram.DocumentProps.Company = (string)hashtable2[15];
                }
            }
        }
        this.ReadBuildNumbers();
    }
    /// <summary>
    /// Reads two 32-bit integers at offsets 148 and 152 of the context's byte block and stores
    /// them, formatted by FormatPackedId, as the created and edited build numbers. An empty array
    /// returns before either is read.
    /// </summary>
    private void ReadBuildNumbers()
    {
        byte[] array = GetContext().evy().oip();
        if (array.Length <= 0)
        {
            return;
        }
        this.diagram.DocumentProps.BuildNumberCreated = DiagramValueConverter.FormatPackedId((long)BinaryConverter.ReadInt32(array, 148));
        this.diagram.DocumentProps.BuildNumberEdited = DiagramValueConverter.FormatPackedId((long)BinaryConverter.ReadInt32(array, 152));
    }
}
