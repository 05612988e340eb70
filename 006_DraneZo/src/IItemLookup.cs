/// <summary>
/// Looks up an IGlyphMatcher from an ier key plus an int index.
/// </summary>
internal interface IItemLookup {
    IGlyphMatcher GetItem(ier key, int index);
}
