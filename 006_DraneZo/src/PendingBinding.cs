/// <summary>
/// Binding whose new value is its value before the change.
/// </summary>
internal sealed class PendingBinding : ResourceBase
{
    public PendingBinding(string valueBefore, ActionBase3 action)
    {
        this.valueBefore = valueBefore;
        this.action = action;
        this.initialChange = true;
    }

    public override void Attach(ActionBase3 action)
    {
    }

    /// <summary>
    /// Restores the value captured at construction, so repeated calls give the same result.
    /// </summary>
    public override void Apply()
    {
        this.newValue = this.valueBefore;
    }
}
