/// <summary>
/// Builds an IScriptTransform from an IGraphicsCanvas2, a byte array and a string.
/// </summary>
internal interface ITransformProvider
{
    IScriptTransform Transform(IGraphicsCanvas2 p0, byte[] p1, string p2);
}
