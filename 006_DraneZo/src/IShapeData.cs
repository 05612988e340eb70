/*
 * Declares COM-visible shape data with geometry, float values, scale and style, plus output as a
 * path string whose relative, compact and precision options the caller chooses.
 */
using System.Reflection.Emit;
using DraneZo;
using DraneZo.Facades;

[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.ezei | ExposureLevel.ezej)]
internal interface  IShapeData{
    lsj GetGeometry();
    float[] GetValues();
    float GetScale();
    aait GetStyle();
    string ToPathString(bool relative, bool compact, int precision);
}
