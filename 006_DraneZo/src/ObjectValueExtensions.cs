/*
 * Returns a descriptor's value, or throws InvalidOperationException naming the source type's full
 * name when the value is null.
 */
using System;

internal static class ObjectValueExtensions
{
    public static object GetRequiredValue(this ITypeDescriptor a)
    {
        if (a.GetValue() != null)
        {
            return a.GetValue();
        }

        throw new InvalidOperationException(string.Format(StringTable5.Lookup(-843746472), a.GetSourceType().FullName));
    }
}
