/*
 * Maps four decoded names to the codes 1 to 4. The dictionary is built once in the static
 * constructor, shared by every instance and handed out through GetCodes.
 */
using System.Collections.Generic;

internal sealed class CodeTable : NameCodeMap
{
    private static readonly Dictionary<string, ushort> codes;
    static CodeTable()
    {
        codes = new Dictionary<string, ushort>();
        codes.Add(StringDecoder2.GetString(1580666656), (ushort)1);
        codes.Add(StringDecoder2.GetString(1580565818), (ushort)2);
        codes.Add(StringDecoder2.GetString(1580727562), (ushort)3);
        codes.Add(StringDecoder2.GetString(1580727373), (ushort)4);
    }
    protected override Dictionary<string, ushort> GetCodes()
    {
        return codes;
    }
}
