/*
 * Resolves a type named by a table string once and caches whether it exists. Any exception during
 * the lookup counts as unavailable.
 */
using System;

internal static class TypeAvailability
{
    // Static fields
    private static readonly bool available;

    // Static constructor
    static TypeAvailability()
    {
        try
        {
            available = Type.GetType(StringTable.GetString2(-231416023)) != null;
        }
        catch
        {
            available = false;
        }
    }

    // Methods
    public static bool IsAvailable()
    {
        return available;
    }
}
