/// <summary>
/// Provides the list of names handled by this element.
/// </summary>
internal sealed class NameListProvider : BaseElement2
{
    /// <summary>
    /// Returns a new instance of the class.
    /// </summary>
    /// <returns>Returns the new instance.</returns>
    internal override ConfigNode2 CreateInstance()
    {
        // Returns a new, empty instance rather than a copy; the class holds no state of its own.
        return new NameListProvider();
    }

    /// <summary>
    /// Gets the name of the element.
    /// </summary>
    /// <returns>Returns the element's name.</returns>
    internal override string __n16eab3381e3b27ffdec9deab()
    {
        // The element's name comes from the shared string table; the same entry closes the list
        // returned by GetNames, so the element's own name is one of its supported names.
        return StringTable5.Lookup(-844423854);
    }

    #region Overridden Members

    /// <summary>
    /// Gets the supported names.
    /// </summary>
    /// <returns>Returns collection of type string</returns>
    internal override string[] GetNames()
    {
        // A fresh ten-entry array is built on every call, so a caller may change it without
        // affecting later results.
        return new string[]
               {
                   NamedFontFamily.GetBaseFamilyName(), UserPreferences.SectionName(), NameProvider2.clzn(),
                   KeyProvider2.goky(), rqd.eoft(), NoFill.GetFillKeyName(), qcx.eetb(),
                   EmptyStyleElement.GetDefaultName(), StringTable5.Lookup(-844176692),
                   StringTable5.Lookup(-844423854)
               };
    }

    #endregion
}
