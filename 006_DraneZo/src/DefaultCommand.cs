/// <summary>
/// Command whose Execute immediately reports itself complete to the base class; entering and
/// leaving do nothing, and its name comes from the string table.
/// </summary>
internal sealed class DefaultCommand : ActionBase3
{
    public override string GetName()
    {
        return StringTable5.Lookup(-844705298);
    }
    
    public override void Execute()
    {
        this.Complete(this);
    }
    
    public override void OnEnter(
        ChangeArgs args)
    {
    }
    
    public override void OnLeave(
        ChangeArgs args)
    {
    }
}
