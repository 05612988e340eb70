using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Maps keys to the permissions they grant.
/// </summary>
internal static class PermissionTable2
{
    private static readonly Dictionary<string, Permission[]> permissions;

    static PermissionTable2()
    {
        permissions = new Dictionary<string, Permission[]>();
        // Only one key is registered, and it grants read permission alone.
        permissions.Add(StringDecoder2.GetString(1580271960), new Permission[] { Permission.Read });
    }

    /// <summary>
    /// An unknown key grants nothing, so the result is false and no exception is thrown.
    /// </summary>
    public static bool IsPermitted(string key, Permission permission)
    {
        Permission[] granted;
        if (!permissions.TryGetValue(key, out granted))
        {
            return false;
        }
        return granted.Contains(permission);
    }
}
