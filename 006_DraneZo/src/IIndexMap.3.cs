/*
 * Maps uint keys to int indexes and back, with SetValue overloads that accept int, uint, char or
 * long values.
 */
using System.Collections.Generic;

internal interface IIndexMap : IIdSet
{
    int IndexOf(uint key);


    uint KeyAt(int key);


    List<uint> GetKeys(int p0);


    void SetValue(uint key, int value);

    void SetValue(uint key, uint value);


    void SetValue(uint key, char value);


    void SetValue(uint key, long value);
}
