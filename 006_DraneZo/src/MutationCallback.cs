/*
 * COM-visible callback that receives a list of mutation records together with the observer.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[ComponentFlags(SpecLevel.Level3)]
delegate void MutationCallback(IList<MutationRecord> records, MutationObserver observer);
