/*
 * Two table providers expose their fields as labelled property entries for a generic property
 * view, and neither has child configuration nodes. TransformObject lists a coordinate and a
 * counter by name provider. PathElement3 holds descriptive text, a source category, an amount, a
 * kind and an enabled flag. Each field has getters and setters, and GetTablesA turns the fields
 * into display strings.
 */
using System.Linq;
using System.ComponentModel;
using System.Text;
using System.IO.Compression;
using System.Collections.Generic;
using Microsoft.Win32.SafeHandles;
using System.Xml.Serialization;
using System.Web;
using System.Text.Json;
using System.Net.Http.Json;
using System.Collections.Concurrent;
using System.Text.Json.Serialization;

#region TransformObject
internal sealed class TransformObject : IGlyphTables
{
    private Coordinate2 coordinate;
    private CounterHolder counter;

    /// <summary>
    /// Each field is cast to INameProvider, and a held object that does not implement that
    /// interface throws InvalidCastException. Entries are listed in a fixed order: the coordinate,
    /// then the counter.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        return new List<PropertyEntry2>
        {
        new PropertyEntry2(StringDecoder2.GetString(1580719538), (INameProvider)coordinate),
        new PropertyEntry2(StringDecoder2.GetString(1580718051), (INameProvider)counter),
        }.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
#endregion

#region PathElement3
internal sealed class PathElement3 : IGlyphTables
{
    private Category source;
    private string title;
    private string subtitle;
    private string category;
    private string notes;
    /// <summary>
    /// The defaults are a disabled flag, an amount of zero and a kind of JoinStyle value 4, so a
    /// new instance can be listed without setting these fields.
    /// </summary>
    private FlaggedComponent enabled = new FlaggedComponent(false);
    private DecimalValueNode amount = new DecimalValueNode(decimal.Zero);
    private JoinStyle kind = (JoinStyle)4;

    public PathElement3()
    {
    }

    internal FlaggedComponent GetEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(FlaggedComponent value)
    {
        enabled = value;
    }

    internal Category GetSource()
    {
        return source;
    }

    internal void SetSource(Category value)
    {
        source = value;
    }

    internal string GetTitle()
    {
        return title;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal string GetSubtitle()
    {
        return subtitle;
    }

    internal void SetSubtitle(string value)
    {
        subtitle = value;
    }

    internal string GetCategory()
    {
        return category;
    }

    internal void SetCategory(string value)
    {
        category = value;
    }

    internal DecimalValueNode GetAmount()
    {
        return amount;
    }

    internal void SetAmount(DecimalValueNode value)
    {
        amount = value;
    }

    internal string GetNotes()
    {
        return notes;
    }

    internal void SetNotes(string value)
    {
        notes = value;
    }

    internal JoinStyle GetKind()
    {
        return kind;
    }

    internal void SetKind(JoinStyle value)
    {
        kind = value;
    }

    /// <summary>
    /// The entries come in a fixed order and all share the same trailing decoded string. Text
    /// fields are passed through as they are, even when null. The amount and enabled fields are
    /// dereferenced, so setting either to null makes this method throw. The source is converted
    /// with EnumNames.ToName and the kind with ModeConverter12.ToModeString.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[]
        {
        new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580698809), EnumNames.ToName(source), StringDecoder2.GetString(1580717596)),
        new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580696711), title, StringDecoder2.GetString(1580717596)),
        new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580274879), subtitle, StringDecoder2.GetString(1580717596)),
        new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580392085), category, StringDecoder2.GetString(1580717596)),
        new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580596740), amount.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580717596)),
        new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580435138), notes, StringDecoder2.GetString(1580717596)),
        new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580461954), ModeConverter12.ToModeString(kind), StringDecoder2.GetString(1580717596)),
        new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580274866), enabled.GetDisplayText(), StringDecoder2.GetString(1580717596)),
        };
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
#endregion
