/// <summary>
/// Initialize, suspend and dispose an object, and read its current state.
/// </summary>
internal interface ILifecycle
{
    mtd GetState();

    void Initialize();

    void Dispose();

    void Suspend(bool value);
}
