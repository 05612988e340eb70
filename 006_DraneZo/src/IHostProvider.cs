/// <summary>
/// Provides a HostObject through its single GetHost method.
/// </summary>
internal interface IHostProvider
{
    HostObject GetHost();
}
