/// <summary>
/// Single-method visitor over zfx.
/// </summary>
internal interface IVisitor2
{
    void Visit(zfx p0);
}
