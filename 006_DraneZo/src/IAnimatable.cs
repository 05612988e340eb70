/// <summary>
/// Contract for a disposable document node that exposes opacity and an x-y offset pair, each with a
/// getter and a setter.
/// </summary>
internal interface IAnimatable : IDocumentReader, INode2, System.IDisposable
{
    float GetOpacity2();
    void SetOpacity(float p0);
    System.Tuple<float, float> GetOffset();
    void SetOffset(System.Tuple<float, float> p0);
}
