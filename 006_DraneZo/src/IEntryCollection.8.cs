/*
 * Ordered list of handle providers with a method to append one more.
 */
using System.Collections.Generic;

internal interface IEntryCollection {
List<IHandleProvider> GetEntries();
void AddEntry(IHandleProvider entry);
}
