/*
 * Produces ItemSettings from a name, a System.Drawing FontStyle and a flag, from a FontStyle
 * alone, or from defaults.
 */
using System.Drawing;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IFontFactory {
    ItemSettings CreateFont(string p0, FontStyle p1, bool p2);
    ItemSettings CreateStyledFont(FontStyle p0);
    ItemSettings CreateDefaultFont();
}
