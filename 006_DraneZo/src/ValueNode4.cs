/// <summary>
/// Abstract NumberFormatterBase subclass that leaves the key, the graphics visit, name lookup and
/// ToString to its subclasses.
/// </summary>
internal abstract class ValueNode4 : NumberFormatterBase
{
    public abstract override string GetKey();
    public abstract override void Accept(IGraphicsContext3 context);
    public abstract override int IndexOf(string name);
    public abstract override string ToString();
}
