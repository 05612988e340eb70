/// <summary>
/// Describes a font by its family, its style and bold and italic flags, and adds an Apply action.
/// </summary>
internal interface IFontDescriptor2
{
    qdd GetFamily();

    qwa GetStyle();

    bool IsBold();

    bool IsItalic();

    void Apply();
}
