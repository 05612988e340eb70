/// <summary>
/// Resource whose reset and settings overrides are both empty.
/// </summary>
internal sealed class StringArrayState : ResourceBase
{
    private string[] values;

    public override void ResetState()
    {
    }

    public override void ApplySettings(ActionBase3 action)
    {
    }
}
