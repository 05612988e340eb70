/// <summary>
/// Returns an EvaluatorBase through GetProvider.
/// </summary>
internal interface IProviderSource
{
EvaluatorBase GetProvider();
}
