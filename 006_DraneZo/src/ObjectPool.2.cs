/*
 * Holds a flag fixed at construction; ReturnIfAllowed passes objects through while it is false and
 * gives null otherwise.
 */
using System.Security;

internal sealed class ObjectPool
{
    private readonly bool _hasRegistryPermission;

    public ObjectPool()
    {
        try
        {
            _hasRegistryPermission = false;
        }
        catch (SecurityException)
        {
            _hasRegistryPermission = true;
        }
    }

    public object ReturnIfAllowed(object obj)
    {
        return _hasRegistryPermission ? null : obj;
    }
}
