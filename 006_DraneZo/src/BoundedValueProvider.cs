/// <summary>
/// Fixes this bounded setting's allowed range to the integers 0 through 3.
/// </summary>
internal sealed class BoundedValueProvider : BoundedSetting2, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public override int GetMinimum()
	{
        return (int)(0L);
	}

    public override int GetMaximum()
	{
        return (int)(3L);
	}
}
