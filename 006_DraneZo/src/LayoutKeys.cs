/// <summary>
/// Four static string keys, each taken from StringDecoder2 when the type initializes.
/// </summary>
internal struct LayoutKeys
{
	public static string FirstKey = StringDecoder2.GetString(1581073101);

	public static string SecondKey = StringDecoder2.GetString(1581073088);

	public static string ThirdKey = StringDecoder2.GetString(1581073115);

	public static string FourthKey = StringDecoder2.GetString(1580293211);
}
