/*
 * Reads small settings objects out of XML and sorts reference strings into kinds. PrefixedHandler
 * claims type names that begin with one fixed prefix and registers itself under that prefix in a
 * shared dictionary. SerializedBlob and StyleSettings are each built by a static FromXml that
 * walks a node's children or attributes, matches names case-insensitively against decoded keys and
 * skips values that fail to parse without raising an error. ReferenceBase.Parse turns a reference
 * string into a tagged node, a named expression or a plain string operand, and SourceProcessor
 * hands an array of renderables to its base collection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

internal sealed class PrefixedHandler : LocalizedParser
{
    public sealed override bool CanParse(string type)
    {
        string typename = type;
        return typename.StartsWith(StringDecoder2.GetString(1579451058));
    }

    internal override void __n4deed728285d7e8fddd012cd(Dictionary<string, LocalizedParser> structuredTypes)
    {
        Dictionary<string, LocalizedParser> typesDictionary = structuredTypes;
        // Dictionary.Add throws on a duplicate key, so this handler can be registered only once
        // per dictionary, under the same prefix CanParse tests.
        typesDictionary.Add(StringDecoder2.GetString(1579451058), this);
    }
}

internal sealed class SerializedBlob
{
    private byte[] payload;
    private string label;

    internal byte[] GetPayload()
    {
        return payload;
    }

    internal void SetPayload(byte[] value)
    {
        payload = value;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    internal static SerializedBlob FromXml(XmlNode xmlNode)
    {
        SerializedBlob blob = new SerializedBlob();
        LoadItems(xmlNode, blob);
        LoadAttributes(xmlNode, blob);
        return blob;
    }

    /// <summary>
    /// Text that is not a whole number from 0 to 255, such as 300 or abc, is skipped. The payload
    /// can therefore be shorter than the number of matching children, and it is an empty array, not
    /// null, when none match.
    /// </summary>
    private static void LoadItems(XmlNode xmlNode, SerializedBlob target)
    {
        List<byte> list = new List<byte>();
        foreach (XmlNode childNode in xmlNode.ChildNodes)
        {
            if (!childNode.LocalName.Equals(StringDecoder2.GetString(1580952460), StringComparison.OrdinalIgnoreCase))
                continue;

            if (byte.TryParse(childNode.InnerText, out byte res))
            {
                list.Add(res);
            }
        }

        target.SetPayload(list.ToArray());
    }

    /// <summary>
    /// If several attributes match, the last one wins; if none match, the label stays null.
    /// </summary>
    private static void LoadAttributes(XmlNode xmlNode, SerializedBlob target)
    {
        foreach (XmlAttribute attribute in xmlNode.Attributes)
        {
            if (!attribute.LocalName.Equals(StringDecoder2.GetString(1580952479), StringComparison.OrdinalIgnoreCase))
                continue;

            target.SetLabel(attribute.Value);
        }
    }
}

internal sealed class StyleSettings
{
    /// <summary>
    /// Unset fields keep their defaults: kind is default(ElementKind2), weight is 0, and each
    /// nullable double stays null, marking a value that was missing or failed to parse.
    /// </summary>
    private ElementKind2 kind;
    private uint weight;
    private double? opacity;
    private double? spacing;
    private double? ratio;
    private double? angle;
    private double? margin;

    internal ElementKind2 GetKind()
    {
        return kind;
    }

    internal void SetKind(ElementKind2 value)
    {
        kind = value;
    }

    internal uint GetWeight()
    {
        return weight;
    }

    internal void SetWeight(uint value)
    {
        weight = value;
    }

    internal double? GetOpacity()
    {
        return opacity;
    }

    internal void SetOpacity(double? value)
    {
        opacity = value;
    }

    internal double? GetSpacing()
    {
        return spacing;
    }

    internal void SetSpacing(double? value)
    {
        spacing = value;
    }

    internal double? GetRatio()
    {
        return ratio;
    }

    internal void SetRatio(double? value)
    {
        ratio = value;
    }

    internal double? GetAngle()
    {
        return angle;
    }

    internal void SetAngle(double? value)
    {
        angle = value;
    }

    internal double? GetMargin()
    {
        return margin;
    }

    internal void SetMargin(double? value)
    {
        margin = value;
    }

    internal static StyleSettings FromXml(XmlNode xmlNode)
    {
        StyleSettings settings = new StyleSettings();
        LoadAttributes(xmlNode, settings);
        return settings;
    }

    /// <summary>
    /// An attribute value matching none of the five known names leaves the kind unchanged.
    /// </summary>
    private static void LoadKind(StyleSettings target, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1581204788), StringComparison.OrdinalIgnoreCase))
        {
            target.SetKind(ElementKind2.Null);
            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1580206055), StringComparison.OrdinalIgnoreCase))
        {
            target.SetKind(ElementKind2.Rectangle);
            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1581204942), StringComparison.OrdinalIgnoreCase))
        {
            target.SetKind(ElementKind2.Polygon);
            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1581204931), StringComparison.OrdinalIgnoreCase))
        {
            target.SetKind(ElementKind2.Ellipse);
            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1581204948), StringComparison.OrdinalIgnoreCase))
        {
            target.SetKind(ElementKind2.InkList);
        }
    }

    /// <summary>
    /// A repeated attribute overwrites the earlier value. Doubles use the invariant culture with
    /// only a decimal point allowed, so 0.5 parses, while -0.5, 1e3 and 0,5 fail and leave the
    /// setting null. A negative weight fails to parse and keeps the previous weight.
    /// </summary>
    private static void LoadAttributes(XmlNode xmlNode, StyleSettings target)
    {
        foreach (XmlAttribute childNode in xmlNode.Attributes)
        {
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580725613), StringComparison.OrdinalIgnoreCase))
            {
                LoadKind(target, childNode);
                continue;
            }

            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580949582), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(childNode.Value, out uint res1))
                {
                    target.SetWeight(res1);
                }
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1581166661), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(childNode.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double res2))
                {
                    target.SetOpacity(res2);
                }
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1581166686), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(childNode.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double res3))
                {
                    target.SetSpacing(res3);
                }
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1581218582), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(childNode.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double res4))
                {
                    target.SetRatio(res4);
                }
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1581168514), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(childNode.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double res5))
                {
                    target.SetAngle(res5);
                }
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1580950298), StringComparison.OrdinalIgnoreCase)
                     && double.TryParse(childNode.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double res6))
            {
                target.SetMargin(res6);
            }
        }
    }
}

internal abstract class ReferenceBase
{
    /// <summary>
    /// Each subclass turns the parsed reference into a string with the help of the registry.
    /// </summary>
    internal abstract string Resolve(ResourceRegistry4 registry);

    /// <summary>
    /// Null or empty gives null. Otherwise the checks run in order: the part before the last
    /// separator equals the current tag; then the second prefix with the relative path to
    /// targetPath or to the current tag; then the fallback. For example, the current tag, the
    /// separator and 7 gives TaggedNode(7).
    /// </summary>
    internal static ReferenceBase Parse(ResourceRegistry4 registry, string targetPath, string basePath, string reference)
    {
        if (string.IsNullOrEmpty(reference))
            return null;

        int separatorIndex = reference.LastIndexOf(StringDecoder2.GetString(1580711850));

        // int.Parse is outside the try block here, so a non-numeric suffix throws FormatException
        // straight to the caller.
        if (separatorIndex >= 0 && reference.Substring(0, separatorIndex) == registry.GetCurrentTag())
            return new TaggedNode(int.Parse(reference.Substring(separatorIndex + 1)));

        if (separatorIndex >= 0 && reference.StartsWith(StringDecoder2.GetString(1580465728)))
        {
            // The targetPath check comes first, so a reference that contains both relative paths
            // becomes a NamedExpression of the text after the separator.
            if (reference.Contains(ResourceTree.MakeRelativePath(basePath, targetPath)))
                return new NamedExpression(reference.Substring(separatorIndex + 1));

            // Any failure in this check, including a non-numeric suffix, is rethrown as
            // ArgumentException whose message ends with the whole reference.
            try
            {
                if (reference.Contains(ResourceTree.MakeRelativePath(basePath, registry.GetCurrentTag())))
                    return new TaggedNode(int.Parse(reference.Substring(separatorIndex + 1)));
            }
            catch (Exception)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581242167) + reference);
            }
        }

        // Covers references without the separator and those with the second prefix that match
        // neither relative path; the whole string is kept.
        return new StringOperand(reference);
    }
}

internal sealed class SourceProcessor : EntryCollection2
{
    public void ProcessSources(IRenderable3[] sources)
    {
        // Array covariance lets the IRenderable3 array serve as IRenderable[] without copying, so
        // the same array object reaches AddRange.
        IRenderable[] entries = sources;
        AddRange(entries);
    }
}
