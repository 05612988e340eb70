/// <summary>
/// Turns a 1-bit glyph bitmap into rectangle outlines. Each row is scanned for runs of set bits,
/// and every run becomes a closed five-point rectangle appended to the container's geometry, with
/// pixel units multiplied by scale.
/// </summary>
internal sealed class OutlineTracer {
    private ShapeContainer container;

    private double scale;

    public OutlineTracer(ShapeContainer container, double scale) {
        this.container = container;
        this.scale = scale;
    }

    public void TraceBitmap(FontCatalog4.FontMetricsEntry glyph) {
        OutlineTracer.Run2 run = OutlineTracer.Run2.Empty;
        for (int y = 0; y < glyph.GetXHeight(); y++) {
            for (int x = 0; x < glyph.GetLineGap(); x++) {
                // Bits are packed row after row with no per-row padding, GetLineGap() bits per
                // row, most significant bit first.
                int bitIndex = y * glyph.GetLineGap() + x;
                int byteIndex = (int) (bitIndex / 8d);
                int bitOffset = bitIndex - byteIndex * 8;
                // Shift binds looser than subtraction, so this tests bit 7 - bitOffset: bitIndex
                // 19 gives byte 2, offset 3 and mask 0x10.
                bool isSet = (glyph.GetPayload()[byteIndex] & 1 << 7 - bitOffset) != 0;
                if (isSet) {
                    if (run.IsEmpty()) {
                        run = new OutlineTracer.Run2(x, y);
                    } else {
                        run.endColumn = run.endColumn + 1;
                    }
                } else if (!run.IsEmpty()) {
                    this.AddRun(glyph, run);
                    run = OutlineTracer.Run2.Empty;
                }
            }
            // Flushing at the end of each row keeps every run within one row.
            if (!run.IsEmpty()) {
                this.AddRun(glyph, run);
                run = OutlineTracer.Run2.Empty;
            }
        }
    }

    private void AddRun(FontCatalog4.FontMetricsEntry glyph, OutlineTracer.Run2 run) {
        double left = (run.startColumn + glyph.GetCapHeight()) * this.scale;
        double right = (run.endColumn + glyph.GetCapHeight()) * this.scale;
        // This reduces to (GetWeight() - row) * scale; with weight 10, row 3 and scale 2, top is
        // 14.
        double top = (glyph.GetXHeight() - run.row - (glyph.GetXHeight() - glyph.GetWeight())) * this.scale;
        this.container.GetGeometry().GetPoints().Add(new Point2D3(left, top));
        this.container.GetGeometry().GetPoints().Add(new Point2D2(left, top + this.scale));
        // endColumn is inclusive, so the right edge adds one more pixel width.
        this.container.GetGeometry().GetPoints().Add(new Point2D2(right + this.scale, top + this.scale));
        this.container.GetGeometry().GetPoints().Add(new Point2D2(right + this.scale, top));
        this.container.GetGeometry().GetPoints().Add(new Point2D(left, top));
    }

    private struct Run2 {
        public int startColumn;

        public int endColumn;

        public int row;

        public Run2(int column, int row) {
            this.startColumn = column;
            this.endColumn = this.startColumn;
            this.row = row;
        }

        public static OutlineTracer.Run2 Empty = new OutlineTracer.Run2(-1, -1);

        public bool IsEmpty() {
            {
                // Empty is the (-1, -1) sentinel; only startColumn and row are compared.
                if (this.startColumn == Run2.Empty.startColumn) {
                    return this.row == Run2.Empty.row;
                }
                return false;
            }
        }
    }
}
