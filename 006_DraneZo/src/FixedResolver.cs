/// <summary>
/// A resource holding a fixed name and owner whose Prepare and Resolve do nothing.
/// </summary>
internal sealed class FixedResolver : ResourceBase
{
    public FixedResolver(string name, ActionBase3 owner) { Name = name; Owner = owner; }

    public override void Prepare(ActionBase3 action)
    {
    }

    public override void Resolve()
    {
    }
}
