/*
 * Script-visible host environment holding first and last records, a linked queue of records,
 * renderer items, and a lookup of names.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[pmt(kar.Declared)]
internal interface IRecordList : IHostEnvironment
{
    qlo GetFirst();
    void SetFirst(qlo record);
    qlo GetLast();
    void SetLast(qlo record);
    List<BaseRenderer> GetItems();
    LinkedList<qlo> GetQueue();
    bool Contains(string name);
}
