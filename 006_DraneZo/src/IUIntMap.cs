/*
 * A handle table keyed by uint, with lookup by key or index, range listing, and SetValue overloads
 * for int, uint, char and long.
 */
using System.Collections.Generic;

internal interface IUIntMap
    : IHandleTable
{
    int IndexOf(uint key);

    uint ValueAt(int index);

    List<uint> GetRange(int index);

    void SetValue(uint key, int value);

    void SetValue(uint key, uint value);

    void SetValue(uint key, char value);

    void SetValue(uint key, long value);
}
