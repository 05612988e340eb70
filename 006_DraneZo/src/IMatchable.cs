/// <summary>
/// Tests whether this object matches a LookupTable6.
/// </summary>
internal interface IMatchable
{
    bool Matches(LookupTable6 table);
}
