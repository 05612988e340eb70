/*
 * COM-visible contract holding a System.Drawing.Color and a float weight, each with a getter and a
 * setter.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Attribute2(IAttributeValue2.All)]
internal interface IColorStyle
{
    System.Drawing.Color Color();
    void SetColor(System.Drawing.Color color);
    float Weight();
    void SetWeight(float weight);
}
