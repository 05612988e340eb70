/// <summary>
/// Looks up index entries by name, lists all names, and returns render contexts either by name or
/// as the default.
/// </summary>
internal interface INamedCollection2 { string[] GetNames(); System.Collections.Generic.IEnumerable<IIndexData> GetEntries(); IIndexData GetEntry(string name); IRenderContext2 GetDefault(); System.Collections.Generic.List<IRenderContext2> GetEntriesByName(string name); }
