/// <summary>
/// Content stream whose Refresh override does nothing.
/// </summary>
internal sealed class NoOpHandler6 : ContentStreamBase
{
    public override void Refresh()
    {
    }
}
