/// <summary>
/// Contract for objects that report their owning aip.
/// </summary>
internal interface IOwned
{
    aip GetOwner();
}
