/*
 * An always-active, enabled and locked entry keyed "transparent", whose Resolve parses a length
 * from the entry itself and keeps the number's text as computedValue.
 */
using System.Drawing.Drawing2D;

internal sealed class ElementCountEntry : ModelBase
{
    public ElementCountEntry(string a, ReportElement b)
    {
        rawText = a;
        target = b;
        key = "transparent";
        isActive = true;
        isEnabled = true;
        isLocked = true;
    }

    public override void Resolve()
    {
        // The whole entry is passed to the parser; only the string form of the result is kept.
        var num = UnitParser.ParseLength((ModelBase) this);
        var item = num.ToString();
        computedValue = item;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement a) { }
}
