/*
 * Delegate that takes an abiy list and an rlz context and returns nothing.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind((VersionLevel)3)]
internal delegate void SortHandler(IList<abiy> items, rlz context);
