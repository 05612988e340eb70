/*
 * Makes sure a fixed set of three assemblies is available once per process, using a double-checked
 * lock around a flag. The exception factory handed to the dependency loader is created the first
 * time it is needed and cached in a nested holder.
 */
using System;
using System.Threading;
internal static class OptionalDependencyLoader
{
    private static bool loaded;

    private static readonly string[] requiredAssemblies;

    private static readonly object syncRoot;

    internal static void EnsureLoaded()
    {
        if (loaded)
        {
            return;
        }
        object obj = syncRoot;
        bool lockTaken = false;
        try
        {
            Monitor.Enter(obj, ref lockTaken);
            // Checked again under the lock because another thread may have finished loading while
            // this one waited.
            if (loaded)
            {
                return;
            }
            Func<Exception, DraneZo.MissingOptionalDependencyException> factory = ExceptionFactoryHolder.ExceptionFactory;
            if (factory == null)
            {
                factory = new Func<Exception, DraneZo.MissingOptionalDependencyException>(DependencyExceptionFactory.BuildMissingDependencyException);
                ExceptionFactoryHolder.ExceptionFactory = factory;
            }
            // loaded is set only after this call returns, so if it throws the flag stays false and
            // the next call tries again.
            DependencyLoader.EnsureAssemblies(requiredAssemblies, factory);
            loaded = true;
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(obj);
            }
        }
    }

    static OptionalDependencyLoader()
    {
        loaded = false;
        requiredAssemblies = new string[3]
        {
            StringDecoder2.GetString(1581194342),
            StringDecoder2.GetString(1581194265),
            StringDecoder2.GetString(1581194440)
        };
        syncRoot = new object();
    }

    private static class ExceptionFactoryHolder
    {
        public static Func<Exception, DraneZo.MissingOptionalDependencyException> ExceptionFactory;
    }
}
