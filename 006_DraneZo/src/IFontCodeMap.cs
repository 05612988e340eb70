/*
 * Relates uint keys to int codes in both directions, extending IObjectIdMap: a key yields text,
 * codes or a count, and codes yield a key or a key subset.
 */
using System.Collections.Generic;

internal interface IFontCodeMap : IObjectIdMap
{
    string GetText(uint key);
    List<int> GetCodes(uint key);
    int GetCount(uint key);
    uint GetKey(List<int> codes);
    uint GetKey(int code);
    List<uint> GetSubset(List<int> codes);
    List<uint> GetSubset(int code);
    /// <summary>
    /// AddCode takes one code as int, uint, char or long, or several as a list or array.
    /// </summary>
    void AddCode(uint key, int code);
    void AddCode(uint key, uint code);
    void AddCode(uint key, char code);
    void AddCode(uint key, long code);
    void AddCode(uint key, List<int> codes);
    void AddCode(uint key, int[] codes);
    void AddCodes(uint key, int code);
    void AddCodes(uint key, List<int> codes);
}
