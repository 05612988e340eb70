/// <summary>
/// Abstract ResourceBase whose subclasses supply vertex and normal data as flat float arrays.
/// </summary>
internal abstract class GlyphGeometry : ResourceBase
{
    public abstract float[] GetVertices();
    public abstract float[] GetNormals();
}
