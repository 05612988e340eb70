/// <summary>
/// List item that can be selected and points to a target.
/// </summary>
internal sealed class SelectableItem : ListItemBase
{
    #region Fields

    /// <summary>
    /// Plain state. Setters store values without checks, and nothing is notified when selection or
    /// target changes.
    /// </summary>
    private bool selected;

    private ContainerKind target;

    #endregion

    #region Methods

    public bool IsSelected()
    {
        return selected;
    }

    public void SetSelected(bool value)
    {
        selected = value;
    }

    public ContainerKind GetTarget()
    {
        return target;
    }

    public void SetTarget(ContainerKind value)
    {
        target = value;
    }

    #endregion
}
