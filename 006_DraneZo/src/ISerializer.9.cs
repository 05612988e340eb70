/*
 * Serialization to a Stream with a compress flag and an optional embed flag. It also gives
 * int-keyed tables of drawables, strings and values, character codes, a readiness check and a code
 * lookup.
 */
using System.Collections.Generic;
using System.IO;

internal interface ISerializer
{
    int GetCharCode(char character);

    void Serialize(Stream stream, bool compress);

    void Serialize(Stream stream, bool compress, bool embed);

    IDictionary<int, IDrawable> GetTable();

    IEnumerable<KeyValuePair<int, string>> GetStrings();

    bool IsReady();

    IEnumerable<KeyValuePair<int, object>> GetValues();

    int Lookup(int code, string name);
}
