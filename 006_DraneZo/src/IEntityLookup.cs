/// <summary>
/// Maps a string key to an IScorer.
/// </summary>
internal interface IEntityLookup {
IScorer Lookup(string p0);
}
