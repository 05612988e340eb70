/// <summary>
/// FlagOperand that keeps one CipherVariant, fixed at construction and returned by GetInner.
/// </summary>
internal abstract class InnerWrapper : FlagOperand
{
	private readonly CipherVariant inner;

	internal InnerWrapper(bool flag, CipherVariant inner)
		: base(flag)
	{
		this.inner = inner;
	}

	public CipherVariant GetInner()
	{
		return inner;
	}
}
