/// <summary>
/// Returns an IColorBase through GetTypeHandle.
/// </summary>
internal interface ITypeHandleSource
{
    global::IColorBase GetTypeHandle();
}
