/// <summary>
/// Wraps ValueConverters.atby, replacing a negative axvh() result with
/// OptionalValue&lt;int&gt;.axvj() unless axvf() returned true.
/// </summary>
internal sealed class IntegerValueLookup : IFactory4<int>
{
	public OptionalValue<int> CreateItem(string text)
	{
		OptionalValue<int> result = ValueConverters.atby.CreateItem(text);
		if (result.axvf())
		{
			return result;
		}
		if (result.axvh() < 0)
		{
			return OptionalValue<int>.axvj();
		}
		return result;
	}
}
