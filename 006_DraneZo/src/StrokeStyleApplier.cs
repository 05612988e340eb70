/*
 * Copies the line cap and dash cap kinds of the current PairedRecord2 context onto the state as
 * GDI+ LineCap and DashCap values.
 */
using System.Drawing.Drawing2D;

internal sealed class StrokeStyleApplier : GuardedOperation {
    protected override void Execute() {
        PairedRecord2 record = GetContext() as PairedRecord2;
        // A kind not listed here leaves the line cap as it was.
        switch (record.GetSource()) {
        case LineCapKind.Butt:
            GetState().bcoq(LineCap.Flat);
            break;
        case LineCapKind.Square:
            GetState().bcoq(LineCap.Square);
            break;
        case LineCapKind.Round:
            GetState().bcoq(LineCap.Round);
            break;
        case LineCapKind.Triangle:
            GetState().bcoq(LineCap.Triangle);
            break;
        // Default gives the same Flat cap as Butt.
        case LineCapKind.Default:
            GetState().bcoq(LineCap.Flat);
            break;
        }
        // All three listed dash kinds set DashCap.Flat; any other value leaves the dash cap
        // unchanged.
        switch (record.GetTarget()) {
        case DashCapKind.Round:
            GetState().bcos(DashCap.Flat);
            break;
        case DashCapKind.Square:
            GetState().bcos(DashCap.Flat);
            break;
        case DashCapKind.Butt:
            GetState().bcos(DashCap.Flat);
            break;
        }
    }
}
