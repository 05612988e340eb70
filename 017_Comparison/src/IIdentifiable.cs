/// <summary>
/// A comparable, enumerable composite with a string identifier and a Matches test against another
/// IIdentifiable.
/// </summary>
internal interface IIdentifiable : IComposite, IComparable, System.Collections.IEnumerable
{
    string GetIdentifier();

    bool Matches(IIdentifiable other);
}
