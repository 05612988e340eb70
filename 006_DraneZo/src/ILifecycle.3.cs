/// <summary>
/// Declares initialize, start, pause, resume and stop operations for an object with a lifecycle.
/// </summary>
internal interface ILifecycle
{
    void Initialize();

    void Start();

    void Pause();

    void Resume();

    void Stop();
}
