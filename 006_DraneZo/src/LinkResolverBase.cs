/*
 * Base for link handlers. Subclasses implement Handle, and HandleAsync wraps it synchronously.
 * ResolveKind picks a compression mode from the plan's payload, and ResolveHref turns a plan into
 * a link string.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Type)]
internal abstract class LinkResolverBase
{
    public abstract void Handle(ExecutionPlan plan, Request request);

    [Scope(ElementKind.Default)]
    internal CompressionMode2 ResolveKind(ExecutionPlan plan, StreamContext context) {
        // Token01 gives the enum's default value, Token04 and Token07 use the session's fast mode,
        // and any other payload uses the default mode.
        if (plan.GetPayload() == Config2.Tokens.Token01)
            return default;
        if (plan.GetPayload() == Config2.Tokens.Token04 || plan.GetPayload() == Config2.Tokens.Token07)
            return context.GetScope().GetSession().GetCompressionSettings().GetFastMode();
        return context.GetScope().GetSession().GetCompressionSettings().GetDefaultMode();
    }

    public virtual System.Threading.Tasks.Task HandleAsync(
      ExecutionPlan plan,
      Request request,
      System.Threading.CancellationToken cancellationToken)
    {
        // Cancellation is checked once before Handle runs. Exceptions from Handle reach the caller
        // directly instead of being stored in the returned task.
        cancellationToken.ThrowIfCancellationRequested();
        this.Handle(plan, request);
        return System.Threading.Tasks.Task.CompletedTask;
    }

    public virtual string ResolveHref(ExecutionPlan plan, Request request) {
        // The explicit states are checked first; only an unmatched state reaches the fallback
        // logic, which requires a fallback.
        if (plan.GetState() == LinkKind.Target)
            return plan.GetTarget().Href;
        if (plan.GetState() == LinkKind.Label)
            return plan.GetLabel();
        if (plan.GetState() == LinkKind.Fallback)
            return plan.GetFallback().Href;
        if (plan.GetState() == LinkKind.Default)
            return plan.GetTarget().Href;
        if (plan.GetFallback() == null)
            throw new InvalidOperationException("Link field is not set.");
        ResourceResolver3 resolver = request.Resolver;
        // The fallback's absolute Href is used when there is no current plan, the protocol is
        // "code", or the protocol or host differs; otherwise the URL is built relative to the
        // current plan's fallback. The target's Search and Hash are appended in both cases, so a
        // target must be set.
        return (request.GetCurrentPlan() == null
                || plan.GetFallback().Protocol == "code"
                || request.GetCurrentPlan().GetFallback().Protocol != plan.GetFallback().Protocol
                || request.GetCurrentPlan().GetFallback().Host != plan.GetFallback().Host
            ? plan.GetFallback().Href
            : resolver.GetSession().GetLinkBuilder().BuildRelativeUrl(request.GetCurrentPlan().GetFallback(), plan.GetFallback(), resolver.GetSession().GetOptions()))
            + plan.GetTarget().Search + plan.GetTarget().Hash;
    }
}
