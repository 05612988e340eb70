using System.ComponentModel;

/// <summary>
/// Font family property
/// </summary>
internal sealed class FontFamilyProperty : IResources, IIdentified2
{
    /// <summary>
    /// NullValue marks an unset family until SetFontFamily is called.
    /// </summary>
    private FontFamilyProperty.WfontFamilyType fontFamily = FontFamilyProperty.WfontFamilyType.NullValue;

    public FontFamilyProperty()
    {
    }

    /// <summary>
    /// Get attributes for current class
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        return new[] {ItemDescriptor2.CreateDescribed<WfontFamilyType>(StringDecoder2.GetString(1580719538), fontFamily)};
    }

    /// <summary>
    /// Get children for current class
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[] {};
    }

    /// <summary>
    /// Get font family string for current element
    /// </summary>
    public string GetIdentifier()
    {
        // Returns the enum member name (e.g. "Roman"), not the lower-case Description text.
        return fontFamily.ToString();
    }

    /// <summary>
    /// Get font family type
    /// </summary>
    public WfontFamilyType GetFontFamily()
    {
        return fontFamily;
    }

    /// <summary>
    /// Set font family type
    /// </summary>
    /// <param name="fontStyle"></param>
    public void SetFontFamily(WfontFamilyType fontStyle)
    {
        fontFamily = fontStyle;
    }

    /// <summary>
    /// Numeric values are fixed 0 to 6; the Description strings are the lower-case names exposed
    /// through the attributes.
    /// </summary>
    internal enum WfontFamilyType
    {
        [Description("decorative")] Decorative = 0,

        [Description("modern")] Modern = 1,

        [Description("roman")] Roman = 2,

        [Description("script")] Script = 3,

        [Description("swiss")] Swiss = 4,

        [Description("auto")] Auto = 5,

        [Description("null value")] NullValue = 6,
    }
}
