/// <summary>
/// Interpolates at an x, y, t point into a caller-supplied array, builds column-by-row grids and
/// matrices, returns weights and accepts a color.
/// </summary>
internal interface IMeshBuilder
{
    bool IsValid();
    void Interpolate(float x, float y, float t, float[] result);
    float[][][] BuildGrid(float x0, float y0, float x1, float y1, int columns, int rows, float[][][] grid);
    float[][] BuildMatrix(float x, float y, float t, int count, float[][] source, float[][] target);
    float[] GetWeights(bool normalized);
    void SetColor(System.Drawing.Color color);
}
