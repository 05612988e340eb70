/// <summary>
/// Transform target that can also clip to an integer rectangle or to a triangle given by three
/// integers.
/// </summary>
internal interface IClipSink : ITransformTarget
{
    void ClipRect(int x, int y, int width, int height);
    void ClipTriangle(int first, int second, int third);
}
