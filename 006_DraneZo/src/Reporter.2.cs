/// <summary>
/// Every member forwards to ResourceHost's invoker with its stream and a fixed key. The report
/// methods pass this instance, the key and the value, and the limit getters unbox the evaluated
/// result, which must be a decimal.
/// </summary>
internal sealed class Reporter
{
	public void Report(string key, string value)
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "&;cC*Mi*@S", new object[] { this, key, value });
	}

	private void ReportCore(string key, string value)
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "Obo'VMi*@U", new object[] { this, key, value });
	}

	public static decimal GetDefaultLimit()
	{
		return (decimal)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetStream(), "%Z-1(Mi*@V", null);
	}

	public static decimal GetMaxLimit()
	{
		return (decimal)ResourceHost.GetInvoker().Evaluate(ResourceHost.GetStream(), "98SXeMi*@V", null);
	}
}
