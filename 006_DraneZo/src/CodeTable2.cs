/// <summary>
/// Static class holding two dictionaries, one mapping names to ColorValue9 values and one mapping
/// back.
/// </summary>
internal static class CodeTable2
{
	private static readonly System.Collections.Generic.IDictionary<string, ColorValue9> NameToValue;

	private static readonly System.Collections.Generic.IDictionary<ColorValue9, string> ValueToName;
}
