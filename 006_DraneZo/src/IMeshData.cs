/// <summary>
/// Mesh data with settable vertex sources, float weights and float normals, built on the
/// pattern-brush and controller-provider contracts.
/// </summary>
internal interface IMeshData : IPatternBrush, IControllerProvider
{
    IPointSource[] GetVertices();

    void SetVertices(IPointSource[] p0);

    float[] GetWeights();

    void SetWeights(float[] p0);

    float[] GetNormals();

    void SetNormals(float[] p0);
}
