/*
 * Type-keyed store of kept values. Add replaces any earlier value, Get returns null when a type is
 * absent, and Copy takes a shallow clone of another store.
 */
using System;
using System.Collections;

namespace Aspose.Cells.OpenXML
{
    internal class DataKeep
    {
        internal Hashtable Store = new Hashtable();
        internal void Add(DataKeepType type, object value)
        {
            if (Store.ContainsKey(type))
                Store.Remove(type);
            Store.Add(type, value);
        }

        internal void Copy(DataKeep source)
        {
            Store = (Hashtable)source.Store.Clone();
        }


        internal Object Get(DataKeepType type)
        {
            return this.Store[type];
        }
    }
}
