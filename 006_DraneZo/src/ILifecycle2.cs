/// <summary>
/// Pairs an Initialize step with a matching Release step for setup and teardown.
/// </summary>
internal interface ILifecycle2
{
    void Initialize();
    void Release();
}
