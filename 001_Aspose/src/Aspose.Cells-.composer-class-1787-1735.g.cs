using System;
using Aspose.Cells;

internal sealed class CellPrintRecord : TaggedBlock {
    public CellPrintRecord() {
        this.SetTag(426);
        this.SetSize(64);
    }

    internal void WritePageSetup(AutoFilterEntry entry) {
        this.Data = new byte[64];
        int start = 0;
        Array.Copy((Array)entry.avgc.ToByteArray(), 0, (Array)this.Data, start, 16);
        int offset = start + 16;
        Array.Copy((Array)BitConverter.GetBytes(entry.avgj), 0, (Array)this.Data, offset, 2);
        offset += 4;
        Array.Copy((Array)BitConverter.GetBytes(entry.avhd()), 0, (Array)this.Data, offset, 2);
        offset += 4;
        Array.Copy((Array)BitConverter.GetBytes(entry.avhf()), 0, (Array)this.Data, offset, 2);
        offset += 4;
        this.Data[offset] = entry.avgp().cgfi();
        offset += 4;
        int flags = 0;
        if (entry.avhb()) {
            flags = (flags | 1);
        }
        if (entry.avhn()) {
            flags = (flags | 2);
        }
        if (entry.avho()) {
            flags = (flags | 4);
        }
        if (entry.avhp()) {
            flags = (flags | 8);
        }
        if (entry.avhu()) {
            flags = (flags | 16);
        }
        if (entry.avhs()) {
            flags = (flags | 32);
        }
        if (entry.avgr().CenterHorizontally) {
            flags = (flags | 64);
        }
        if (entry.avgr().CenterVertically) {
            flags = (flags | 128);
        }
        if (entry.avgr().PrintHeadings) {
            flags = (flags | 256);
        }
        if (entry.avgr().PrintGridlines) {
            flags = (flags | 512);
        }
        if (entry.avgr().IsPercentScale) {
            flags = (flags | 1024);
        }
        if (entry.avhi()) {
            flags = (flags | 2048);
        }
        if (entry.avhj()) {
            flags = (flags | 4096);
        }
        if (entry.avha()) {
            flags = (flags | 8192);
        }
        if (entry.avhc()) {
            flags = (flags | 16384);
        }
        if (entry.avhq()) {
            flags = (flags | 32768);
        }
        if (!entry.avhr()) {
            flags = (flags | 65536);
        }
        if (entry.avhl()) {
            flags = (flags | 131072);
        }
        if (entry.avhk()) {
            flags = (flags | 262144);
        }
        if (entry.avgy()) {
            flags = (flags | 524288);
        }
        if (entry.avgz()) {
            flags = (flags | 2097152);
        }
        if (entry.avhg()) {
            flags = (flags | 33554432);
        }
        switch (entry.avhx()) {
            case ViewType.PageBreakPreview: {
                flags = (flags | 67108864);
                break;
            }
            case ViewType.PageLayoutView: {
                flags = (flags | 134217728);
                break;
            }
        }
        if (entry.avib() && entry.avhx() == ViewType.PageBreakPreview) {
            flags = (flags | 536870912);
        }
        Array.Copy((Array)BitConverter.GetBytes(flags), 0, (Array)this.Data, offset, 4);
        offset += 4;
        Array.Copy((Array)BitConverter.GetBytes(entry.avgg.StartRow), 0, (Array)this.Data, offset, 2);
        Array.Copy((Array)BitConverter.GetBytes(entry.avgg.EndRow), 0, (Array)this.Data, offset + 2, 2);
        Array.Copy((Array)BitConverter.GetBytes(entry.avgg.StartColumn), 0, (Array)this.Data, offset + 4, 2);
        Array.Copy((Array)BitConverter.GetBytes(entry.avgg.EndColumn), 0, (Array)this.Data, offset + 6, 2);
        offset += 8;
        if (entry.avfu > 0.0) {
            Array.Copy((Array)BitConverter.GetBytes(entry.avfu), 0, (Array)this.Data, offset, 8);
        }
        if (entry.avfv > 0.0) {
            Array.Copy((Array)BitConverter.GetBytes(entry.avfv), 0, (Array)this.Data, offset + 8, 8);
        }
        offset += 16;
        if (!entry.avfw) {
            this.Data[offset] = (this.Data[offset + 1] = (this.Data[offset + 2] = (this.Data[offset + 3] = byte.MaxValue)));
        }
        else {
            Array.Copy((Array)BitConverter.GetBytes(entry.avgp().FirstVisibleColumnOfRightPane), 0, (Array)this.Data, offset, 2);
            Array.Copy((Array)BitConverter.GetBytes(entry.avgp().FirstVisibleRowOfBottomPane), 0, (Array)this.Data, offset + 2, 2);
        }
        offset += 4;
    }
}
