/*
 * Holds three port references with plain getters and setters, and exposes them through
 * IBlockProvider. GetTables reports the fallback port as one named entry, and GetGlyphs reports
 * the primary and secondary ports as named child nodes. Each call builds a new array from the
 * current field values.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class Relation : IBlockProvider
{
    private PageHeader primaryPort;
    private StyleEntry2 secondaryPort;
    private PageHeader fallbackPort;
    internal PageHeader GetPrimaryPort()
    {
        return primaryPort;
    }
    internal void SetPrimaryPort(PageHeader value)
    {
        primaryPort = value;
    }
    internal StyleEntry2 GetSecondaryPort()
    {
        return secondaryPort;
    }
    internal void SetSecondaryPort(StyleEntry2 value)
    {
        secondaryPort = value;
    }
    internal PageHeader GetFallbackPort()
    {
        return fallbackPort;
    }
    internal void SetFallbackPort(PageHeader value)
    {
        fallbackPort = value;
    }
    /// <summary>
    /// Получает массив элементов данных в данном объекте.<para/>
    /// </summary>
    /// <returns>
    /// Массив, содержащий элементы данных в данном объекте.
    /// </returns>
    public QualifiedName2[] GetTables()
    {
        // Each call returns a new one-element array; the fallback port is passed as it is, with no
        // null check.
        return new QualifiedName2[]
            {
                new QualifiedName2(StringTable5.Lookup(-844727683), (INamed2)fallbackPort)
            };
    }
    /// <summary>
    /// Получает массив свойств в данном объекте.<para/>
    /// </summary>
    /// <returns>
    /// Массив, содержащий свойства данного объекта.
    /// </returns>
    public ChildNode[] GetGlyphs()
    {
        List<ChildNode> list = new List<ChildNode>();
        // The order is fixed, primary first and then secondary, and neither port is checked for
        // null.
        list.Add(new ChildNode(StringTable5.Lookup(-844727806), (IBlockProvider)primaryPort));
        list.Add(new ChildNode(StringTable5.Lookup(-844727785), (IBlockProvider)secondaryPort));

        return list.ToArray();
    }
}
