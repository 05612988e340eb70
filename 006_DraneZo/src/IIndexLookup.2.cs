/// <summary>
/// Token membership test, plus bounded matching through a ref position that an implementation may
/// update.
/// </summary>
internal interface IIndexLookup : ITokenMatcher
{
    bool Contains(fyb token);

    bool TryMatch(fyb token, ref int position, int limit);
}
