/*
 * Holds three independent helpers plus a set of segment extensions. OutputModeWrapper decorates
 * another exporter: depending on the configured level, it can request a different media type from
 * the inner exporter. When its settings are enabled, it wraps the returned context in
 * BindingTracker, which makes one attribute of an input or text area element carry that element's
 * own Value. XmlConfigNode builds itself from an XML node by handing recognised child elements to
 * other loaders. SequenceExtensions compares segments and trims whitespace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed partial class OutputModeWrapper : IExporter
{
    private readonly IExporter _inner;
    private readonly LevelSettings2 _settings;

    public OutputModeWrapper(IExporter inner, LevelSettings2 settings)
    {
        _inner = inner;
        _settings = settings;
    }

    /// <summary>
    /// Picks the media type to ask the inner exporter for. At level 1, a request for Token06 or
    /// Token09 becomes Token01. At level 2, a request for Token01 becomes Token06, and the result
    /// is wrapped in DoctypeNormalizer. Every other combination is passed through unchanged.
    /// </summary>
    public FilterContext __nd469fd41f55220dcaba2daf6(MediaType mediaType, ReportSection2 section, TextWriter writer, IServiceProvider services)
    {
        FilterContext context;
        if ((mediaType == Config2.Tokens.Token06 || mediaType == Config2.Tokens.Token09) && _settings.GetLevel() == 1)
            context = _inner.__nd469fd41f55220dcaba2daf6(Config2.Tokens.Token01, section, writer, services);
        else if (mediaType == Config2.Tokens.Token01 && _settings.GetLevel() == 2)
            context = new DoctypeNormalizer(_inner.__nd469fd41f55220dcaba2daf6(Config2.Tokens.Token06, section, writer, services));
        else
            context = _inner.__nd469fd41f55220dcaba2daf6(mediaType, section, writer, services);

        // When disabled, the context is returned without attribute substitution, though the media
        // type mapping above still applies.
        if (!_settings.GetEnabled())
            return context;
        return new BindingTracker(context);
    }

    private sealed partial class BindingTracker : ForwardingWriter
    {
        /// <summary>
        /// True only while base.WriteElement runs for an input or text area, so attribute callbacks
        /// made during that call can see it.
        /// </summary>
        private bool _insideInput;
        private bool _replaceValue;
        private string _value;

        public override void WriteElement(Element6 element, ScopeHandle scope)
        {
            switch (element)
            {
                case HtmlInputElement input:
                    _insideInput = true;
                    _value = input.Value;
                    break;

                case TextAreaElement textArea:
                    _insideInput = true;
                    _value = textArea.Value;
                    break;
            }

            base.WriteElement(element, scope);
            // Cleared after the base call so that attributes of later elements keep their own
            // values.
            _insideInput = false;
        }

        public override bool SIAE7NtUvOMp(Element6 element, LookupKey2 key, ScopeHandle scope)
        {
            ComponentKey componentKey = Accessors.GetKind(key.GetScope());
            // Recomputed for every attribute, so only an attribute whose key kind matches
            // CatalogKey040 inside an input or text area is flagged.
            _replaceValue = _insideInput && Config2.CatalogKeys.CatalogKey040.Equals(componentKey.axcy);
            return base.SIAE7NtUvOMp(element, key, scope);
        }

        public override string EncodeAttributeValue(string value, ScopeHandle scope)
        {
            // A flagged attribute is encoded from the element's stored Value instead of the value
            // passed in.
            return base.EncodeAttributeValue(_replaceValue ? _value : value, scope);
        }
    }
}

internal sealed class ShortArrayBuilder : TensorInitializer
{
    public LongArray Build(short[] array)
    {
        // Passes the source length as the single argument, so three shorts yield a LongArray
        // created for length 3 before it is filled.
        LongArray longArray = (LongArray)base.Evaluate(new ScriptValue2[] { (ScriptValue2)array.Length }, (ScriptValue2)this);
        FillArray<short>(longArray, array);
        return longArray;
    }
}

internal sealed class XmlConfigNode : XmlItemContainer
{
    private string _value;

    internal string GetValue()
    {
        return _value;
    }

    internal void SetValue(string value)
    {
        _value = value;
    }

    internal static XmlConfigNode FromXml2(XmlNode node)
    {
        var configNode = new XmlConfigNode();
        // Children are loaded before attributes; the two steps touch different state, so neither
        // overwrites the other.
        LoadChildren(node, configNode);
        LoadAttributes(node, configNode);
        return configNode;
    }

    private static void LoadChildren(XmlNode node, XmlConfigNode configNode)
    {
        var item = new List<object>();
        // Each child is tested against five names, compared case-insensitively. Unmatched children
        // are skipped, and matched ones keep document order.
        foreach (XmlNode childNode in node.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580949875), StringComparison.OrdinalIgnoreCase))
                item.Add(ShapeXmlModel.FromXml(childNode));
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580949762), StringComparison.OrdinalIgnoreCase))
                item.Add(XmlElementModel.FromXml(childNode));
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580949805), StringComparison.OrdinalIgnoreCase))
                item.Add(XmlElementLoader.Load(childNode));
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580949823), StringComparison.OrdinalIgnoreCase))
                item.Add(XmlSettingsParser.FromXml(childNode));
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580949957), StringComparison.OrdinalIgnoreCase))
                item.Add(CompositeXmlNode.FromXml3(childNode));
        }

        // Replaces the items with whatever was collected, which is an empty array when no child
        // matched.
        configNode.SetItems(item.ToArray());
    }

    private static void LoadAttributes(XmlNode node, XmlConfigNode configNode)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            // If several attributes match case-insensitively, the last one read sets the value.
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949973), StringComparison.OrdinalIgnoreCase))
                configNode.SetValue(attribute.Value);
        }
    }
}

internal static class SequenceExtensions
{
    /// <summary>
    /// Segments of different length are unequal; otherwise positions are compared in order, so two
    /// empty segments are equal.
    /// </summary>
    public static bool EqualsSequence<T>(this StringSegment l, StringSegment r) where T : IEquatable<T>
    {
        int length = l.GetLength();
        int length2 = r.GetLength();
        if (length != length2)
            return false;
        for (int i = 0; i < length; i++)
        {
            if (!l[i].Equals(r[i]))
                return false;
        }

        return true;
    }

    public static StringSegment TrimWhitespace(this StringSegment span)
    {
        return TrimTrailingWhitespace(TrimLeadingWhitespace(span));
    }

    public static StringSegment TrimLeadingWhitespace(this StringSegment span)
    {
        int i;
        // For "  ab " the scan stops at index 2, the first non-whitespace position.
        for (i = 0; i < span.GetLength() && char.IsWhiteSpace(span[i]); i++)
        {
        }

        return span.bzgy(i);
    }

    public static StringSegment TrimTrailingWhitespace(this StringSegment span)
    {
        int j;
        // For "  ab " j stops at 3, giving a length of 4. An all-whitespace segment ends with j at
        // -1, giving a length of 0.
        for (j = span.GetLength() - 1; j >= 0 && char.IsWhiteSpace(span[j]); j--)
        {
        }

        return span.bzgy(0, j + 1);
    }
}
