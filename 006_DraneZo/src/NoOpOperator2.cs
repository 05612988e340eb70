/// <summary>
/// A static resource that holds a name and an action; attaching it or releasing it has no effect.
/// </summary>
internal sealed class NoOpOperator2
    : ResourceBase
{
    public NoOpOperator2(string name, ActionBase3 action)
    {
        resourceName = name;
        resourceAction = action;
        isStatic = true;
    }

    public override void Attach(ActionBase3 action)
    {
    }

    public override void Release()
    {
    }
}
