/// <summary>
/// Keeps an IFontHost for subclasses; by default its bool member returns false and ResolveName
/// returns its input unchanged.
/// </summary>
internal class LocalizationBase : OptionsBase
{
	protected readonly IFontHost Context;

	public LocalizationBase(IFontHost G)
	{
		Context = G;
	}

	public virtual bool __n4fa4a48dc6e0f826bbea2e70()
	{
		return false;
	}

	public virtual string ResolveName(string s)
	{
		return s;
	}
}
