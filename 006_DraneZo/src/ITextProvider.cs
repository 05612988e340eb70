/*
 * Text source that exposes a name, a value, lines, a title and a kind, several int lookups by
 * index, and a pair lookup backed by a two-level table.
 */
using System.Collections.Generic;

internal interface ITextProvider
{
    string GetName();

    string GetValue();

    List<string> GetLines();

    string GetTitle();

    TypeKind GetSource();

    int GetOffset(int index);

    int GetIndex(int index);

    int GetCount(int index);

    int GetDepth(int index);

    int GetLevel(int index);

    int GetRank(int index);

    int GetCode(int index);

    /// <summary>
    /// GetTable's nested dictionary is keyed by two ints in turn, the same shape as the two
    /// arguments here.
    /// </summary>
    int GetPairValue(int first, int second);

    int[] GetCodes();

    bool IsReady();

    Dictionary<int, Dictionary<int, int>> GetTable();
}
