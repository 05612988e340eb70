/// <summary>
/// Parameter wrapping one immutable bool. Equals accepts any FlagOperand and compares only that
/// bool, and GetHashCode hashes the same bool, so equal objects hash alike.
/// </summary>
internal abstract class FlagOperand : CipherParameters
{
	private readonly bool flag;

	protected FlagOperand(bool value)
	{
		this.flag = value;
	}

	public bool GetFlag()
	{
		return this.flag;
	}

	public override bool Equals(object obj)
	{
		return obj is FlagOperand && this.FlagEquals((FlagOperand)obj);
	}

	protected bool FlagEquals(FlagOperand other)
	{
		return this.flag == other.flag;
	}

	public override int GetHashCode()
	{
		return this.flag.GetHashCode();
	}
}
