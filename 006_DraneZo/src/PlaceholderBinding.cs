/// <summary>
/// Binds a key to an action with AutoTraverse switched off; attaching and detaching do nothing.
/// </summary>
internal sealed class PlaceholderBinding : ResourceBase
{
    public PlaceholderBinding(string code, ActionBase3 p)
    {
        this.Key = code;
        this.Action = p;
        this.AutoTraverse = false;
    }

    #region Invalidation

    public override void OnAttach(ActionBase3 aAgregate)
    {
    }

    public override void OnDetach()
    {
    }

    #endregion
}
