using System;
using System.Collections.Generic;

/// <summary>
/// A map of values indexed by property key.
/// </summary>
internal class ServiceMap
{
    /// <summary>
    /// The underlying dictionary.
    /// </summary>
    private IDictionary<PropertyKey, Object> entries
        = new Dictionary<PropertyKey, Object>();

    /// <summary>
    /// Initialises a new <see cref="ServiceMap"/>.
    /// </summary>
    public ServiceMap()
    {
    }

    /// <summary>
    /// Support functions for the underlying dictionary.
    /// </summary>
    internal static class EntryAccessor
    {
        /// <summary>
        /// Gets the underlying dictionary.
        /// </summary>
        /// <returns>The underlying dictionary.</returns>
        public static IDictionary<PropertyKey, Object> GetEntries(ServiceMap dictionary)
        {
            // The live dictionary is handed out, not a copy.
            return dictionary.entries;
        }

        /// <summary>
        /// Sets the underlying dictionary.
        /// </summary>
        /// <param name="value">The new underlying dictionary.</param>
        public static void SetEntries(ServiceMap dictionary, IDictionary<PropertyKey, Object> value)
        {
            // This replaces the map's storage with the given dictionary, which callers can keep
            // changing from outside.
            dictionary.entries = value;
        }
    }
}
