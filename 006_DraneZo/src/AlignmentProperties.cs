/*
 * Exposes an AlignmentElement's Align string to scripts as a single read-write property.
 */
using System;

internal sealed class AlignmentProperties : StylePropertyGroupBase<AlignmentElement>
{
    public override string Name
    {
        get { return ResourceStrings.GetString(990678690); }
    }

    public override string Description
    {
        get { return ResourceStrings.GetString(990690106); }
    }

    protected override void RegisterProperties(PropertyCollectionBase<AlignmentElement>.PropertyRegistrar registrar)
    {
        registrar.RegisterProperty(ResourceStrings.GetString(990690178), ValueKind.ReadWrite, new PropertyGetter<AlignmentElement, CssValue>(GetAlign), new PropertySetter<AlignmentElement, CssValue>(SetAlign));
    }

    private CssValue GetAlign(AlignmentElement element)
    {
        return CreateValue(element.Align);
    }

    /// <summary>
    /// The script value is converted to string with Convert.ChangeType, so a number such as 3 is
    /// stored as "3". The getter returns Align unchanged through CreateValue.
    /// </summary>
    private void SetAlign(AlignmentElement element, CssValue value)
    {
        element.Align = (string)Convert.ChangeType(value.ToObject(), typeof(string));
    }
}
