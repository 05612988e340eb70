/// <summary>
/// Immutable pair of strings fixed at construction.
/// </summary>
internal sealed class LabelPair
{
	internal readonly string Key;

	internal readonly string Value;

	internal LabelPair(string key, string value)
	{
		Key = key;
		Value = value;
	}
}
