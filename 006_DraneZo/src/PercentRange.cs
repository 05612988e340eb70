/// <summary>
/// Bounded setting whose range is fixed, with a minimum of 0 and a maximum of 100.
/// </summary>
internal sealed class PercentRange : BoundedSetting2, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
	[System.Runtime.CompilerServices.SpecialName]
	public override int GetMinimum()
	{
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetMaximum()
	{
		return 100;
	}
}
