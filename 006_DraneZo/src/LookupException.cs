/// <summary>
/// Exception whose message is a fixed prefix followed by the name, which GetValue returns.
/// </summary>
internal sealed class LookupException : ExceptionWrapper
{
	private string name;

	public LookupException(string name)
		: base(string.Concat(StringDecoder2.GetString(1581188527), name))
	{
		this.name = name;
	}

	public override object GetValue()
	{
		return name;
	}
}
