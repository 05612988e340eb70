/// <summary>
/// Sets the bounded setting's limits to a minimum of 200 and a maximum of 400.
/// </summary>
internal sealed class SizeLimits : BoundedSetting2, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public override int GetMinimum()
    {
        return 200;
    }

    public override int GetMaximum()
    {
        return 400;
    }
}
