/// <summary>
/// Holds an owner reference together with unsigned hash and version numbers.
/// </summary>
internal sealed class ResultHolder : ObjectBase
{
    internal OwnerRef2 Owner;
    internal uint Hash;
    internal uint Version;
}
