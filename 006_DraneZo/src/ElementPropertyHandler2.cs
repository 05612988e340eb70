/*
 * Binds an SvgElementItem to script with an id that can be read and written, plus four read-only
 * properties that expose related objects. Object-valued properties are wrapped through
 * ValueConverter with this handler's context. Each comes back as null when the underlying value is
 * null.
 */
using System;

internal sealed class ElementPropertyHandler2 : BindingBase<SvgElementItem>
{
    public override string GetTypeName()
    {
        return StringTable.Get(-74615675);
    }

    public override string GetBaseTypeName()
    {
        return StringTable.Get(-74623466);
    }

    protected override void RegisterElementProperties(BindingContext<SvgElementItem>.PropertyBuilder builder)
    {
        builder.AddProperty(StringTable.Get(-74894929), ValueKind.ReadWrite, this.GetId, this.SetId);
        builder.AddProperty(StringTable.Get(-74618658), ValueKind.ReadOnly, GetOwnerSvgElement, null);
        builder.AddProperty(StringTable.Get(-74618688), ValueKind.ReadOnly, element => element.ViewportElement != null ? ValueConverter.Wrap(element.ViewportElement, this.GetContext()).ToBindingValue() : null, null);
        builder.AddProperty(StringTable.Get(-74623453), ValueKind.ReadOnly, GetClassName, null);
        builder.AddProperty(StringTable.Get(-74876776), ValueKind.ReadOnly, GetStyle, null);
    }

    private BindingValue GetId(SvgElementItem element)
    {
        return this.ToValue(element.Id);
    }

    private void SetId(SvgElementItem element, BindingValue value)
    {
        // Convert.ChangeType to string turns a null object into null and a number into its text in
        // the current culture, so assigning 1.5 may yield "1.5" or "1,5".
        element.Id = (string)Convert.ChangeType(value.ToObject(), typeof(string));
    }

    private BindingValue GetOwnerSvgElement(SvgElementItem element)
    {
        return element.OwnerSVGElement != null ? ValueConverter.Wrap(element.OwnerSVGElement, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetViewportElement(SvgElementItem element)
    {
        return element.ViewportElement != null ? ValueConverter.Wrap(element.ViewportElement, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetClassName(SvgElementItem element)
    {
        return element.ClassName != null ? ValueConverter.Wrap(element.ClassName, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetStyle(SvgElementItem element)
    {
        DomNode2 style;
        // Style is tested with as, so a style that is not a DomNode2 is reported as null even when
        // it is present.
        return (style = ((object)element.Style as DomNode2)) != null ? ValueConverter.Wrap(style, this.GetContext()).ToBindingValue() : null;
    }
}
