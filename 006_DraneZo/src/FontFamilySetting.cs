using System;
using System.ComponentModel;
internal sealed class FontFamilySetting : IPairProvider, INamed {
    /// <summary>
    /// Represents font family type.
    /// </summary>
    internal enum WfontFamilyType {
        /// <summary>
        /// Numeric values follow declaration order, from Decorative as 0 to NullValue as 6, so
        /// inserting a member shifts the later ones.
        /// </summary>
        [Description("decorative")]
        Decorative,
        [Description("modern")]
        Modern,
        [Description("roman")]
        Roman,
        [Description("script")]
        Script,
        [Description("swiss")]
        Swiss,
        [Description("auto")]
        Auto,
        [Description("null value")]
        NullValue
    }
    /// <summary>
    /// NullValue marks a family that has not been set.
    /// </summary>
    private WfontFamilyType fontFamily = WfontFamilyType.NullValue;
    public PropertyValue[] GetPairs() {
        return new PropertyValue[1]
        {
            PropertyValue.Create<WfontFamilyType>(StringTable.Get(-1036684192), fontFamily)
        };
    }
    public ChildItem[] GetSlices() {
        return Array.Empty<ChildItem>();
    }
    /// <summary>
    /// This returns the member name, such as "Swiss", not the Description text "swiss".
    /// </summary>
    public string GetName() {
        return fontFamily.ToString();
    }
    public WfontFamilyType GetFontFamily() {
        return fontFamily;
    }
    public void SetFontFamily(WfontFamilyType value) {
        fontFamily = value;
    }
}
