/*
 * Maps uint handles to named lists of int values. A handle is created from one int or from a list.
 * Values are appended through int, uint, char, long, list and array overloads, or replaced
 * wholesale by SetValues.
 */
using System.Collections.Generic;

interface IHandleTable : IIdSet
{
    string GetName(uint handle);
    List<int> GetValues(uint handle);
    int GetCount(uint handle);
    uint CreateHandle(List<int> values);
    uint CreateHandle(int value);
    List<uint> CreateHandles(List<int> values);
    List<uint> CreateHandles(int value);
    void AddValue(uint handle, int value);
    void AddValue(uint handle, uint value);
    void AddValue(uint handle, char value);
    void AddValue(uint handle, long value);
    void AddValue(uint handle, List<int> values);
    void AddValue(uint handle, int[] values);
    void SetValues(uint handle, int value);
    void SetValues(uint handle, List<int> values);
}
