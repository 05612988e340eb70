/// <summary>
/// Splits the value into tokens, resolves each with the base resolver and collects the non-null
/// results in order into a ResultList2, dropping tokens that resolve to null. Its default is
/// CssValues.czi.ayet.
/// </summary>
internal sealed class SequenceResolver : ListResolverBase
{
	public override string __ndda0a601cb8170c7a91cad7a()
	{
		return StringTable2.ezih(936473669);
	}

	public override CssValueType GetKind()
	{
		return CssValueType.bvev;
	}

	public override CssValue GetDefault()
	{
		return CssValues.czi.ayet;
	}

	public override bool __n1bd404801538898e3acda441()
	{
		return false;
	}

	public override CssValue Resolve(IScriptValue A_0, IPropertyRegistry A_1)
	{
		ResultList2 resultList = new ResultList2();
		foreach (IScriptValue node in TokenSplitter.egfc(A_0))
		{
			CssValue obj = base.Resolve(node, A_1);
			if (obj != null)
			{
				resultList.cfho(obj);
			}
		}
		return resultList;
	}
}
