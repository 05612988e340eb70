/// <summary>
/// Matches items whose owner, read through item.clun().fiin(), equals by == the owner passed to the
/// constructor.
/// </summary>
internal sealed class OwnerFilter : MatcherBase<OwnedItem> {
    private readonly OwnerHandle owner;
    public OwnerFilter(OwnerHandle owner) {
        this.owner = owner;
    }
    public override bool MatchesOwner(OwnedItem item) {
        OwnerHandle itemOwner = item.clun().fiin();
        return itemOwner == owner;
    }
}
