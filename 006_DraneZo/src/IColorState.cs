/*
 * COM-visible contract for reading and writing a System.Drawing color and a float opacity.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.Public)]
internal interface IColorState
{
    Color GetColor();
    void SetColor(Color color);
    float GetOpacity();
    void SetOpacity(float opacity);
}
