/// <summary>
/// Returns a vas scope.
/// </summary>
interface IScopeProvider
{
    vas GetScope();
}
