/// <summary>
/// Config context that registers itself through Set on Initialize, stores the placement from
/// SetTarget and ignores Unbind.
/// </summary>
internal sealed class DefaultSlot : ConfigContext
{
    public override string GetTypeName()
    {
        return StringTable2.GetString(936683557);
    }

    public override void Initialize()
    {
        Set(this);
    }

    public override void SetTarget(IPlacement placement)
    {
        target = placement;
    }

    public override void Unbind(IPlacement placement)
    {
    }
}
