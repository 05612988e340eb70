/*
 * Exposes a format's settings as explicit get_ and set_ method pairs instead of C# properties,
 * with padding using GetPadding and SetPadding and the name readable only through GetName. Most
 * numeric settings are ints, Opacity is a float and Code is a short, while borders, tabs, shading,
 * spacing, format, raw bytes and style are passed as objects. ListSections enumerates Section
 * values, and ComputeRatio derives a double from an int state.
 */
using System.Collections.Generic;
using System.Collections;
internal interface IFormatSettings : IFormatBase {
    string GetName();
    IIndexedCollection get_Borders();
    void set_Borders(IIndexedCollection value);
    IEnumerable<Section> ListSections();
    Shading get_Shading();
    void set_Shading(Shading value);
    int get_Indent();
    void set_Indent(int value);
    TabStopList get_Tabs();
    void set_Tabs(TabStopList value);
    Spacing get_Spacing();
    void set_Spacing(Spacing value);
    int get_LeftIndent();
    void set_LeftIndent(int value);
    int get_RightIndent();
    void set_RightIndent(int value);
    int get_FirstLineIndent();
    void set_FirstLineIndent(int value);
    int get_SpaceBefore();
    void set_SpaceBefore(int value);
    int get_SpaceAfter();
    void set_SpaceAfter(int value);
    int get_LineSpacing();
    void set_LineSpacing(int value);
    int get_Alignment();
    void set_Alignment(int value);
    int get_OutlineLevel();
    void set_OutlineLevel(int value);
    int get_FontSize();
    void set_FontSize(int value);
    int get_FontWeight();
    void set_FontWeight(int value);
    int get_Kerning();
    void set_Kerning(int value);
    int get_Position();
    void set_Position(int value);
    int get_ColorIndex();
    void set_ColorIndex(int value);
    int get_Rotation();
    void set_Rotation(int value);
    int get_Width();
    void set_Width(int value);
    float get_Opacity();
    void set_Opacity(float value);
    bool get_IsBold();
    void set_IsBold(bool value);
    Padding GetPadding();
    void SetPadding(Padding value);
    bool get_IsItalic();
    void set_IsItalic(bool value);
    bool get_IsUnderlined();
    void set_IsUnderlined(bool value);
    IResourceReader get_Format();
    void set_Format(IResourceReader value);
    byte[] get_Data();
    void set_Data(byte[] value);
    short get_Code();
    void set_Code(short value);
    /// <summary>
    /// Limit and Offset are nullable shorts, so null is a setting distinct from zero and
    /// implementations must accept it.
    /// </summary>
    short? get_Limit();
    void set_Limit(short? value);
    short? get_Offset();
    void set_Offset(short? value);
    StyleRef get_Style();
    void set_Style(StyleRef value);
    double ComputeRatio(int state);
}
