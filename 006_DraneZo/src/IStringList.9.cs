/*
 * COM-visible enumerable list of strings with an int indexer named Item, a count returned as long,
 * Add, Remove and a GetText string.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [ComInterfaceTypeAttribute(ComponentPriority.InterfaceIsIInspectable)]
       internal interface IStringList : System.Collections.Generic.IEnumerable<string>
    {
        [IndexerName("Item")]
        string this[int index] { get; }
        long GetCount();
        string GetText();
        void Remove(string item);
        void Add(string item);
    }
