/*
 * Lazily creates one shared T for each closed generic type, checking twice around a lock so that
 * racing first callers construct it once.
 */
using System;

/// <summary>
/// The class provides thread-safe singleton instance with delayed thread-safe loading as described at http://msdn.microsoft.com/en-us/library/ff650316.aspx
/// </summary>
internal sealed class Singleton<T> where T : class, new()
{
    private static T instance;

    private static Object syncRoot = new Object();

    internal static T GetInstance()
    {
        // Skips the lock once instance is set.
        if (object.ReferenceEquals(instance, null))
        {
            Object lockObject = syncRoot;
            Boolean lockTaken = false;
            try
            {
                // lockTaken lets finally release the monitor only if Enter acquired it.
                System.Threading.Monitor.Enter(lockObject, ref lockTaken);
                // Rechecked because another thread may have created instance before this one got
                // the lock.
                if (object.ReferenceEquals(instance, null))
                {
                    Singleton<T>.instance = new T();
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(lockObject);
                }
            }
        }

        return Singleton<T>.instance;
    }
}
