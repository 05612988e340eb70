/// <summary>
/// Maps a dash kind from the current context to a GDI+ DashStyle and hands it to the current
/// handler. Kinds 1 to 5 map to Solid, Dash, Dot, DashDot and DashDotDot.
/// </summary>
internal sealed class DashStyleApplier : GuardedOperation
{
    protected override void Execute()
    {
        // The context must be a kvm. Otherwise the as-cast gives null, and the ctdv call below
        // fails.
        kvm kvm = base.GetContext() as kvm;
        System.Drawing.Drawing2D.DashStyle dashStyle;
        switch (kvm.ctdv())
        {
            case (kbn)1:
                dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                break;
            case (kbn)2:
                dashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                break;
            case (kbn)3:
                dashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                break;
            case (kbn)4:
                dashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                break;
            case (kbn)5:
                dashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                break;
            default:
                // Negative kinds are cast straight to DashStyle, so -2 becomes (DashStyle)(-2), a
                // value that is not a named member. Zero and values above 5, such as 7, fall back
                // to Solid.
                if (kvm.ctdv() < (kbn)0)
                {
                    dashStyle = (System.Drawing.Drawing2D.DashStyle)kvm.ctdv();
                }
                else
                {
                    dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                }
                break;
        }
        base.GetCurrentHandler().clew(dashStyle);
    }
}
