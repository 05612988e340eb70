/*
 * Exposes a color element to scripts by giving its element name and namespace and registering four
 * numeric constants, three read-only properties, one read-write text property and three methods.
 * The read-only getters turn a non-null FormInfo into a script value through
 * CollectionWrapperFactory with the map's current context, and return null when the element holds
 * none. The method handlers unpack positional script arguments, cast or convert them, and forward
 * them to the element.
 */
using System;

internal sealed class ColorElementMap : StylePropertyGroupBase<ColorElement>
{
    public override string ElementName()
    {
        return ResourceStrings.GetString(990675204);
    }

    public override string NamespaceUri()
    {
        return ResourceStrings.GetString(990597615);
    }

    protected override void DefineProperties(PropertyCollectionBase<ColorElement>.PropertyRegistrar a)
    {
        // The four constants hold the numbers 0 to 3 in registration order, and each name comes
        // from the resource table.
        a.AddConstant(ResourceStrings.GetString(990675211), CreateNumber(0));
        a.AddConstant(ResourceStrings.GetString(990675311), CreateNumber(1));
        a.AddConstant(ResourceStrings.GetString(990675276), CreateNumber(2));
        a.AddConstant(ResourceStrings.GetString(990675370), CreateNumber(3));
        a.AddProperty(ResourceStrings.GetString(990675339), ValueKind.ReadOnly, GetColorType, null);
        a.AddProperty(ResourceStrings.GetString(990675451), ValueKind.ReadOnly, color =>
        {
            FormInfo value = color.RgbColor;
            return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
        }, null);
        a.AddProperty(ResourceStrings.GetString(990675434), ValueKind.ReadOnly, GetIccColor, null);
        // This is the only property with a setter: reads wrap CSSText as a string value and writes
        // go through SetCssText.
        a.AddProperty(ResourceStrings.GetString(990597270), ValueKind.ReadWrite, k => WrapValue(k.CSSText), SetCssText);
        a.AddMethod(ResourceStrings.GetString(990675417), InvokeSetRgbColor);
        a.AddMethod(ResourceStrings.GetString(990675403), InvokeSetRgbColorIccColor);
        a.AddMethod(ResourceStrings.GetString(990674989), InvokeSetColor);
    }

    private CssValue GetColorType(ColorElement a)
    {
        return WrapValue(a.ColorType);
    }

    private CssValue GetRgbColor(ColorElement a)
    {
        FormInfo value = a.RgbColor;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetIccColor(ColorElement a)
    {
        FormInfo value = a.IccColor;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetCssText(ColorElement a)
    {
        return WrapValue(a.CSSText);
    }

    private void SetCssText(ColorElement a, CssValue b)
    {
        // Convert.ChangeType turns any IConvertible primitive, such as the number 5, into its
        // string form using the current culture, and a value that cannot be converted throws.
        a.CSSText = (string)Convert.ChangeType(b.GetPrimitiveValue(), typeof(string));
    }

    private void InvokeSetRgbColor(ColorElement a, CssValue[] b)
    {
        // Needs at least one argument whose value is a string; fewer arguments throw
        // IndexOutOfRangeException and a non-string throws InvalidCastException.
        string c = (string)b[0].GetValue();
        a.ColorRGB(c);
    }

    private void InvokeSetRgbColorIccColor(ColorElement a, CssValue[] b)
    {
        string c = (string)b[0].GetValue();
        string d = (string)b[1].GetValue();
        a.ColorRGBIccColor(c, d);
    }

    private void InvokeSetColor(ColorElement a, CssValue[] b)
    {
        // The first argument is converted rather than cast, so a script number 2.0 becomes 2, and
        // anything outside 0 to 65535 throws OverflowException; the other two arguments must be
        // strings.
        ushort c = (ushort)Convert.ChangeType(b[0].GetValue(), typeof(ushort));
        string d = (string)b[1].GetValue();
        string e = (string)b[2].GetValue();
        a.ColorColor(c, d, e);
    }

}
