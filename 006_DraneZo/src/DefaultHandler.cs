/*
 * A report element whose name comes from the string decoder; emitting the beginning and the
 * content does nothing, and emitting the end only loads bindings for this element.
 */
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Data.SqlTypes;
using DraneZo;

internal sealed class DefaultHandler : ReportElement {
    public override string ElementName() { return StringDecoder2.GetString(1580656224); }
    public override void EmitEnd() { LoadBindings(this); }
    public override void EmitContent(LayoutNode6 node) { }
    public override void EmitBegin(LayoutNode6 node) { }
}
