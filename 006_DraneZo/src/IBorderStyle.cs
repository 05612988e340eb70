/*
 * Getter and setter pairs for left and top borders. Widths are UnitValue and colors are
 * ColorValue.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

[ComVisible(true)]
[Config(ElementFlags.Visible | ElementFlags.Scriptable)]
internal interface IBorderStyle
{
    UnitValue GetLeftBorder();

    void SetLeftBorder(UnitValue value);

    UnitValue GetTopBorder();

    void SetTopBorder(UnitValue value);

    ColorValue GetLeftColor();

    void SetLeftColor(ColorValue value);

    ColorValue GetTopColor();

    void SetTopColor(ColorValue value);
}
