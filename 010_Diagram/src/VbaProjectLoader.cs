/// <summary>
/// Processor for Vba record containing Vba stuff.
/// </summary>
internal sealed class VbaProjectLoader : ExecutableStep
{
    private readonly Aspose.Diagram.Diagram diagram;
    private byte[] recordData;

    public VbaProjectLoader(Aspose.Diagram.Diagram diagram, RecordNode record)
        : base(diagram.adjz(), record)
    {
        this.diagram = diagram;
        recordData = GetContext().GetReader().oip();
    }

    protected override void Execute2()
    {
        // The declared size of the project is read from offset 8.
        int sz = BinaryConverter.ReadInt32(recordData, 8);
        // A nonzero byte at offset 11 stops loading, leaving the project data unset.
        if (recordData[11] > 0)
            return;
        // Search VbaData records that are continuation of current.
        var chunks = new global::System.Collections.Generic.List<byte[]>();
        long available = 0;
        foreach (RecordNode rec in GetContext().FindChildren(VisioStreamRecord.OleData))
        {
            byte[] recData = rec.GetReader().oip();
            chunks.Add(recData);
            available += recData.Length;
        }
        // Create storage for project data, no larger than the data present.
        byte[] projectData = new byte[sz > available ? (int)available : sz];
        int leftToWrite = projectData.Length;
        int iDest = 0;
        foreach (byte[] recData in chunks)
        {
            // Each chunk is cut to what is left, so copying never runs past the end of the project
            // buffer.
            int size = recData.Length > leftToWrite ? leftToWrite : recData.Length;
            // Copy Vba chunk data.
            global::System.Array.Copy(recData, 0, projectData, iDest, size);
            iDest += size;
            leftToWrite -= size;
        }

        // Set Vba project to diagram.
        diagram.VbProjectData = projectData;
        {
            // Parse Vba project.
            var cfdr = new CompoundDocument(new global::System.IO.MemoryStream(diagram.VbProjectData));
            // The stored bytes are parsed as a compound document and its root storage becomes the
            // project.
            diagram.adjj = new Aspose.Diagram.Vba.VbaProject(diagram, cfdr.GetRootStorage(), null);
        }
    }
}
