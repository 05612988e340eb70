/*
 * Holds two numeric values and exposes them as two labelled property entries, both ending with the
 * same decoded string. It has no child configuration nodes.
 */
using System.Text;
using System.IO.Compression;
using Microsoft.Win32.SafeHandles;
using System.Xml.Serialization;
using System.Web;
using System.Text.Json;
using System.Net.Http.Json;
using System.Collections.Concurrent;
using System.Text.Json.Serialization;

#region GeometryPath
internal sealed class GeometryPath : IGlyphTables
{
    private NumericValue firstEntry;
    private NumericValue secondEntry;

    internal NumericValue GetFirstEntry()
    {
        return firstEntry;
    }

    internal void SetFirstEntry(NumericValue value)
    {
        firstEntry = value;
    }

    internal NumericValue GetSecondEntry()
    {
        return secondEntry;
    }

    internal void SetSecondEntry(NumericValue value)
    {
        secondEntry = value;
    }

    /// <summary>
    /// Both entries dereference their value, so calling this before both are set throws
    /// NullReferenceException.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[]
        {
        new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580377695), GetFirstEntry().__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580272275)),
        new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580630770), secondEntry.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580272275)),
        };
    }

    /// <summary>
    /// Always returns a new empty array, which tells callers there are no child nodes.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
#endregion
