/// <summary>
/// Keeps a single shared DefaultFont, named by a table lookup, in a nested static holder.
/// </summary>
internal sealed class SymbolFontHolder
{
	internal static class DefaultFontHolder
	{
		public static readonly DefaultFont Font = new DefaultFont(StringTable5.Lookup(-843743973));
	}
}
