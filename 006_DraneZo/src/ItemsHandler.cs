/*
 * COM-visible callback that receives a list of mutation records and the observer.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComType(ExposureLevel.All)]
internal delegate void ItemsHandler(System.Collections.Generic.IList<MutationRecord> records, cpw observer);
