/// <summary>
/// Because the return type is a reference type, null is a legal result.
/// </summary>
internal interface IResolver7
{
    cyh Resolve(mso source);
}
