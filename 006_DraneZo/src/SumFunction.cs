/// <summary>
/// Walks from the given record back through GetPrevious and adds each base.Evaluate result to a new
/// myi in the order visited; a null record yields an empty myi. The static constructor registers a
/// single entry in the shared signature map before first use.
/// </summary>
internal sealed class SumFunction : ValueConverterBase
{
	private static ValueMap<ResultCode> signatures;

	public override string GetFunctionName()
	{
		return StringTable.bcuv(516256193);
	}

	public override ElementKind GetFunctionId()
	{
		return ElementKind.Sum;
	}

	public override bool IsVariadic()
	{
		return true;
	}

	public override ResultCode CreateDefaultArguments()
	{
		return new myi(new ResultCode[] { fdv.KnownCodes.brqo });
	}

	public override ValueMap<ResultCode> GetSignatures()
	{
		return signatures;
	}

	public override ResultCode Evaluate(IRecordValue record, GroupContext context)
	{
		myi result = new myi();
		while (record != null)
		{
			result.dmdp(base.Evaluate(record, context));
			record = record.GetPrevious();
		}
		return result;
	}

	static SumFunction()
	{
		signatures = new ValueMap<ResultCode>();
		signatures.gviu(StringTable.bcuv(515966225), fdv.KnownCodes.brsb);
	}
}
