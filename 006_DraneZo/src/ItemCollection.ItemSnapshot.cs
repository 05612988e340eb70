/*
 * Holds a snapshot flag and the given list of names; the list is stored by reference, not copied.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed partial class ItemCollection : IDisposable, IEnumerable, IEnumerable<ItemEntry>
{
    public partial struct ItemSnapshot
    {
        internal ItemSnapshot(bool isComplete, List<string> names)
        {
            this.isComplete = isComplete;
            this.names = names;
        }
    }
}
