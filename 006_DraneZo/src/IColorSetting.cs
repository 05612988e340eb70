/*
 * COM-visible getter and setter pairs for a Color and a float width.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.All)]
internal interface IColorSetting
{
    Color GetColor();

    void SetColor(Color color);

    float GetWidth();

    void SetWidth(float width);
}
