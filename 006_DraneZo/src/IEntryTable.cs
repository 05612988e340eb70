/*
 * Exposes DeflateReader.EntryRecord values keyed and sorted by string, plus an EntryRoot.
 */
using System.Collections.Generic;
using System.Runtime.Versioning;

#nullable disable
internal interface IEntryTable
{
  SortedDictionary<string, DeflateReader.EntryRecord> GetEntries();

  EntryRoot GetRoot();
}
