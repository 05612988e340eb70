/// <summary>
/// Style lookup whose Locate passes the name straight to FunctionRegistry2.Instance.Locate.
/// </summary>
internal sealed class DelegatingStyleLookup : StyleLookupBase
{
	public DelegatingStyleLookup()
	{
	}

	public FunctionWrapper Locate(string name)
	{
		return FunctionRegistry2.Instance.Locate(name);
	}
}
