/// <summary>
/// A resource flagged as a placeholder that stores a name and an action. Its attach and detach
/// callbacks do nothing.
/// </summary>
internal sealed class PlaceholderItem : ResourceBase
{
    public PlaceholderItem(string name, ActionBase3 action)
    {
        resourceName = name;
        this.action = action;
        isPlaceholder = true;
    }

    public override void OnAttach(ActionBase3 action)
    {
    }

    public override void OnDetach()
    {
    }
}
