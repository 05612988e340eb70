/// <summary>
/// Visitor contract over Pen objects that also requires subclasses to supply a copy.
/// </summary>
internal abstract class ElementVisitorBase
{
    public abstract void Visit(Pen pen);
    public abstract ElementVisitorBase Clone();
}
