/*
 * Exposes a read-only double width to scripts under the name width.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scriptable]
[Tag("TextMetrics")]
[Scope(ElementKind.Class)]
internal interface TextMetricsBase {
    [Tag("width")]
    double Width5 {
        get;
    }
}
