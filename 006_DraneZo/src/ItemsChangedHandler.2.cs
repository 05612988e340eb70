/*
 * A callback that receives the list of changed ItemRecords along with an ItemsChangeSource.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal delegate void ItemsChangedHandler(IList<ItemRecord> items, ItemsChangeSource source);
