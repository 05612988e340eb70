internal sealed class ItemCounter : ResourceBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ItemCounter"/> class.
    /// </summary>
    /// <param name="name">The label.</param>
    /// <param name="variable">The observed action.</param>
    public ItemCounter(string name, ActionBase3 variable)
    {
        this.VariableLabel = name;
        this.Variable = variable;
        this.Element = "set-dash";
        this.Stopped = true;
        this.Encoding = true;
        this.Tolerant = true;
    }

    /// <summary>
    /// Update value text with the current count.
    /// </summary>
    public override void UpdateValueText()
    {
        // The count is recomputed on every call and stored as decimal text.
        int count = Formatter.CountItems(this);
        this.Value = count.ToString();
    }

    /// <summary>
    /// Called when the observed action changes.
    /// </summary>
    /// <param name="action">Changed action.</param>
    public override void OnChanged(ActionBase3 action)
    {
    }
}
