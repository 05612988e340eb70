/*
 * Maps between uint codes and int indices in both directions; GetCodes returns a list, so one
 * index can map back to several codes.
 */
using System.Collections.Generic;

internal interface IIdMapping : zpv
{
    int GetIndex(uint p0);
    uint GetCode(int p0);
    List<uint> GetCodes(int p0);
    void Map(uint p0, int p1);
    void Map(uint p0, uint p1);
    void Map(uint p0, char p1);
    void Map(uint p0, long p1);
}
