/// <summary>
/// Generic test that decides whether an item constrained to IVendorInfo matches.
/// </summary>
internal interface IPredicate<T> where T : IVendorInfo
{
    bool Matches(T item);
}
