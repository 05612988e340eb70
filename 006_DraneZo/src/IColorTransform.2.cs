/*
 * Converts color components one color at a time into a caller-supplied array, or in bulk over rows
 * and three-level grids, and it can also take a System.Drawing Color.
 */
using System.Drawing;

internal interface IColorTransform
{
    bool IsIdentity();
    void Apply(float c0, float c1, float c2, float[] result);
    float[][][] ApplyToGrid(float c0, float c1, float c2, float c3, int width, int height, float[][][] grid);
    float[][] ApplyToRows(float c0, float c1, float c2, int count, float[][] source, float[][] target);
    float[] GetComponents(bool normalized);
    void SetColor(Color color);
}
