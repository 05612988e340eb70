/// <summary>
/// A single readiness query that returns a boolean.
/// </summary>
internal interface IVisibilityState
{
    bool IsReady();
}
