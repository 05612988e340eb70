/*
 * Maps uint keys to index positions and back. It stores int, uint, char or long values under a
 * uint key.
 */
using System.Collections.Generic;
internal interface IPackedValueMap : INodeTable
{
    int GetIndex(uint key);
    uint GetKeyAt(int index);
    List<uint> GetKeys(int index);
    void Store(uint key, int value);
    void Store(uint key, uint value);
    void Store(uint key, char value);
    void Store(uint key, long value);
}
