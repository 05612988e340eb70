/// <summary>
/// Creates a tuf from a PropertyKey2 through one factory method.
/// </summary>
internal interface IEncodingHandler
{
    tuf Create(PropertyKey2 p0);
}
