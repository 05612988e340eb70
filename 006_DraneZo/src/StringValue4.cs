/// <summary>
/// Holds a replaceable text string and returns it both as the object value and as a plain string.
/// </summary>
internal sealed class StringValue4 : ExceptionWrapper
{
	private string text;

	public StringValue4(string text)
	{
		this.text = text;
	}

	public override object GetValue()
	{
		return text;
	}

	public string __nf1dd56b99d5660c91820dcab()
	{
		return text;
	}

	public void SetText(string text)
	{
		this.text = text;
	}
}
