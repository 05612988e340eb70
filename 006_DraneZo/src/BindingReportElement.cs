/*
 * A report element whose end step loads its own bindings; the begin hook and the other node hook
 * do nothing.
 */
using System;

internal sealed class BindingReportElement : ReportElement
{
    public override String ElementName()
    {
        return StringDecoder2.GetString(1580695299);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }


    public override void __n50b323796cabb963a867b9cc(LayoutNode6 node)
    {
    }

    public override void EmitBegin(LayoutNode6 node)
    {
    }
}
