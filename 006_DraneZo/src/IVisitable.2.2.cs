/// <summary>
/// Lets an ItemVisitor be applied to this item without the caller knowing its concrete type.
/// </summary>
internal interface IVisitable
{
    void Accept(ItemVisitor visitor);
}
