/// <summary>
/// Holds one shared static label, decoded from a fixed key when the class is first used.
/// </summary>
internal sealed class Defaults5
{
	public static string DefaultLabel = StringDecoder2.GetString(1580607801);
}
