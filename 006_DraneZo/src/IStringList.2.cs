/*
 * COM-visible enumerable string list with indexed reads, a long length, a current item, and add
 * and remove by value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.Full)]
internal interface IStringList : IEnumerable<string>, IEnumerable
{
    string GetCurrent();

    long GetLength();

    string this[int index] { get; }

    void Add(string value);

    void Remove(string value);
}
