/// <summary>
/// Term whose arity and width are both the single byte given at construction, read as 0 to 255, and
/// which always reports itself compact.
/// </summary>
internal sealed class SingleByteTerm : TermBase
{
	private readonly byte value;

	public SingleByteTerm(ValueKind6 kind, byte value)
		: base(kind)
	{
		this.value = value;
	}

	public SingleByteTerm(ValueKind6 kind, ValueKind6 first, ValueKind6 second, byte value) :
		base(kind, first, second)
	{
		this.value = value;
	}

	public SingleByteTerm(ValueKind6 kind, ValueKind6[] firsts, ValueKind6[] seconds, byte value)
		: base(kind, firsts, seconds)
	{
		this.value = value;
	}

	public override int Arity()
	{
        // A byte is already unsigned, so the mask leaves the value unchanged.
        return value & 0xff;
	}

	public override int Width()
	{
        return value & 0xff;
	}

	public override bool IsCompact()
	{
        return true;
	}
}
