/*
 * Gathers validation messages into one string. Allow and Deny format the message with the same
 * decoded pattern, and both IsAllowed and IsDenied always return true.
 */
using System.Text;

internal sealed class TextBuilder2 : IValidationSink
{
	private StringBuilder builder = new StringBuilder();

	public string Build()
	{
		return builder.ToString();
	}

	public bool IsAllowed()
	{
		return true;
	}

	public bool IsDenied()
	{
		return true;
	}

	public void Allow(string message)
	{
		builder.AppendFormat(StringDecoder2.GetString(1580478364), message);
	}

	public void Deny(string message)
	{
		builder.AppendFormat(StringDecoder2.GetString(1580478364), message);
	}
}
