/*
 * Binds one read-write Width entry on a SizedElement: the getter passes Width through fazb and the
 * setter converts the incoming value to int before assigning it.
 */
using System;

internal sealed class WidthColumns : BindingBase<SizedElement>
{
    public override string WidthTitle()
    {
        return StringTable.xmn(-74614718);
    }

    public override string WidthDescription()
    {
        return StringTable.xmn(-74625644);
    }

    protected override void BuildWidthColumn(BindingContext<SizedElement>.PropertyBuilder columns)
    {
        columns.fazh(StringTable.xmn(-74902733), ValueKind.ReadWrite, new Func<SizedElement, BindingValue>(GetWidth), new Action<SizedElement, BindingValue>(SetWidth));
    }

    private BindingValue GetWidth(SizedElement element)
    {
        SizedElement source = element;
        BindingValue value = fazb(source.Width);
        return value;
    }

    /// <summary>
    /// Convert.ChangeType rounds the double 12.5 to 12 and 13.5 to 14, parses "40" to 40 and throws
    /// on null. Width is set only after conversion succeeds.
    /// </summary>
    private void SetWidth(SizedElement element, BindingValue value)
    {
        SizedElement target = element;
        BindingValue input = value;
        target.Width = (int)Convert.ChangeType(input.abdk(), typeof(int));
    }
}
