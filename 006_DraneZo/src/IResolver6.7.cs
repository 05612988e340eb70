/// <summary>
/// Resolves a name entry and returns a next resolver, so resolvers can be linked one after another.
/// </summary>
internal interface IResolver6
{
    NameEntry Resolve(NameEntry p0);
    IResolver6 GetNext();
}
