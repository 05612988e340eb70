/*
 * IObjectIdTable extension mapping uint codes to ordinals and back. Its SetValue overloads store
 * an int, uint, char or long value against a code.
 */
using System.Collections.Generic;

internal interface ICodeMap : IObjectIdTable
{
    int GetOrdinal(uint code);
    uint GetCodeAt(int index);
    List<uint> GetCodes(int index);
    void SetValue(uint code, int value);
    void SetValue(uint code, uint value);
    void SetValue(uint code, char value);
    void SetValue(uint code, long value);
}
