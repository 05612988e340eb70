/*
 * Copies a LayerCommand2's cap settings onto the current state as GDI+ line and dash caps,
 * translating each enum value in a switch.
 */
using System.Drawing.Drawing2D;

internal sealed class LineStyleApplier : GuardedOperation
{

    protected override void Execute()
    {
        // The context must be a LayerCommand2; otherwise the as-cast yields null and the first
        // switch throws NullReferenceException.
        LayerCommand2 command = GetContext() as LayerCommand2;
        // The source value picks the line cap, and kinds not listed leave the state's existing
        // line cap untouched.
        switch (command.GetSource())
        {
            case LineCapKind.Arrow:
            {
                GetState().SetLineCap(LineCap.ArrowAnchor);
                break;
            }

            case LineCapKind.Square:
            {
                GetState().SetLineCap(LineCap.Square);
                break;
            }

            case LineCapKind.Round:
            {
                GetState().SetLineCap(LineCap.Round);
                break;
            }

            case LineCapKind.Triangle:
            {
                GetState().SetLineCap(LineCap.Triangle);
                break;
            }

            case LineCapKind.Flat:
            {
                GetState().SetLineCap(LineCap.Flat);
                break;
            }

        }

        // The layer value picks the dash cap after the line cap is set, and kinds not listed leave
        // the existing dash cap as it was.
        switch (command.GetLayer())
        {
            case DashCapKind.Round:
            {
                GetState().SetDashCap(DashCap.Flat);
                break;
            }

            case DashCapKind.Triangle:
            {
                GetState().SetDashCap(DashCap.Flat);
                break;
            }

            case DashCapKind.Flat:
            {
                GetState().SetDashCap(DashCap.Flat);
                break;
            }

        }

    }
}
