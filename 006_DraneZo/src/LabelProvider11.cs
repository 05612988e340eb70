/// <summary>
/// Returns one fixed label, decoded from the string table on each call.
/// </summary>
internal sealed class LabelProvider11
{
	public static string GetLabel()
	{
		return StringDecoder2.GetString(1580589109);
	}
}
