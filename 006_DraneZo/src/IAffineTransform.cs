/// <summary>
/// Transform contract with both Copy and ICloneable.Clone, plus in-place Translate and Concat with
/// a bgg.
/// </summary>
internal interface IAffineTransform : System.ICloneable
{
    IAffineTransform Copy();
    void Translate(double dx, double dy);
    void Concat(bgg matrix);
}
