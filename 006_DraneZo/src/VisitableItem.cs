/// <summary>
/// Abstract base whose items each take an ItemVisitor and return a VisitableItem from Clone.
/// </summary>
internal abstract class VisitableItem
{
    public abstract void Accept(ItemVisitor visitor);
    public abstract VisitableItem Clone();
}
