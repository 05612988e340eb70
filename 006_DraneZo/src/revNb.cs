/*
 * Script-visible callback receiving a list of items together with an item context.
 */
using System.Collections.Generic;
[System.Runtime.InteropServices.ComVisible(true), ComInterfaceType(ComponentPriority.High)]
internal delegate void ItemsCallback(IList<IItem> items, IItemContext context);
