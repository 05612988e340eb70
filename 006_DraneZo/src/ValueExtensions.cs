/*
 * Adds an extension that returns a resolver's instance, throwing InvalidOperationException when
 * that instance is null.
 */
using System;

internal static class ValueExtensions {
    public static object RequireValue(this ITypeResolver3 a) {
        if (a.GetInstance() != null) {
            return a.GetInstance();
        }
        // The error message names the resolver's runtime type.
        throw new InvalidOperationException(string.Format(StringTable3.GetString(-1478936883), a.GetType().FullName));
    }
}
