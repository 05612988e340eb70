/*
 * Converts between RenderHint and TextRenderingHint by plain numeric casts, with no range check.
 */
using System.Drawing.Text;

internal static class TextHintExtensions {
    internal static TextRenderingHint ToTextRenderingHint(this RenderHint hint) {
        return (TextRenderingHint)hint;
    }

    internal static RenderHint ToRenderHint(this TextRenderingHint hint) {
        return (RenderHint)hint;
    }
}
