/// <summary>
/// Schema whose acej collection starts with three fixed entries.
/// </summary>
internal sealed class ReservedFunctionNames : EmptySchema
{
	public ReservedFunctionNames()
	{
		acej.Add("dfilor");
		acej.Add("dfilof");
		acej.Add("dfilfol");
	}
}
