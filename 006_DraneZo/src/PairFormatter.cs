/*
 * Formats viewport info values as width, a colon, then height, so a width of 640 and a height of
 * 480 become 640:480.
 */
using System.Text;

internal sealed class PairFormatter : TemplateEngine.IValueFormatter {
    public void Format(StringBuilder buf, object obj) {
        IViewportInfo val = (IViewportInfo)obj;
        buf.Append(val.GetWidth()).Append(':').Append(val.GetHeight());
    }

    public bool CanFormat(object obj) {
        return obj is IViewportInfo;
    }
}
