/// <summary>
/// Stores a name in ancq and an ActionBase3 in anco and sets anct; attaching and executing do
/// nothing.
/// </summary>
internal sealed class FactoryProduct6 : ResourceBase
{
    public FactoryProduct6(string name, ActionBase3 value) : base()
    {
        this.ancq = name;
        this.anco = value;
        this.anct = true;
    }

    public override void OnAttach(ActionBase3 obj)
    {
        // Do nothing
    }

    public override void Execute()
    {
        // Do nothing
    }
}
