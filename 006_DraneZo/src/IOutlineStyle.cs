/*
 * Outline color and width, given as a System.Drawing Color and a float.
 */
using System.Drawing;
using System.Runtime.InteropServices;

#pragma warning disable 1591

[ComVisible(true)]
[Config(ElementFlags.Visible | ElementFlags.Scriptable)]
internal interface IOutlineStyle
{
    Color GetColor();

    void SetColor(Color color);

    float GetWidth();

    void SetWidth(float width);
}
