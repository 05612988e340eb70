/*
 * Collection of IXmpEntry items that is itself an IXmpEntry; it is indexed by string name, returns
 * its fields as an array and removes a field by name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IXmpFieldCollection2 : IXmpEntry, yqc, IRuleCollection, IEnumerable<IXmpEntry>, IEnumerable
{
    [IndexerName("Field")]
    IXmpEntry this[string name] {
        get;
    }
    DraneZo.XmpField[] GetFields2();
    void RemoveField2(string name);
}
