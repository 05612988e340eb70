internal sealed class ServiceLocator3
{
    // Resolve the logging service from the registry
    public static ILogSink ResolveService(IHandlerRegistry2 registry)
    {
        IHandlerRegistry2 obj = registry;
        ILogSink result = (ILogSink)obj.Resolve(typeof(ILogSink));
        return result;
    }
}
