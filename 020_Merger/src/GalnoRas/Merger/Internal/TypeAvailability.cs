/*
 * Checks once, in the static constructor, whether a type named by a resource string can be
 * resolved, and caches the answer; any exception during the lookup counts as unavailable.
 */
using System;

namespace GalnoRas.Merger.Internal
{
    internal static class TypeAvailability
    {
        private static readonly Boolean available;

        static TypeAvailability()
        {
            try
            {
                available = Type.GetType(ResourceStrings.GetString(-1934658589)) != null;
            }
            catch
            {
                available = false;
            }
        }

        public static Boolean IsAvailable()
        {
            return TypeAvailability.available;
        }
    }
}
