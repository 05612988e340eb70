using System.Collections.Generic;

/// <summary>
/// Supplies a name-to-code lookup from one static dictionary, built once with two names mapped to
/// codes 1 and 2.
/// </summary>
internal sealed class CodeMap3 : NameCodeMap
{
	private static readonly Dictionary<string, ushort> codes;

	static CodeMap3()
	{
		codes = new Dictionary<string, ushort>();
		codes.Add(StringDecoder2.GetString(1580336181), 1);
		codes.Add(StringDecoder2.GetString(1580336329), 2);
	}

	protected override Dictionary<string, ushort> GetMap()
	{
		return codes;
	}
}
