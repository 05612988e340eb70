/*
 * COM-visible geometry value exposing its rvi shape, float coordinates, scale and oux bounds, and
 * a string form built from compact, relative and precision settings.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[RemoteAccess((AccessFlags)3)]
internal interface IGeometryValue
{
    rvi GetShape();

    float[] GetCoordinates();

    float GetScale();

    oux GetBounds();

    string Format(bool compact, bool relative, int precision);
}
