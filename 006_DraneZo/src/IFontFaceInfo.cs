using System.Runtime.InteropServices;

using DraneZo.Text;

/// <summary>
/// Weight is an unsigned 16-bit value. Italic is reported as its own flag, separate from GetStyle.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ElementType(ElementKind.Native)]
internal interface IFontFaceInfo {
    string GetFamilyName();

    kud GetStyle();

    string GetFullName();

    ushort GetWeight();

    bool IsItalic();
}
