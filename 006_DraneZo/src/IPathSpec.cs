/*
 * COM-visible path description: path, float values, offset, transform, and formatting at a given
 * precision.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Attribute2(IAttributeValue2.All)]
internal interface IPathSpec
{
    gqx GetPath();
    float[] GetValues();
    float GetOffset();
    pfq GetTransform();
    string Format(bool first, bool second, int precision);
}
