/*
 * Forwards its three arguments to gzk.buzl and returns the resulting IDisposable unchanged, with
 * no checks of its own.
 */
using System;

internal static partial class Bindings
{
    internal static class CallbackBindings
    {
        public static IDisposable BindCallback(hix propertyValue, mpn stream, ifc<bool, int> encoding)
        {
            var result = gzk.buzl(propertyValue, stream, encoding);
            return result;
        }
    }
}
