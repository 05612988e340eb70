/// <summary>
/// Records its name and context in inherited fields and ignores every result and completion call.
/// </summary>
internal sealed class NoOpHandler : BaseHandler
{
    public NoOpHandler(string name, ConfigContext context)
    {
        this.bssi = name;
        this.bssg = context;
    }

    public override void HandleResult(ConfigContext context)
    {
    }

    public override void HandleComplete()
    {
    }
}
