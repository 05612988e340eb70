/// <summary>
/// Decodes an image stream's commands. When the renderer points at a further region of the
/// underlying reader, it reads and decodes that region too, and then updates the cache from the
/// formatter's limit.
/// </summary>
internal sealed class StreamContentWriter {

    private SegmentReader reader;

    private ImageBuilder imageBuilder;

    private TableBuilder3 tableBuilder;

    public StreamContentWriter(ImageBuilder imageBuilder, SegmentReader reader) {
        this.reader = reader;
        this.imageBuilder = imageBuilder;
        tableBuilder = new TableBuilder3(reader);
    }

    /// <summary>
    /// The first pass feeds the buffer through a CommandWriter built with the renderer, whose gias
    /// and giaq values are read right after it.
    /// </summary>
    internal void CopyDecodedStream(ContextBase3 filterSpecifications, byte[] imageData, int offset, int length) {
        BinaryStreamHandler streamHandler = new BinaryStreamHandler();
        CommandWriter commandWriter = new CommandWriter(streamHandler, filterSpecifications.GetRenderer(), false);
        streamHandler.SetPendingTask(commandWriter);
        streamHandler.ProcessPath(new BufferChain(imageData, offset, length));
        // Both values must be positive; otherwise no second region is read and only the cache
        // update follows.
        if (filterSpecifications.GetRenderer().gias() > 0 && filterSpecifications.GetRenderer().giaq() > 0) {
            reader.SeekAbsolute(filterSpecifications.GetRenderer().gias());
            int remainingStreamBytes = (int)filterSpecifications.GetRenderer().giaq();
            byte[] prefixData = new byte[remainingStreamBytes];
            for (int i = 0; i < prefixData.Length; i++) {
                prefixData[i] = reader.ReadByte();
            }

            TypedValueFactory prefixHandler = new TypedValueFactory();
            CodecSettings prefixSettings = new CodecSettings();
            CommandRouter prefixRouter = new CommandRouter(prefixHandler, prefixSettings);
            prefixHandler.SetPendingTask(prefixRouter);
            prefixHandler.ProcessPath(new BufferChain(prefixData));
            filterSpecifications.SetHandler(prefixSettings);
            // long.MinValue marks that no offset was set. Otherwise, with gias 1000 and ticks 200,
            // the reader moves to 1200 before the table is built.
            if (filterSpecifications.GetHandler().GetTicks() != long.MinValue) {
                long objectEnd = filterSpecifications.GetRenderer().gias() + filterSpecifications.GetHandler().GetTicks();
                reader.SeekAbsolute(objectEnd);
                tableBuilder.Build(filterSpecifications.GetFormatter());
            }
        }
        filterSpecifications.GetCache().avup(imageBuilder.SelectLimit((ushort)filterSpecifications.GetFormatter().eora()));
    }
}
