/// <summary>
/// Receives start, stop and pause notifications, each passed with a LifecycleContext.
/// </summary>
internal interface ILifecycleListener {
    void OnStart(LifecycleContext context);
    void OnStop(LifecycleContext context);
    void OnPause(LifecycleContext context);
}
