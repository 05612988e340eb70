/// <summary>
/// Source contract with one getter that returns an aaap service.
/// </summary>
internal interface IServiceSource
{
    aaap GetService();
}
