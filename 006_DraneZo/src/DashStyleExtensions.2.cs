/// <summary>
/// Converts between DashStyleWrapper and the GDI+ DashStyle by a direct enum cast, so both enums
/// must share numeric values.
/// </summary>
internal static class DashStyleExtensions {
    internal static System.Drawing.Drawing2D.DashStyle ToDashStyle(this DashStyleWrapper dashStyle) {
        return (System.Drawing.Drawing2D.DashStyle)dashStyle;
    }
    internal static DashStyleWrapper FromDashStyle(this System.Drawing.Drawing2D.DashStyle dashStyle) {
        return (DashStyleWrapper)dashStyle;
    }
}
