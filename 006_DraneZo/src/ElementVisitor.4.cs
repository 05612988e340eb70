/// <summary>
/// Abstract visitor whose subclasses implement Visit for a qkv element; derives from rgs.
/// </summary>
internal abstract class ElementVisitor : rgs
{
    internal abstract void Visit(qkv element);
}
