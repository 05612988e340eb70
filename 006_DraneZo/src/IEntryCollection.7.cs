/*
 * Collection contract that pairs string names with EntryItem lists, with key listing and an
 * emptiness test.
 */
using System.Collections.Generic;
internal interface IEntryCollection{bool HasEntries();string[]GetKeys();void AddEntry(string name,List<EntryItem>entries);}
