/// <summary>
/// Formats a char by passing it through akfs.__n12174e3cf82f8b81abfd1eb1 and returning a
/// one-character string.
/// </summary>
internal sealed class CharToStringConverter : aip
{
	public override string FormatChar(char value)
	{
		return ((char)akfs.__n12174e3cf82f8b81abfd1eb1(value)).ToString();
	}
}
