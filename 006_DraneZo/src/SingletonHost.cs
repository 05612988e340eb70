/*
 * Holds one shared EdgeStyle value wrapper factory, created when the type initializes and returned
 * by GetInstance.
 */
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
sealed class SingletonHost : ValueWrapperFactory<EdgeStyle>
{
    static readonly SingletonHost instance = new SingletonHost();
    internal static SingletonHost GetInstance()
    {
        return (instance);
    }
}
