/// <summary>
/// Answers whether something is ready through a single boolean query.
/// </summary>
internal interface IReadyState
{
    bool IsReady();
}
