/// <summary>
/// Supplies a single ryc value through GetHandle.
/// </summary>
internal interface IHandleProvider2
{
    ryc GetHandle();
}
