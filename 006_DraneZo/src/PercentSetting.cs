/// <summary>
/// A bounded setting whose minimum is 0 and whose maximum is 100.
/// </summary>
internal sealed class PercentSetting : BoundedSetting2, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public override int GetMinimum()
    {
        return 0;
    }

    public override int GetMaximum()
    {
        return 100;
    }
}
