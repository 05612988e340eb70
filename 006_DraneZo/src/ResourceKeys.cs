/// <summary>
/// Holds four strings, each decoded once from a fixed identifier by StringDecoder2 when the class's
/// static fields are initialized.
/// </summary>
internal sealed class ResourceKeys
{
	public static readonly string FirstKey = StringDecoder2.GetString(1580710779);

	public static readonly string SecondKey = StringDecoder2.GetString(1580710670);

	public static readonly string ThirdKey = StringDecoder2.GetString(1580710681);

	public static readonly string FourthKey = StringDecoder2.GetString(1580710701);
}
