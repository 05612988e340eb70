/// <summary>
/// Adds segments, subdivides 2D and 3D float grids given source or target arrays, returns values
/// optionally normalized, and sets a color.
/// </summary>
internal interface IPathBuilder
{
bool HasValues();
void AddSegment(float x, float y, float t, float[] values);
float[][][] Subdivide3D( float x0, float y0, float x1, float y1, int rows, int columns, float[][][] grid);
float[][] Subdivide2D( float x, float y, float t, int count, float[][] source, float[][] target);
float[] GetValues(bool normalized);
void SetColor(System.Drawing.Color color);
}
