/// <summary>
/// Supplies an ayn handle through a single parameterless getter.
/// </summary>
internal interface IHandleProvider2
{
    ayn GetHandle();
}
