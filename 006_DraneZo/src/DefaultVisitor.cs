/// <summary>
/// Visitor whose visit method calls dcqn on the target and returns 1; its display name is looked up
/// in StringTable.
/// </summary>
internal sealed class DefaultVisitor : VisitorBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDisplayName()
    {
        return StringTable.bcuv(516340845);
    }

    public override int __n262f3d92b192abeed0d05a9a(loi target)
    {
        target.dcqn();
        return 1;
    }
}
