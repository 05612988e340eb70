/// <summary>
/// Holds a key string and a value string as plain mutable fields with no behavior.
/// </summary>
internal sealed class StringPair5
{
	internal string key;

	internal string value;

	public StringPair5()
	{
	}
}
