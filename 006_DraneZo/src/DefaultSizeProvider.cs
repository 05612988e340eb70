/// <summary>
/// Ignores the requested name and always returns the same font, with size 9.
/// </summary>
internal sealed class DefaultSizeProvider : IFontLookup2
{
	public FontDescriptor5 FindFont(string name)
	{
		return new FontDescriptor5(StringDecoder2.GetString(1580462664), 9f);
	}
}
