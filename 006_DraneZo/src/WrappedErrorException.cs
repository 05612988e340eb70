/// <summary>
/// An exception that carries a ScriptValue2 and formats it into its message through a decoded
/// template.
/// </summary>
internal sealed class WrappedErrorException : ExceptionBase
{
	private ScriptValue2 item;

	public WrappedErrorException(ScriptValue2 value)
		: base(string.Format(StringDecoder2.GetString(1579502228), value))
	{
		SetItem(value);
	}

	internal ScriptValue2 Item()
	{
		return item;
	}

	private void SetItem(ScriptValue2 value)
	{
		item = value;
	}
}
