/// <summary>
/// Stores the given name and action in the inherited ancq and anco fields; both overridden methods
/// have empty bodies and do nothing.
/// </summary>
internal sealed class FactoryProduct198 : ResourceBase
{
    public FactoryProduct198(string name, ActionBase3 action)
    {
        base.ancq = name;
        base.anco = action;
    }


    public override void __n6eae96bbb9ad1924d42161fe(ActionBase3 action)
    {
    }


    public override void __n4ca8cf9009f605ed4059d796()
    {
    }
}
