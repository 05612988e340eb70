/// <summary>
/// Single-member contract for anything able to create an ILogger.
/// </summary>
internal interface IDescriptorProvider
{
    ILogger CreateLogger();
}
