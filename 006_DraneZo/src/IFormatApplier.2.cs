/// <summary>
/// Extends IAttributeSource with a family of Apply overloads that each take a target object and an
/// ILabelInfo style, differing in which font, display name, size, position and bold or italic
/// values come with them. ApplyValue alone takes a single object and no style.
/// </summary>
internal interface IFormatApplier : IAttributeSource {
    void ApplyIntRange(object textOrCode, int x, int y, int height, ILabelInfo style);
    void ApplyDefault(object textOrCode, ILabelInfo style);
    void ApplyStringRange(object text, string font, int width, int height, ILabelInfo style);
    void ApplyStringValue(object text, string font, int height, ILabelInfo style);
    void ApplyStringFlags(object text, string fontName, int height, bool isBold, bool isItalic, ILabelInfo style);
    void ApplyStringPair(object text, string fontName, string displayName, int height, bool isBold, bool isItalic, ILabelInfo style);
    void ApplyNamedPair(object text, string font, string displayName, ILabelInfo style);
    void ApplyNamedFlag(object text, string font, bool isBold, ILabelInfo style);
    void ApplyNamed(object text, string font, ILabelInfo style);
    void ApplyNamedString(object text, string font, string displayName, ILabelInfo style);
    void ApplyValue(object value);
}
