/*
 * Handle table that converts between uint and int, reads lists of uint, and writes uint keys
 * paired with int, uint, char or long values.
 */
using System.Collections.Generic;

internal interface IUintSerializer : IHandleTable
{
    int ToInt(uint value);
    uint ToUint(int value);
    List<uint> ReadUintList(int count);
    void WriteWithInt(uint key, int value);
    void WriteWithUint(uint key, uint value);
    void WriteWithChar(uint key, char value);
    void WriteWithLong(uint key, long value);
}
