/*
 * Resolves a service once per container and returns the same instance afterwards, creating it
 * under the container's lock with a recheck so concurrent callers share one instance.
 */
using System;

internal sealed class CachedResolver : Evaluator4
{
    public static readonly Evaluator4 Instance = new CachedResolver();

    public override object Evaluate(RequestContext3 context, ServiceContainer container)
    {
        object instance;
        System.Type serviceType = context.GetSource().GetServiceType();
        if (container.TryGetService(serviceType, out instance))
        {
            return instance;
        }

        lock (container.SyncRoot)
        {
            // Checked again inside the lock because another thread may have stored the instance
            // after the first lookup failed.
            if (container.TryGetService(serviceType, out instance))
            {
                return instance;
            }
            instance = context.GetHandler().CreateInstance(container.GetServiceProvider());
            System.IDisposable disposable = instance as System.IDisposable;
            if (disposable != null)
            {
                // Disposable instances are handed to the container only when the lifetime reports
                // ownership.
                if (context.GetSource().GetLifetime().IsOwned())
                {
                    container.AddDisposable(disposable);
                }
            }

            container.AddService(serviceType, instance);
            return instance;
        }
    }
}
