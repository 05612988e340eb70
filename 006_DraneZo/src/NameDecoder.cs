/// <summary>
/// Encoder whose output is its input passed through StringCasing.ToLowerFirst.
/// </summary>
internal sealed class NameDecoder : IEncoder
{
	public static readonly IEncoder Instance = new NameDecoder();
	public string Encode(string value)
	{
		return StringCasing.ToLowerFirst(value);
	}
}
