/// <summary>
/// Holds DSA domain parameters together with a random source. The length given to the base class is
/// the parameters' counter, or p.cjlc() when that counter is zero.
/// </summary>
internal sealed class FormulaRecord3 : RecordBase3
{
	private readonly DsaDomainParameters parameters;

	public FormulaRecord3(RandomSource3 random, DsaDomainParameters parameters)
		: base(random, GetLength(parameters))
	{
		this.parameters = parameters;
	}

	public DsaDomainParameters GetFormula()
	{
		return parameters;
	}

	internal static int GetLength(DsaDomainParameters parameters)
	{
		if (parameters.GetCounter() == 0)
		{
			return parameters.GetP().cjlc();
		}
		return parameters.GetCounter();
	}
}
