/// <summary>
/// Mesh builder contract with an emptiness check, building from three floats and an array,
/// subdivision and interpolation of nested float arrays, normals and a colour fill.
/// </summary>
interface IMeshBuilder
{
    bool IsEmpty();
    void Build(float p0, float p1, float p2, float[] p3);
    float[][][] Subdivide(float p0, float p1, float p2, float p3, int p4, int p5, float[][][] p6);
    float[][] Interpolate(float p0, float p1, float p2, int p3, float[][] p4, float[][] p5);
    float[] Normals(bool p0);
    void Fill(System.Drawing.Color p0);
}
