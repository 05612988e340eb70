/*
 * Writes one shape record for a path. Every writer it creates shares GetInner(). The record holds
 * a size placeholder, the object index and rounded bounds on the snapshot, a brush record, a pen
 * record, and the path's segments between emitter calls, and it ends by patching the length. All
 * of this runs in a fixed order inside one method, and nothing is kept between calls.
 */
using System.Drawing;

internal sealed class BoxRecordRenderer : SessionHolder {
    public void RenderBox(GraphicsPath2 path, short objectIndex) {
        // The placeholder is written before any content, and the same writer patches it as the
        // very last step, so every record written in between falls inside the span it sizes.
        SizeFieldWriter sizeWriter = new SizeFieldWriter(GetInner());
        sizeWriter.WritePlaceholder();
        GetSnapshot().SetObjectIndex(objectIndex);
        RectangleF bounds = BoundsCalculator.GetBounds(path);
        GetSnapshot().AddRectangle(UtilityHelpers.RoundToInt(bounds.Left), UtilityHelpers.RoundToInt(bounds.Right), UtilityHelpers.RoundToInt(bounds.Top), UtilityHelpers.RoundToInt(bounds.Bottom));
        GetSnapshot().AddRectangle(UtilityHelpers.RoundToInt(bounds.Left), UtilityHelpers.RoundToInt(bounds.Right), UtilityHelpers.RoundToInt(bounds.Top), UtilityHelpers.RoundToInt(bounds.Bottom));
        GetSnapshot().AddOperation(0, 5, false);
        GetSnapshot().AddOperation(0, 1, false);
        GetSnapshot().AddOperation(0, 1, false);
        GetSnapshot().AddOperation(0, 1, false);

        ScaledSource brush;
        // If the stroke paint is null, or the path fails LineSegmentDetector.CheckAlignment, the
        // brush falls back to solid white; otherwise the path's stroke paint itself becomes the
        // brush.
        if (path.GetStrokePaint() == null || !LineSegmentDetector.CheckAlignment(path)) {
            brush = new SolidFillBrush(ColorValue9.White);
        } else {
            brush = path.GetStrokePaint();
        }
        BrushRecordWriter brushWriter = new BrushRecordWriter(GetInner());
        brushWriter.WriteBrush(brush);

        StrokeStyle5 stroke;
        // With no stroke style, a transparent pen of width 1 is written, so a pen record appears
        // in every case.
        if (path.GetStrokeStyle() == null) {
            stroke = new StrokeStyle5(ColorValue9.Transparent, 1f);
        } else {
            stroke = path.GetStrokeStyle();
        }
        PenRecordWriter penWriter = new PenRecordWriter(GetInner());
        penWriter.WritePath(stroke);

        GetSnapshot().AddOperation(1, 4, false);
        GetSnapshot().AddOperation(1, 4, false);
        ArithmeticCircuitEmitter emitter = new ArithmeticCircuitEmitter(GetInner());
        emitter.EmitHeader();
        emitter.EmitFooter();
        RelativePathCursor cursor = new RelativePathCursor(GetInner());
        cursor.Accept(path);
        emitter.EmitPrologue();
        sizeWriter.PatchLength(ContentType2.Shape);
    }
}
