/*
 * Holds name-indexing state: a string-to-index map, a string-to-flag map, index bounds, a
 * generation counter, the current name and a shared static lock.
 */
using System.Collections.Generic;

internal sealed class NameTable
{
    private int firstIndex;
    private int lastIndex;
    private int nextIndex;
    private int generation;
    private readonly Dictionary<string, int> indexes = new Dictionary<string, int>();
    private string currentName = string.Empty;
    private readonly Dictionary<string, byte> flags = new Dictionary<string, byte>();

    private static readonly object syncRoot = new object();
}
