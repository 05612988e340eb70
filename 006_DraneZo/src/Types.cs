/*
 * Defines a kind matcher plus three configuration types. The matcher tests tag kinds and decides
 * whether a number passes through unchanged or is truncated. The filter keeps its own copy of a
 * list of encoding sources and answers queries over it as read-only handler lists. The schema
 * descriptor and the boolean setting are configuration nodes: named values are fetched through
 * FindItem with keys from StringDecoder2, and ParentNode returns a new blank instance of the same
 * type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

internal sealed class KindMatcher : Evaluator2
{
    /// <summary>
    /// Returns true only for Small or Minor; every other kind gives false.
    /// </summary>
    public override bool Evaluate(TagKind kind)
    {
        TagKind small = TagKind.Small;
        TagKind local = kind;
        if (small == local) return true;
        if (TagKind.Minor == local) return true;
        return false;
    }

    /// <summary>
    /// Only firstKind decides whether secondKind is looked at: if firstKind is Small the value is
    /// returned as is; otherwise secondKind picks between passing through and truncating.
    /// </summary>
    public override double Combine(double value, TagKind firstKind, TagKind secondKind)
    {
        TagKind small = TagKind.Small;
        TagKind local = firstKind;
        if (small == local)
        {
            return ApplyPrimary(value, firstKind);
        }
        return ApplySecondary(value, secondKind);
    }

    private static double ApplyPrimary(double value, TagKind kind)
    {
        return value;
    }

    /// <summary>
    /// A non-Minor kind truncates toward zero through the int cast, so 3.7 gives 3 and -2.5 gives
    /// -2.
    /// </summary>
    private static double ApplySecondary(double value, TagKind kind)
    {
        TagKind minor = TagKind.Minor;
        TagKind local = kind;
        if (minor == local) return value;
        return (int)value;
    }
}

[ComVisible(true)]
[Scope(ElementKind.Type)]
internal sealed class ResultFilter
{
    private readonly IIdentityProvider context;
    private readonly List<EncodingSource> items;

    internal ResultFilter(IIdentityProvider context, IList<EncodingSource> sources)
    {
        // Copies the sources, so later changes to the caller's list do not reach this filter.
        items = new List<EncodingSource>(sources);
        this.context = context;
    }

    public bool AllValid()
    {
        // All returns true for an empty list.
        var predicate = (EncodingSource a) => a.IsValid();
        return items.All(predicate);
    }

    public IIdentityProvider GetContext()
    {
        IIdentityProvider returnValue = context;
        return returnValue;
    }

    public IList<IHandler> ToReadOnlyList()
    {
        Func<EncodingSource, IHandler> selector = a => a;
        // Each call builds a new list and wraps it read-only, so callers cannot change the
        // internal items.
        return items.Select(selector).ToList().AsReadOnly();
    }

    public IList<IHandler> InvalidItems()
    {
        var predicate = (EncodingSource a) => !a.IsValid();
        var toConvert = items.Where(predicate);
        Func<EncodingSource, IHandler> selector = a => a;
        return toConvert.Select(selector).ToList().AsReadOnly();
    }

    public IList<IHandler> ResolvedItems()
    {
        // The null check runs first so that the severity filter below never calls GetSeverity on a
        // missing head.
        var predicate = (EncodingSource a) => a.GetHead() != null;
        Func<EncodingSource, IHandler> selector = a => a;
        // Keeps items whose head reports severity 2; GetHead is called twice for each item that
        // passes the first filter.
        var toConvert = items.Where(predicate)
            .Where(a => a.GetHead().GetSeverity() == 2)
            .Select(selector);
        return toConvert.ToList().AsReadOnly();
    }
}

internal sealed class SchemaDescriptor : ContainerNode2
{
    internal EnumNameParser.DiagnosticLevel LoadPrimaryProfile()
    {
        // The stored value must unbox to DiagnosticLevel, or the cast throws.
        return (EnumNameParser.DiagnosticLevel)FindItem(StringDecoder2.GetString(1580922488)).GetValue();
    }

    internal EnumNameParser.DiagnosticLevel LoadSecondaryProfile()
    {
        return (EnumNameParser.DiagnosticLevel)FindItem(StringDecoder2.GetString(1580922475)).GetValue();
    }

    internal EnumNameParser.DiagnosticLevel LoadTertiaryProfile()
    {
        return (EnumNameParser.DiagnosticLevel)FindItem(StringDecoder2.GetString(1580922456)).GetValue();
    }

    /// <summary>
    /// Returns a new, empty descriptor rather than an existing parent.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
        return new SchemaDescriptor();
    }

    internal static string GetName11()
    {
        return StringDecoder2.GetString(1580922379);
    }

    internal override string GetTagName()
    {
        return GetName11();
    }

    internal override string[] GetChildNames()
    {
        // The four tag names come from the other node types that this node lists as its children.
        return new string[] { CharacterTable.GetTypeName(), PlainAdapter.GetDisplayName(), ChoiceFieldBase.GetKindName(), CatalogEntry.GetStaticTypeName() };
    }
}

internal sealed class BooleanSetting : ConfigNode, IStringConverter
{
    private bool enabled;

    internal bool GetEnabled()
    {
        bool value = this.enabled;
        return value;
    }

    internal void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    public override object Clone()
    {
        // The base clone does not set enabled, so it is copied here.
        BooleanSetting newInstance = (BooleanSetting)base.Clone();
        BooleanSetting theClone = newInstance;
        bool enabled = this.enabled;
        theClone.enabled = enabled;
        return newInstance;
    }

    internal override void ReadXmlAttributes(XmlContext reader, XmlNode location)
    {
        // The flag is read from the node before the base class reads the remaining attributes.
        this.enabled = reader.ParseBool(location);
        base.ReadXmlAttributes(reader, location);
    }

    internal override ConfigNode ParentNode()
    {
        return new BooleanSetting();
    }

    internal override string GetTagName()
    {
        return StringDecoder2.GetString(1580226420);
    }

    internal string GetText()
    {
        // The text is kept in a child item found by key rather than in a field; the cast throws if
        // that item holds a non-string.
        string info = (string)FindItem(StringDecoder2.GetString(1580374556)).GetValue();
        return info;
    }

    internal void SetText(string info)
    {
        var m = FindItem(StringDecoder2.GetString(1580374556));
        var temp = info;
        m.SetValueInternal(temp);
    }

    internal string GetCaption()
    {
        string caption = (string)FindItem(StringDecoder2.GetString(1580917849)).GetValue();
        return caption;
    }

    internal void SetCaption(string caption)
    {
        var m = FindItem(StringDecoder2.GetString(1580917849));
        var temp = caption;
        m.SetValueInternal(temp);
    }

    public string ToText(CultureInfo culture)
    {
        // The culture argument is not used; one of two fixed strings is returned.
        if (this.enabled)
        {
            return StringDecoder2.GetString(1580726572);
        }
        return StringDecoder2.GetString(1580706923);
    }

    /// <summary>
    /// Returns false for any string that is neither of the two ToText outputs; for a match it
    /// returns whether it equals the current flag and does not change the flag. A null value
    /// throws.
    /// </summary>
    public bool TryParse(string value)
    {
        bool result;
        if (!value.Equals(StringDecoder2.GetString(1580726572)) && !value.Equals(StringDecoder2.GetString(1580706923)))
        {
            result = false;
        }
        else
        {
            var v = value.Equals(StringDecoder2.GetString(1580726572));
            result = this.enabled.Equals(v);
        }
        return result;
    }
}
