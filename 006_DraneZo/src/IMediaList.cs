/*
 * COM-visible, enumerable list of media strings with a text form, count, indexer, and add and
 * remove operations. The count is a long while the indexer takes an int.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[pmt(kar.All)]
internal interface IMediaList : IEnumerable<string>, System.Collections.IEnumerable
{
    string GetMediaText();
    long GetCount();
    string this[int index] {get;}
    void Add(string value);
    void Remove(string value);
}
