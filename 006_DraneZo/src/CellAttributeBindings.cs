/*
 * Gives scripts read-write access to six attributes of a CellElement: five text values and one
 * integer span. Names come from ResourceStrings ids, and the label id matches the one used by the
 * source and profile bindings. Each getter forwards through ToCssValue, and each setter coerces
 * the script value with Convert.ChangeType before assigning it, so a conversion that throws leaves
 * the element unchanged.
 */
using System;

internal sealed class CellAttributeBindings : StylePropertyGroupBase<CellElement>
{
    public override string GetShapeName() {
        return ResourceStrings.GetString(990678035);
    }

    public override string GetLabelName() {
        return ResourceStrings.GetString(990690106);
    }

    /// <summary>
    /// Every entry is ReadWrite and binds a getter and a setter from below, so adding an attribute
    /// takes one entry here plus a matching pair of private methods.
    /// </summary>
    protected override void RegisterProperties(PropertyCollectionBase<CellElement>.PropertyRegistrar registrar)
    {
        registrar.AddProperty(ResourceStrings.GetString(990690178), ValueKind.ReadWrite, new PropertyGetter<CellElement, CssValue>(GetAlign), new PropertySetter<CellElement, CssValue>(SetAlign));
        registrar.AddProperty(ResourceStrings.GetString(990462036), ValueKind.ReadWrite, new PropertyGetter<CellElement, CssValue>(GetCh), new PropertySetter<CellElement, CssValue>(SetCh));
        registrar.AddProperty(ResourceStrings.GetString(990678481), ValueKind.ReadWrite, new PropertyGetter<CellElement, CssValue>(GetChOff), new PropertySetter<CellElement, CssValue>(SetChOff));
        registrar.AddProperty(ResourceStrings.GetString(990504110), ValueKind.ReadWrite, new PropertyGetter<CellElement, CssValue>(GetSpan), new PropertySetter<CellElement, CssValue>(SetSpan));
        registrar.AddProperty(ResourceStrings.GetString(990433282), ValueKind.ReadWrite, new PropertyGetter<CellElement, CssValue>(GetVAlign), new PropertySetter<CellElement, CssValue>(SetVAlign));
        registrar.AddProperty(ResourceStrings.GetString(990438813), ValueKind.ReadWrite, new PropertyGetter<CellElement, CssValue>(GetWidth), new PropertySetter<CellElement, CssValue>(SetWidth));
    }

    private CssValue GetAlign(CellElement element) {
        return ToCssValue(element.Align);
    }

    /// <summary>
    /// String targets accept any convertible value: a number such as 12.5 becomes its text under
    /// the current culture, and null stays null.
    /// </summary>
    private void SetAlign(CellElement element, CssValue value) {
        element.Align = (string)System.Convert.ChangeType(value.ToObject(), typeof(string));
    }

    private CssValue GetCh(CellElement element) {
        return ToCssValue(element.Ch);
    }

    private void SetCh(CellElement element, CssValue value) {
        element.Ch = (string)System.Convert.ChangeType(value.ToObject(), typeof(string));
    }

    private CssValue GetChOff(CellElement element) {
        return ToCssValue(element.ChOff);
    }

    private void SetChOff(CellElement element, CssValue value) {
        element.ChOff = (string)System.Convert.ChangeType(value.ToObject(), typeof(string));
    }

    private CssValue GetSpan(CellElement element) {
        return ToCssValue(element.Span);
    }

    /// <summary>
    /// Span is the only integer field; Convert.ChangeType rounds halves to even, so 2.5 becomes 2
    /// and 3.5 becomes 4, it parses text such as "3", and it throws OverflowException for values
    /// beyond the Int32 range.
    /// </summary>
    private void SetSpan(CellElement element, CssValue value) {
        element.Span = (int)System.Convert.ChangeType(value.ToObject(), typeof(int));
    }

    private CssValue GetVAlign(CellElement element) {
        return ToCssValue(element.VAlign);
    }

    private void SetVAlign(CellElement element, CssValue value) {
        element.VAlign = (string)System.Convert.ChangeType(value.ToObject(), typeof(string));
    }

    private CssValue GetWidth(CellElement element) {
        return ToCssValue(element.Width);
    }

    private void SetWidth(CellElement element, CssValue value) {
        element.Width = (string)System.Convert.ChangeType(value.ToObject(), typeof(string));
    }
}
