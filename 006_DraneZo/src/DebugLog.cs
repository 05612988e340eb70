/*
 * Declares a debug-only logging hook, a script-exposed event type that carries a host and a
 * numeric detail, and factory methods that build rectangles and matrices from raw floats.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;


internal sealed class DebugLog {
    /// <summary>
    /// Because of Conditional("DEBUG"), calls to these methods, including evaluation of their
    /// arguments, are dropped from builds that do not define DEBUG.
    /// </summary>
    [Conditional("DEBUG")]
    public static void Log(bool condition) {
    }

    [Conditional("DEBUG")]
    public static void Log(bool condition, string message) {
    }
}

[ComVisible(true)]
[Scriptable]
[Tag("TimeEvent")]
[Scope(ElementKind.Event)]
internal sealed class TimeEvent : DomEvent {
    private IDocumentHost view;
    private long detail;

    [Tag("view")]
    public IDocumentHost View {
        get { return view; }
        private set { view = value; }
    }

    [Tag("detail")]
    public long Detail {
        get { return detail; }
        private set { detail = value; }
    }

    [Tag("initTimeEvent")]
    public void InitTimeEvent(string type, IDocumentHost host, long eventDetail) {
    }
}

internal static class GeometryFactory {
    /// <summary>
    /// Arguments go straight to the SvgRectangle constructor in the same order.
    /// </summary>
    public static SvgRectangle CreateVector4(float x, float y, float width, float height) {
        return new SvgRectangle(x, y, width, height);
    }

    public static SvgMatrix CreateVector6(float a, float b, float c, float d, float e, float f) {
        return new SvgMatrix(a, b, c, d, e, f);
    }
}
