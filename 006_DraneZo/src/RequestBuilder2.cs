/*
 * Fluent builder that lays out lines for one measurer: SetTarget is required, SetEnabled is
 * optional, and Build runs a new LineLayouter on the scope's context each time it is called.
 */
using System;

internal sealed class RequestBuilder2
{
    private readonly ResourceScope3 scope;
    private readonly IGraphicsContext graphics;
    private BoundsMeasurer target;
    /// <summary>
    /// Null means SetEnabled was never called.
    /// </summary>
    private bool? enabled;

    public RequestBuilder2 SetTarget(BoundsMeasurer target)
    {
        if (target == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580335412));
        }
        this.target = target;
        return this;
    }

    public RequestBuilder2 SetEnabled(bool enabled)
    {
        this.enabled = enabled;
        return this;
    }

    public BoundsMeasurer Build()
    {
        if (target == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580335561));
        }
        LineLayouter layouter = new LineLayouter(scope.GetContext());
        // Without an explicit value, the flag falls back to PageSettings3.ActivationAccess for the
        // context's gsor() value.
        bool isEnabled = enabled.HasValue ? enabled.Value : PageSettings3.ActivationAccess.GetIsActive(scope.GetContext().gsor());
        return layouter.LayoutLines(graphics, target, isEnabled);
    }
}
