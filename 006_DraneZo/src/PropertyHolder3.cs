/*
 * Holds a ServiceMap that is either passed in or created empty. StoreAccess lets internal code
 * read or replace its entries through ServiceMap.EntryAccessor, get the map itself, and read the
 * flag.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal abstract class PropertyHolder3
{
    private readonly ServiceMap _map;

    [Scope(ElementKind.None)]
    internal PropertyHolder3(ServiceMap map)
    {
        this._map = map;
    }

    public PropertyHolder3()
    {
        this._map = new ServiceMap();
    }

    internal static class StoreAccess
    {
        public static IDictionary<PropertyKey, object> GetProperties(PropertyHolder3 owner)
        {
            return ServiceMap.EntryAccessor.GetEntries(owner._map);
        }

        public static bool? GetFlagValue(PropertyHolder3 owner)
        {
            return owner.GetFlag();
        }

        public static void SetProperties(PropertyHolder3 owner, IDictionary<PropertyKey, object> values)
        {
            ServiceMap.EntryAccessor.SetEntries(owner._map, values);
        }

        public static ServiceMap GetStore(PropertyHolder3 owner)
        {
            return owner._map;
        }
    }

    /// <summary>
    /// Returns null unless a subclass overrides it; StoreAccess.GetFlagValue returns the same
    /// value.
    /// </summary>
    internal virtual bool? GetFlag() => null;
}
