/*
 * Delegate for a callback that gets a list of MutationRecord entries and the MutationObserver
 * passed with them.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Window)]
internal delegate void ElementsHandler(IList<MutationRecord> records, MutationObserver observer);
