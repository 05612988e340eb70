/// <summary>
/// Holds one subscription and removes it from a context-owned collection when detached.
/// </summary>
internal sealed class ContextSubscriptionBehavior : ContextBehavior
{
    private readonly kpv subscription;

    internal ContextSubscriptionBehavior(NodeListBase owner, kpv subscription) : base(owner)
    {
        this.subscription = subscription;
    }
    internal override void OnDetach(NodeFilter filter)
    {
        // Base detach runs before the subscription is removed.
        base.OnDetach(filter);
        ((TaskHost)aadz().Context).ajkd<lnl>().akng().Remove(subscription);
    }
}
