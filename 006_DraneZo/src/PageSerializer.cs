/*
 * Renders every segment of a buffer into a byte block and returns the blocks as one serialized
 * list. For each segment, a new handler and CommandWriter are linked to each other, set up with
 * the renderer, and run over the data using that segment's two range values. The writer's bytes
 * then go into a ChecksumWriter built from the buffer flags. Once all segments are done, the
 * collected list is written into memory and returned as a byte array.
 */
using System.Diagnostics.Contracts;
using System.IO;

internal sealed class PageSerializer
{
    private ScriptSession session;

    public PageSerializer(ScriptSession context) => session = context;

    public byte[] SerializePages(SlotBlock renderer, SegmentedBuffer renderingInformation)
    {
        ChecksumWriter writer = new ChecksumWriter(session, renderingInformation.GetFlags());
        for (int pageNumberInGroup = 0; pageNumberInGroup < renderingInformation.GetSegmentCount(); pageNumberInGroup++)
        {
            renderingInformation.GetSegmentRange(pageNumberInGroup, out int pageWidth, out int pageHeight);
            BinaryStreamHandler untaggedArea = new BinaryStreamHandler();
            CommandWriter result = new CommandWriter(untaggedArea, new ScanSettings((ContextBase3)session.GetCurrentCell()), true);
            result.SetConfig(renderer);
            // The writer is configured and attached before ProcessPath runs, so the whole segment
            // goes through it.
            untaggedArea.SetPendingTask(result);
            // Every segment passes the full data array; only the two range values change between
            // iterations.
            untaggedArea.ProcessPath(new BufferChain(renderingInformation.ToDataArray(), pageWidth, pageHeight));
            result.__nc96905e1eaff7aa5a830da5b().Seek(0, SeekOrigin.Begin);
            result.__nc96905e1eaff7aa5a830da5b().Close();
            writer.chad(result.__nc96905e1eaff7aa5a830da5b().ToArray());
        }
        using (MemoryStream output = new MemoryStream())
        {
            StreamWrapper writer2 = new StreamWrapper(output);
            ListWriter writer3 = new ListWriter(writer2);
            writer3.WriteList(writer.chae(), 0);
            // MemoryStream.ToArray still returns the contents after Close.
            output.Close();
            return output.ToArray();
        }
    }
}
