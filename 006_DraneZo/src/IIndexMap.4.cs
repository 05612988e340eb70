/*
 * Maps uint keys to int indices and back, returns a uint list for an index, and has SetValue
 * overloads for int, uint, char or long values.
 */
using System.Collections.Generic;

internal interface IIndexMap : IMapBase
{
    int GetIndex(uint p0);

    uint GetId(int p0);

    List<uint> GetIds(int p0);

    void SetValue(uint p0, int p1);

    void SetValue(uint p0, uint p1);

    void SetValue(uint p0, char p1);

    void SetValue(uint p0, long p1);
}
