/*
 * Skips a big-endian header, takes a data view and builds a metrics table from the entries in that
 * view.
 */
using System;

internal sealed class StreamProcessor : SpanOwner
{
    private ValueReader reader;

    private readonly DataView view;

    private readonly MetricsTable metrics;

    internal StreamProcessor(BigEndianReader source)
    {
        this.reader = new ValueReader(source);
        this.ReadHeader();
        // The first view is discarded; the stored view is the one from the second call.
        this.reader.CreateView();
        this.view = this.reader.CreateView();
        MetricsSource ep = new MetricsSource(this.view.GetData());
        this.metrics = new MetricsTable(ep.GetEntries());
    }

    internal bool HasSource()
    {
        return this.metrics.GetWidths() != null;
    }

    private void ReadHeader()
    {
        // The four header fields are read only to advance the reader.
        this.reader.ReadByteAsShort();
        this.reader.ReadByteAsShort();
        this.reader.ReadByteAsShort();
        this.reader.ReadInt16();
    }

    internal override void WriteTo(BinaryStreamWriter2 writer)
    {
        throw new NotImplementedException(StringTable5.Lookup(-844902667));
    }
}
