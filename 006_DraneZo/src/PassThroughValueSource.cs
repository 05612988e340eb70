/*
 * Value source whose Evaluate returns the stored name unchanged. The context it is given is kept
 * as the target.
 */
using System;

internal sealed class PassThroughValueSource : ModelBase
{
    public PassThroughValueSource(String name, ReportElement context)
    {
        fontName = name;
        target = context;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement context)
    {
    }
    public override void Evaluate()
    {
        result = this.fontName;
    }
}
