/*
 * Holds two separate lists, one of aun items and one of eav entries, each read and replaced
 * through its own get and set pair.
 */
using System.Collections.Generic;

namespace DraneZo
{
    internal interface IListStore
    {
        global::System.Collections.Generic.List<aun> GetItems();
        void SetItems(global::System.Collections.Generic.List<aun> items);
        global::System.Collections.Generic.List<eav> GetEntries();
        void SetEntries(global::System.Collections.Generic.List<eav> entries);
    }
}
