/// <summary>
/// Yields IBoxMetrics tokens through NextToken and exposes a name.
/// </summary>
internal interface IInfoProvider {
IBoxMetrics NextToken();
string GetName();
}
