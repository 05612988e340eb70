/// <summary>
/// Pair of parameterless Begin and End calls.
/// </summary>
internal interface ILifecycle
{
    void Begin();
    void End();
}
