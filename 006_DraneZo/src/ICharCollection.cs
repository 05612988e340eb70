/*
 * Holds per-character metrics, reached by char through the indexer or FindChar, by position
 * through GetAt, and counted by GetCount.
 */
using System.Collections.Generic;
internal interface ICharCollection
{
    [System.Runtime.CompilerServices.IndexerName("hfkf")]
    ICharMetrics this[char character] { get; }
    int GetCount();
    ICharMetrics GetFirst();
    ICharMetrics FindChar(char character);
    ICharMetrics GetAt(int index);
    IList<char> GetChars(int index);
}
