/// <summary>
/// Assigns a MatchInput to a slot chosen either by integer index or by string name.
/// </summary>
internal interface IIndexedSetter
{
    void SetItem(int index, MatchInput input);
    void SetItem(string name, MatchInput input);
}
