/// <summary>
/// Serializes one element through a MarkupWriter. The constructor passes a string key to the base
/// through ayfu. Between the writer's buyk and buyl calls, WriteElement writes a start string, then
/// the output of ayfl, then three name–value pairs, the last of which has a constant value.
/// </summary>
internal sealed class FeFloodWriter : NodeWriterBase {
    public FeFloodWriter(WriterContext context, NodeWriterBase parent, WriterOptions options)
        : base(context, parent, options) {
        this.ayfu(StringTable.gqox(-1695914664));
    }

    public override void WriteElement(MarkupWriter writer) {
        this.ayfk(writer);
        {
            writer.buyk(this);
            writer.gifz();
            writer.gifv(StringTable.gqox(-1695909459));
            this.ayfl().ggrj(writer);
            writer.gigb(StringTable.gqox(-1695909673), this.ayfq().cvyd());
            writer.gigb(StringTable.gqox(-1695908995), this.ayft());
            writer.gigb(StringTable.gqox(-1695909093), StringTable.gqox(-1695914954));
            writer.giga();
            writer.buyl();
        }
    }
}
