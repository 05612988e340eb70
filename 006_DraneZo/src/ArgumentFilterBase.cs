/// <summary>
/// Abstract filter over ProviderBase3 statements that keeps the ItemFilter passed at construction,
/// for subclasses to read through GetOwner.
/// </summary>
internal abstract class ArgumentFilterBase : FilterBase<ProviderBase3>
{
	private ItemFilter owner;

	public abstract bool IsMatch(ProviderBase3 parentStatement);

	protected ArgumentFilterBase(ItemFilter internalCfg)
	{
		SetOwner(internalCfg);
	}

	protected ItemFilter GetOwner()
	{
		return owner;
	}

	private void SetOwner(ItemFilter value)
	{
		owner = value;
	}
}
