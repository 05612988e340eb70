/*
 * A zero target matches any collection that has at least one item; a nonzero target requires the
 * item count to equal it exactly.
 */
#nullable enable

internal sealed class ItemCountMatcher : FilterRule
{
  public override bool MatchesCount(ValueContext context)
  {
    return this.GetTargetCount() != 0 ? context.GetCollection().GetItemCount() == this.GetTargetCount() : context.GetCollection().GetItemCount() > this.GetTargetCount();
  }
}
