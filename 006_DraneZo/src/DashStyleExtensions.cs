/// <summary>
/// Converts between DashStyleValue and the System.Drawing DashStyle in both directions by returning
/// the argument unchanged, with no mapping.
/// </summary>
internal static class DashStyleExtensions {
    internal static System.Drawing.Drawing2D.DashStyle ToDashStyle(this DashStyleValue value) {
        return value;
    }
    internal static DashStyleValue ToInternalStyle(this System.Drawing.Drawing2D.DashStyle style) {
        return style;
    }
}
