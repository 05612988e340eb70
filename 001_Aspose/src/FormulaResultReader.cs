/// <summary>
/// Interprets the first extra of a CellOperandPair through its arcd() value. When bney() is true
/// only ReadErrorResult works, otherwise only ReadValueResult works, and calling the wrong one
/// throws InvalidOperationException. ReadErrorResult also throws unless the wrapped result's
/// adjl().avpc() equals 1.
/// </summary>
internal sealed class FormulaResultReader
{
	private readonly CellOperandPair source;

	public FormulaResultReader(CellOperandPair operandPair)
	{
		source = operandPair;
	}

	public bool HasErrorResult()
	{
		return source.FirstExtra().arcd().bney();
	}

	public ResultWrapper ReadErrorResult()
	{
		if (!HasErrorResult())
		{
			throw new System.InvalidOperationException("Considered a reference-based one");
		}
		IExpressionExtraA extra = source.FirstExtra();
		ResultWrapper result = new ResultWrapper(new SequenceWrapper3(ChartRecordKeys.ChartKey048, extra.arcd().bnex().bosx()));
		if (result.adjl().avpc() != 1)
		{
			throw new System.InvalidOperationException("Not a single area reference");
		}
		return result;
	}

	public Asn1Tag ReadValueResult()
	{
		if (HasErrorResult())
		{
			throw new System.InvalidOperationException("Considered a const valued one");
		}
		return source.FirstExtra().arcd().bnew();
	}

	public CellOperandPair GetSource()
	{
		return source;
	}
}
