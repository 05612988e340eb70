/// <summary>
/// Carries a byte block with a block size and an extent. Write passes the whole array to the
/// inherited mbv and then runs the base write. WriteProperties emits fixed string pairs plus the
/// block size, the extent and 8. CreateRecord reads the export format from the document settings.
/// Formats 0 and 2 get a CompressionTransform with buffer size 8, this block size, window size 1
/// and a header; any other format falls back to the base record.
/// </summary>
internal sealed class BlobSection : MaskEncoder {
    private readonly byte[] data;

    private readonly int blockSize;

    private readonly int extent;

    internal BlobSection(BlockContext context, byte[] data, int blockSize, int extent) : base(context) {
        this.data = data;
        this.blockSize = blockSize;
        this.extent = extent;
    }

    public override void Write(StringTableWriter writer) {
        this.mbv(this.data, 0, this.data.Length);
        base.Write(writer);
    }

    internal override void WriteProperties(StringTableWriter writer) {
        writer.mov(StringTable.GetString2(-231352829), StringTable.GetString2(-231356094));
        writer.mov(StringTable.GetString2(-231352604), StringTable.GetString2(-231356545));
        writer.mos(StringTable.GetString2(-231356596), this.blockSize);
        writer.mos(StringTable.GetString2(-231356607), this.extent);
        writer.mov(StringTable.GetString2(-231354292), StringTable.GetString2(-231343496));
        writer.mos(StringTable.GetString2(-231355507), 8);
    }

    internal override StreamFilter CreateRecord() {
        switch (DocumentSettings2.sxj().rrv()) {
        case (ExportFormat) 0:
        case (ExportFormat) 2:
            CompressionTransform transform = new CompressionTransform();
            transform.SetBufferSize(8);
            transform.SetBlockSize(this.blockSize);
            transform.SetWindowSize(1);
            transform.SetUseHeader(true);
            return transform;
        default:
            return base.CreateRecord();
        }
    }
}
