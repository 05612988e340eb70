/*
 * Exposes IDescriptor items by position, by name through Find, and by enumeration.
 */
using System.Collections.Generic;

internal interface IFieldCollection : IEnumerable<IDescriptor>, System.Collections.IEnumerable
{
    int GetCount();

    IDescriptor this[int index]
    {
        get;
    }

    IDescriptor Find(string name);
}
