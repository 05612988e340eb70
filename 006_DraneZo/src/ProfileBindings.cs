/*
 * Exposes the single Profile text of a ProfileElement to scripts as one read-write property, named
 * from ResourceStrings. The getter forwards through ToCssValue, and the setter converts with
 * Convert.ChangeType, so null stays null and other convertible values become their text.
 */
using System;

internal sealed class ProfileBindings : StylePropertyGroupBase<ProfileElement>
{
    public override string GetCatalogName() {
        return ResourceStrings.GetString(990687554);
    }

    public override string GetProfileValueName() {
        return ResourceStrings.GetString(990690106);
    }

    protected override void RegisterProperties(PropertyCollectionBase<ProfileElement>.PropertyRegistrar registrar)
    {
        registrar.AddProperty(ResourceStrings.GetString(990687672), ValueKind.ReadWrite, new PropertyGetter<ProfileElement, CssValue>(GetProfile), new PropertySetter<ProfileElement, CssValue>(SetProfile));
    }

    private CssValue GetProfile(ProfileElement element) {
        return ToCssValue(element.Profile);
    }

    private void SetProfile(ProfileElement element, CssValue value) {
        element.Profile = (string)System.Convert.ChangeType(value.ToObject(), typeof(string));
    }
}
