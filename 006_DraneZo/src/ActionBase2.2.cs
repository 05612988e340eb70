/// <summary>
/// Lets subclasses of ActionRoot run themselves against an ActionContext.
/// </summary>
internal abstract class ActionBase2 : ActionRoot
{
    internal abstract void Execute(ActionContext context);
}
