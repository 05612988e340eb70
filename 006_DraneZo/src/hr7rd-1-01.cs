/*
 * Provides helpers that classify and escape Unicode code points for XML text, and a FieldAccessor
 * that finds a form field in an XFA template and reads or writes its value, plus a few small value
 * and renderer types. FieldAccessor keeps only an XFA object and a path string and stores no other
 * state. Each query re-resolves the path against the template XML from the start. The resolved
 * node leads to a binding path, and GetValue and SetValue pass that path to the XFA object's data
 * methods. When no binding can be found, they fall back to the raw path. The remaining types are
 * small: a hash-provider factory, a CSS value type descriptor, a four-sided CSS value, a page
 * region, an abstract parser-driven renderer base and two factory products.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

internal sealed class XfaTextEscaper
{
    /// <summary>
    /// Returns one of five codes, and the order of the checks matters. Zero gives 2 and line feed
    /// (10) gives 1. Tab, carriage return and space give 4 before the general space test is
    /// reached. Any other code point that IsAnySpace rejects gives 3, and the remaining space-like
    /// ones give 0. Examples: 65 goes to 3, and 160 (U+00A0) passes IsAnySpace and goes to 0.
    /// </summary>
    public static int ClassifyCharacter(int codePoint)
    {
        if (codePoint == 0)
        {
            return 2;
        }
        switch (codePoint)
        {
            case 10:
                return 1;
            case 9:
            case 13:
            case 32:
                return 4;
        }
        if (!IsAnySpace(codePoint))
        {
            return 3;
        }
        return 0;
    }

    public static bool IsBlankSpace(int codePoint)
    {
        if (codePoint == 32)
        {
            return true;
        }
        return IsOtherSpace(codePoint);
    }

    /// <summary>
    /// 8203, 8288 and 65279 are U+200B, U+2060 and U+FEFF.
    /// </summary>
    public static bool IsZeroWidth(int codePoint)
    {
        return codePoint == 8203 || codePoint == 8288 || codePoint == 65279;
    }

    /// <summary>
    /// The range 8192–8203 covers U+2000 through U+200B inclusive; 12288 is U+3000.
    /// </summary>
    public static bool IsOtherSpace(int codePoint)
    {
        if (codePoint >= 8192 && codePoint <= 8203)
        {
            return true;
        }
        return codePoint == 12288;
    }

    /// <summary>
    /// 12288, 8288 and 65279 also match IsOtherSpace or IsZeroWidth, so these sets overlap.
    /// </summary>
    public static bool IsNoBreakSpace(int codePoint)
    {
        if (codePoint == 160 || codePoint == 8239 || codePoint == 12288 || codePoint == 8288)
        {
            return true;
        }
        return codePoint == 65279;
    }

    public static bool IsSpaceOrNoBreak(int codePoint)
    {
        if (codePoint == 32)
        {
            return true;
        }
        return codePoint == 160;
    }

    /// <summary>
    /// Union of IsBlankSpace and IsNoBreakSpace. ClassifyCharacter depends on it, so changing
    /// either set changes which code points get code 0 rather than 3.
    /// </summary>
    public static bool IsAnySpace(int codePoint)
    {
        if (IsBlankSpace(codePoint))
        {
            return true;
        }
        return IsNoBreakSpace(codePoint);
    }

    public static bool IsNewLine(int codePoint)
    {
        if (codePoint == 10 || codePoint == 13 || codePoint == 133 || codePoint == 8232)
        {
            return true;
        }
        return codePoint == 8233;
    }

    /// <summary>
    /// Emits exactly 4 hex digits, or 6 when the value exceeds 0xFFFF, taking the lowest nibble
    /// first. For 0x1F the loop appends 'F', '1', '0', '0', giving "F100". The digit string is
    /// passed through XmlEscaper.cbic and wrapped between two table strings. Digits above 9 use
    /// uppercase 'A'–'F'.
    /// </summary>
    public static string EscapeCharacter(int codePoint)
    {
        StringBuilder builder = new StringBuilder();
        int digitCount = ((codePoint > 65535) ? 6 : 4);
        for (int num = 0; num < digitCount; num++)
        {
            int digit = codePoint & 15;
            char c;
            if (digit < 10)
            {
                c = (char)(48 + digit);
            }
            else
            {
                c = (char)(65 + (digit - 10));
            }
            builder.Append(c);
            codePoint >>= 4;
        }
        return StringTable5.Lookup(-844702225) + hyc.XmlEscaper.cbic(builder.ToString()) + StringTable5.Lookup(-844749501);
    }

    /// <summary>
    /// Null input yields an empty string. Only printable ASCII (32–126) is copied as is, except
    /// that '&lt;', '&gt;' and '&amp;' become table strings. Everything else, including tab,
    /// newline and every char from 127 up, goes to EscapeCharacter one UTF-16 unit at a time, so
    /// each of those gets four digits and a surrogate pair becomes two escapes.
    /// </summary>
    public static string EscapeXml(string text)
    {
        StringBuilder builder = new StringBuilder();
        if (text != null)
        {
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c >= ' ' && c < 127)
                {
                    if (c == '<')
                    {
                        builder.Append(StringTable5.Lookup(-844711619));
                        continue;
                    }
                    if (c == '>')
                    {
                        builder.Append(StringTable5.Lookup(-844711486));
                        continue;
                    }
                    if (c == '&')
                    {
                        builder.Append(StringTable5.Lookup(-844711639));
                        continue;
                    }
                    builder.Append(c);
                    continue;
                }
                builder.Append(EscapeCharacter(c));
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// Prepends paddingChar until the length reaches totalWidth. Text that is already at least that
    /// long is returned unchanged. For example, ("1F", 4, '0') gives "001F".
    /// </summary>
    public static string PadLeft(string text, int totalWidth, char paddingChar)
    {
        StringBuilder builder = new StringBuilder();
        for (int num = text.Length; num < totalWidth; num++)
        {
            builder.Append(paddingChar);
        }
        builder.Append(text);
        return builder.ToString();
    }

    /// <summary>
    /// Values from 1114112 (0x110000) up return a fixed table string. Otherwise the number is
    /// formatted with a table format string after a table prefix, then zero-padded to 4 characters
    /// below 65536 or 6 from 65536 on.
    /// </summary>
    public static string FormatCodePoint(int codePoint)
    {
        if (codePoint >= 1114112)
        {
            return StringTable5.Lookup(-843822060);
        }
        string prefix = StringTable5.Lookup(-845000025);
        string hex = codePoint.ToString(StringTable5.Lookup(-844883963));
        return prefix + PadLeft(hex, ((codePoint < 65536) ? 4 : 6), '0');
    }

    /// <summary>
    /// Lengths are compared first, so sequences of different length fail without a loop. Then each
    /// position is compared through the sequence's indexed accessor, and the first difference
    /// returns false.
    /// </summary>
    public static bool AreEqual(ICharSequence first, ICharSequence second)
    {
        if (first.GetLength() != second.GetLength())
        {
            return false;
        }
        for (int num = 0, length = first.GetLength(); num < length; num++)
        {
            if (first.__n0bfab38e6d77def16c6381d9(num) != second.__n0bfab38e6d77def16c6381d9(num))
            {
                return false;
            }
        }
        return true;
    }
}

internal sealed class DefaultHashProvider : HashBuilder
{
    public static DefaultHashProvider Create()
    {
        return new DefaultHashProvider();
    }
}

/// <summary>
/// Binds an XFA object to one field path. No result is cached, so template or data changes made
/// through the XFA object show up on the next call.
/// </summary>
internal sealed class FieldAccessor
{
    private DraneZo.Forms.XFA xfa;
    private string path;
    public FieldAccessor(DraneZo.Forms.XFA xfa, string path)
    {
        this.xfa = xfa;
        this.path = path;
    }

    public DraneZo.Forms.XFA GetXfa()
    {
        return xfa;
    }

    public string Path()
    {
        return path;
    }

    /// <summary>
    /// Returns null instead of letting an ArgumentException from construction propagate.
    /// </summary>
    public static FieldAccessor TryCreate(DraneZo.Forms.XFA xfa, string path)
    {
        FieldAccessor result;
        try
        {
            result = new FieldAccessor(xfa, path);
        }
        catch (ArgumentException)
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Without a template, both the node and the binding path are null. Otherwise the path is split
    /// by XmlConfigStore.SplitPath into a segment list and the recursive overload walks the
    /// template from its root.
    /// </summary>
    internal XmlNode ResolvePath(string fieldPath, out string bindingPath)
    {
        if (GetXfa().Template == null)
        {
            bindingPath = null;
            return null;
        }
        List<string> segments = new List<string>();
        foreach (string item in XmlConfigStore.SplitPath(fieldPath))
        {
            segments.Add(item);
        }
        return ResolvePath(GetXfa().Template, segments, out bindingPath);
    }

    /// <summary>
    /// Returns a new list holding all segments after the first. An empty or one-item list gives an
    /// empty list, and the input list is left as it was.
    /// </summary>
    private List<string> SkipFirst(List<string> segments)
    {
        List<string> rest = new List<string>();
        for (int num = 1; num < segments.Count; num++)
        {
            rest.Add(segments[num]);
        }
        return rest;
    }

    private bool IsEmpty(string value)
    {
        if (value == string.Empty)
        {
            return true;
        }
        return value == null;
    }

    /// <summary>
    /// Joins two binding fragments with the table separator. Two empty or null parts give null, and
    /// one empty part gives the other part unchanged.
    /// </summary>
    private string CombinePaths(string first, string second)
    {
        if (IsEmpty(first) && IsEmpty(second))
        {
            return null;
        }
        if (IsEmpty(first))
        {
            return second;
        }
        if (IsEmpty(second))
        {
            return first;
        }
        return first + StringTable5.Lookup(-844757322) + second;
    }

    /// <summary>
    /// By default the segment's separator strings are swapped for another table string. If the node
    /// has a binding child whose presence attribute equals the first table value and whose
    /// condition attribute lacks a marker, that attribute value, with two table strings removed,
    /// replaces the segment. A presence equal to the second table value yields null, which later
    /// makes the whole binding path null.
    /// </summary>
    private string ResolveSegment(XmlNode node, string segment)
    {
        string text = segment.Replace(StringTable5.Lookup(-844757322), StringTable5.Lookup(-845000544));
        XmlNode xmlNode = node.SelectSingleNode(StringTable5.Lookup(-844296498), GetXfa().NamespaceManager);
        if (xmlNode != null)
        {
            if (xmlNode.Attributes != null)
            {
                XmlAttribute presence = xmlNode.Attributes[StringTable5.Lookup(-844293018)];
                if (presence != null)
                {
                    if (presence.Value == StringTable5.Lookup(-844293014))
                    {
                        XmlAttribute condition = xmlNode.Attributes[StringTable5.Lookup(-844296481)];
                        if (condition != null && condition.Value.IndexOf(StringTable5.Lookup(-844356469)) == -1)
                        {
                            text = condition.Value.Replace(StringTable5.Lookup(-844292996), string.Empty).Replace(StringTable5.Lookup(-844293117), string.Empty);
                        }
                    }
                    else if (presence.Value == StringTable5.Lookup(-844747028))
                    {
                        text = null;
                    }
                }
            }
        }
        return text;
    }

    /// <summary>
    /// If the template holds no node for the path, the raw path is returned. Otherwise a value from
    /// ResolveAttributeValue takes priority over the binding path built during resolution, which
    /// may itself be null.
    /// </summary>
    internal string GetBindingPath()
    {
        string bindingPath = string.Empty;
        if (ResolvePath(Path(), out bindingPath) == null)
        {
            return Path();
        }
        string attributeValue = ResolveAttributeValue();
        if (attributeValue != null)
        {
            bindingPath = attributeValue;
        }
        return bindingPath;
    }

    internal bool HasNode()
    {
        return GetBoundNode() != null;
    }

    /// <summary>
    /// Resolves the full path again through GetBindingPath. A null binding means no node, but the
    /// data node itself is looked up by the raw Path(), not by the binding path.
    /// </summary>
    internal XmlNode GetBoundNode()
    {
        if (GetBindingPath() == null)
        {
            return null;
        }
        return GetXfa().GetDataNode(Path());
    }

    /// <summary>
    /// Depth-first search in document order that consumes one segment per named match, and the
    /// first hit returns. A segment "name[2]" selects the third child named "name": matchCount
    /// starts at -1 and rises once per matching child of either counted kind. A bracket part that
    /// does not parse as an integer, such as "a[x]", becomes an ArgumentException. An empty segment
    /// list returns the parent with an empty binding path.
    /// </summary>
    private XmlNode ResolvePath(XmlNode parent, List<string> segments, out string bindingPath)
    {
        if (segments.Count == 0)
        {
            bindingPath = string.Empty;
            return parent;
        }
        string childPath;
        string name = segments[0];
        int index = 0;
        int matchCount = -1;
        if (name.IndexOf('[') != -1)
        {
            string[] parts = name.Split('[');
            name = parts[0];
            try
            {
                index = Convert.ToInt32(parts[1].Substring(0, parts[1].Length - 1));
            }
            catch (Exception)
            {
                throw new ArgumentException(StringTable5.Lookup(-844293111));
            }
        }
        foreach (XmlNode child in parent.ChildNodes)
        {
            XmlAttribute nameAttribute = null;
            if (child.Attributes != null)
            {
                nameAttribute = child.Attributes[StringTable5.Lookup(-844749392)];
            }
            // Two element kinds are matched by their name attribute. A match on the last segment
            // ends the search. Otherwise only the second kind may descend, and only when exactly
            // two segments remain. A match at the right index that cannot descend is skipped, and
            // its index is used up.
            if (child.Name == StringTable5.Lookup(-844176840) || child.Name == StringTable5.Lookup(-844356434))
            {
                if (nameAttribute == null || nameAttribute.Value != name)
                {
                    continue;
                }
                matchCount++;
                if (matchCount != index)
                {
                    continue;
                }
                if (segments.Count == 1)
                {
                    bindingPath = ResolveSegment(child, segments[0]);
                    return child;
                }
                if (child.Name != StringTable5.Lookup(-844356434) || segments.Count != 2)
                {
                    continue;
                }
                XmlNode found = ResolvePath(child, SkipFirst(segments), out childPath);
                if (found == null)
                {
                    continue;
                }
                // A null child binding propagates as null. Otherwise this level's resolved segment
                // is joined in front of the child's binding path.
                bindingPath = ((childPath == null) ? null : CombinePaths(ResolveSegment(child, segments[0]), childPath));
                return found;
            }
            // An unnamed group is transparent. The same segments are searched inside it first. If
            // that fails and the first segment starts with the table prefix, that segment is
            // dropped and the search is retried.
            if (child.Name == StringTable5.Lookup(-844176692))
            {
                if (nameAttribute == null)
                {
                    XmlNode found = ResolvePath(child, new List<string>(segments), out childPath);
                    if (found != null)
                    {
                        bindingPath = childPath;
                        return found;
                    }
                    if (!segments[0].ToString().StartsWith(StringTable5.Lookup(-844751025)))
                    {
                        continue;
                    }
                    found = ResolvePath(child, SkipFirst(segments), out childPath);
                    if (found == null)
                    {
                        continue;
                    }
                    bindingPath = childPath;
                    return found;
                }
                if (nameAttribute.Value != name)
                {
                    continue;
                }
                matchCount++;
                if (matchCount != index)
                {
                    continue;
                }
                // A named group consumes one segment and counts toward the same index as the other
                // kinds with that name.
                XmlNode match = ResolvePath(child, SkipFirst(segments), out childPath);
                if (match == null)
                {
                    continue;
                }
                bindingPath = ((childPath == null) ? null : CombinePaths(ResolveSegment(child, segments[0]), childPath));
                return match;
            }
            // Any other element is searched with the same segments, so wrapper elements add
            // nothing to the binding path.
            if (child.NodeType == XmlNodeType.Element)
            {
                XmlNode nested = ResolvePath(child, new List<string>(segments), out childPath);
                if (nested != null)
                {
                    bindingPath = childPath;
                    return nested;
                }
            }
        }
        bindingPath = null;
        return null;
    }

    /// <summary>
    /// Re-walks the template on every call. Methods that call this several times pay for several
    /// full resolutions.
    /// </summary>
    public XmlNode GetCurrentNode()
    {
        string bindingPath;
        return ResolvePath(Path(), out bindingPath);
    }

    /// <summary>
    /// True when the current node exists and the table XPath finds a node from it. SetValue uses
    /// this to decide whether to translate a displayed item text.
    /// </summary>
    private bool HasItemsAncestor()
    {
        if (GetCurrentNode() == null)
        {
            return false;
        }
        return GetCurrentNode().SelectSingleNode(StringTable5.Lookup(-844293073), GetXfa().NamespaceManager) != null;
    }

    /// <summary>
    /// Assumes the current node exists. GetNodeKind calls this only after checking that.
    /// </summary>
    internal XmlNode GetFirstChildNode()
    {
        return GetCurrentNode().SelectSingleNode(StringTable5.Lookup(-844292925), GetXfa().NamespaceManager);
    }

    /// <summary>
    /// For the first counted kind, returns the local name of the first child of the selected node,
    /// switching to a second table name when that child has a particular attribute value. The
    /// second kind returns its own tag name. Any other or missing node gives an empty string.
    /// </summary>
    internal string GetNodeKind()
    {
        string kind = string.Empty;
        if (GetCurrentNode() != null)
        {
            if (GetCurrentNode().Name == StringTable5.Lookup(-844176840))
            {
                XmlNode xmlNode = GetFirstChildNode();
                if (xmlNode != null)
                {
                    string name = xmlNode.FirstChild.LocalName;
                    if (name == StringTable5.Lookup(-844308499))
                    {
                        if (xmlNode.FirstChild.Attributes[StringTable5.Lookup(-845008034)] != null && xmlNode.FirstChild.Attributes[StringTable5.Lookup(-845008034)].Value == StringTable5.Lookup(-844724744))
                        {
                            name = StringTable5.Lookup(-844308484);
                        }
                    }
                    kind = name;
                }
            }
            else if (GetCurrentNode().Name == StringTable5.Lookup(-844356434))
            {
                kind = StringTable5.Lookup(-844356434);
            }
        }
        return kind;
    }

    /// <summary>
    /// Each selected node counts as visible unless its presence attribute equals the table value.
    /// Returns the first node whose visibility equals the argument, or null.
    /// </summary>
    private XmlNode FindItemsNode(bool visible)
    {
        foreach (XmlNode item in GetCurrentNode().SelectNodes(StringTable5.Lookup(-844307308), GetXfa().NamespaceManager))
        {
            bool isVisible = true;
            XmlAttribute presence = item.Attributes[StringTable5.Lookup(-844307213)];
            if (presence != null && presence.Value == StringTable5.Lookup(-844716053))
            {
                isVisible = false;
            }
            if (visible == isVisible)
            {
                return item;
            }
        }
        return null;
    }

    private List<string> GetItemTexts(bool visible)
    {
        XmlNode xmlNode = FindItemsNode(visible);
        if (xmlNode == null)
        {
            return null;
        }
        List<string> texts = new List<string>();
        foreach (XmlNode childNode in xmlNode.ChildNodes)
        {
            texts.Add(childNode.InnerText);
        }
        return texts;
    }

    /// <summary>
    /// Maps a displayed text to the value at the same position in the hidden list. With display
    /// ["Yes","No"] and values ["1","0"], "No" becomes "0". If either list is missing, no text
    /// matches, or the hidden list is shorter, the input is returned unchanged.
    /// </summary>
    private string MapDisplayValue(string value)
    {
        List<string> displayItems = GetItemTexts(true);
        List<string> valueItems = GetItemTexts(false);
        if (displayItems == null || valueItems == null)
        {
            return value;
        }
        for (int num = 0; num < displayItems.Count; num++)
        {
            if (displayItems[num] == value && num < valueItems.Count)
            {
                return valueItems[num];
            }
        }
        return value;
    }

    /// <summary>
    /// The dataset lookup is tried first, but only when GetPresence is non-empty. That can only
    /// happen when the current node exists, which GetDatasetValue relies on. After that, the
    /// binding path is tried, then the raw path when it is non-empty.
    /// </summary>
    public string GetValue()
    {
        if (!string.IsNullOrEmpty(GetPresence()) && !string.IsNullOrEmpty(GetDatasetValue()))
        {
            return GetDatasetValue();
        }
        string bindingPath = GetBindingPath();
        string text = null;
        if (bindingPath != null)
        {
            text = GetXfa().GetDataValue(bindingPath);
        }
        if (text == null && !string.IsNullOrEmpty(Path()))
        {
            text = GetXfa().GetDataValue(Path());
        }
        return text;
    }

    /// <summary>
    /// Display text is first mapped to its stored value when HasItemsAncestor is true. The binding
    /// path is used as the target only when it contains the table marker; otherwise the raw path is
    /// written.
    /// </summary>
    public void SetValue(string value)
    {
        string newValue = value;
        if (HasItemsAncestor())
        {
            newValue = MapDisplayValue(value);
        }
        if (GetBindingPath() != null && GetBindingPath().Contains(StringTable5.Lookup(-844751169)))
        {
            string text = GetBindingPath();
            GetXfa().SetDataValue(text, newValue);
        }
        else
        {
            GetXfa().SetDataValue(Path(), newValue);
        }
    }

    /// <summary>
    /// Climbs from the current node until its parent is the element with the table name, or until
    /// there is no parent. It returns the node just below that element, or the topmost node
    /// reached.
    /// </summary>
    internal XmlNode GetRootNode()
    {
        XmlNode xmlNode = GetCurrentNode();
        if (xmlNode != null)
        {
            while (xmlNode.ParentNode != null && xmlNode.ParentNode.Name != StringTable5.Lookup(-844942654))
            {
                xmlNode = xmlNode.ParentNode;
            }
        }
        return xmlNode;
    }

    internal XmlNode GetBindingNode(XmlNode node)
    {
        return node.SelectSingleNode(StringTable5.Lookup(-844296498), GetXfa().NamespaceManager);
    }

    /// <summary>
    /// Walks from the current node up to, but not including, the element with the table name. Each
    /// level's binding node supplies a condition value only when its presence attribute equals the
    /// table value. The innermost value becomes the result, and each outer value found is
    /// substituted for every occurrence of the marker in it, so nested bindings compose from the
    /// inside out.
    /// </summary>
    internal string ResolveAttributeValue()
    {
        string result = null;
        for (XmlNode xmlNode = GetCurrentNode(); xmlNode != null && xmlNode.Name != StringTable5.Lookup(-844942654); xmlNode = xmlNode.ParentNode)
        {
            XmlNode bindingNode = GetBindingNode(xmlNode);
            string text = null;
            if (bindingNode != null)
            {
                if (bindingNode.Attributes[StringTable5.Lookup(-844293018)] != null && bindingNode.Attributes[StringTable5.Lookup(-844293018)].Value == StringTable5.Lookup(-844293014) && bindingNode.Attributes[StringTable5.Lookup(-844296481)] != null)
                {
                    text = bindingNode.Attributes[StringTable5.Lookup(-844296481)].Value;
                }
            }
            if (text != null)
            {
                if (result == null)
                {
                    result = text;
                }
                else
                {
                    result = result.Replace(StringTable5.Lookup(-844751169), text);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns null when the path does not resolve. Otherwise the name is placed between two table
    /// strings to form the XPath.
    /// </summary>
    internal XmlNode SelectByName(string name)
    {
        XmlNode xmlNode = GetCurrentNode();
        if (xmlNode == null)
        {
            return null;
        }
        return xmlNode.SelectSingleNode(StringTable5.Lookup(-844292906) + name + StringTable5.Lookup(-844292886), GetXfa().NamespaceManager);
    }

    /// <summary>
    /// Looks up the current node's name attribute under the table XPath in the XFA datasets.
    /// Returns the inner text of the first match, or null when nothing matches.
    /// </summary>
    private string GetDatasetValue()
    {
        string text = GetCurrentNode().Attributes[StringTable5.Lookup(-844749392)].Value;
        XmlNodeList xmlNodeList = GetXfa().Datasets.SelectNodes(StringTable5.Lookup(-844929684) + text);
        if (xmlNodeList.Count > 0)
        {
            return xmlNodeList[0].InnerText;
        }
        return null;
    }

    /// <summary>
    /// Returns the presence attribute of the current node's binding child, or null when the node,
    /// the child or the attribute is missing.
    /// </summary>
    private string GetPresence()
    {
        XmlNode xmlNode = GetCurrentNode();
        XmlNode valueAncestor = null;
        if (xmlNode != null)
        {
            valueAncestor = xmlNode.SelectSingleNode(StringTable5.Lookup(-844296498), GetXfa().NamespaceManager);
        }
        if (valueAncestor != null)
        {
            XmlAttribute presence = valueAncestor.Attributes[StringTable5.Lookup(-844293018)];
            if (presence != null)
            {
                return presence.Value;
            }
        }
        return null;
    }
}

internal sealed class ValueTypeDescriptor : CodecBase
{
    /// <summary>
    /// Shared by all instances. The static constructor registers one entry under a table key, using
    /// the same default that GetDefaultValue returns.
    /// </summary>
    private static Registry2<CssValue> registry;

    static ValueTypeDescriptor()
    {
        registry = new Registry2<CssValue>();
        registry.guzc(StringTable5.Lookup(-844725559), Registry6.Defaults.emyt);
    }

    [SpecialName]
    public override string GetTypeName()
    {
        return StringTable5.Lookup(-844955517);
    }

    [SpecialName]
    public override ValueKind3 GetValueKind()
    {
        return (ValueKind3)159;
    }

    [SpecialName]
    public override bool IsNullable()
    {
        return false;
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.emyt;
    }

    public override Registry2<CssValue> GetRegistry()
    {
        return registry;
    }
}

/// <summary>
/// Holds four side values in top, right, bottom, left order. The private setters are used only by
/// the constructor.
/// </summary>
internal sealed class ComplexValue : ComputedValue
{
    private PrimitiveValue top;
    private PrimitiveValue right;
    private PrimitiveValue bottom;
    private PrimitiveValue left;
    internal ComplexValue(PrimitiveValue top, PrimitiveValue right, PrimitiveValue bottom, PrimitiveValue left)
        : base(26)
    {
        SetTop(top);
        SetRight(right);
        SetBottom(bottom);
        SetLeft(left);
    }

    internal PrimitiveValue Top()
    {
        return top;
    }

    private void SetTop(PrimitiveValue value)
    {
        top = value;
    }

    internal PrimitiveValue Right()
    {
        return right;
    }

    private void SetRight(PrimitiveValue value)
    {
        right = value;
    }

    internal PrimitiveValue Bottom()
    {
        return bottom;
    }

    private void SetBottom(PrimitiveValue value)
    {
        bottom = value;
    }

    internal PrimitiveValue Left()
    {
        return left;
    }

    private void SetLeft(PrimitiveValue value)
    {
        left = value;
    }

    public override string CSSText
    {
        // Builds the text as a table prefix, then the four sides in top, right, bottom, left order
        // separated by the same table string, then a table suffix.
        get
        {
            string[] parts = new string[9];
            parts[0] = StringTable5.Lookup(-844952842);
            parts[1] = Top().CSSText;
            parts[2] = StringTable5.Lookup(-844758424);
            parts[3] = Right().CSSText;
            parts[4] = StringTable5.Lookup(-844758424);
            parts[5] = Bottom().CSSText;
            parts[6] = StringTable5.Lookup(-844758424);
            parts[7] = Left().CSSText;
            parts[8] = StringTable5.Lookup(-844758521);
            return string.Concat(parts);
        }
        // The setter stores nothing; it only calls ErrorHelper.ThrowErrorCode15.
        set
        {
            ErrorHelper.ThrowErrorCode15();
        }
    }

    public override RectBounds ToRectangle()
    {
        PrimitiveValue topValue = Top();
        PrimitiveValue rightValue = Right();
        return new RectBounds(topValue, rightValue, Bottom(), Left());
    }

    /// <summary>
    /// Another ComplexValue counts as equal when its CSSValueType matches and all four sides are
    /// equal. A non-ComplexValue argument, including null, returns false.
    /// </summary>
    protected override bool __n1edef9f1220572798b0d7b9b(CssValue value)
    {
        ComplexValue other = value as ComplexValue;
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        if (CSSValueType.Equals(other.CSSValueType))
        {
            if (Top().Equals(other.Top()) && Left().Equals(other.Left()) && Right().Equals(other.Right()))
            {
                return Bottom().Equals(other.Bottom());
            }
        }
        return false;
    }
}

/// <summary>
/// The page can be replaced later through SetPage. The bounds are fixed at construction, and
/// GetBounds returns a copy of the struct.
/// </summary>
internal sealed class PageRegion
{
    private ContentItem page;
    private RectangleF bounds;
    public PageRegion(ContentItem page, RectangleF bounds)
    {
        this.page = page;
        this.bounds = bounds;
    }

    public ContentItem GetPage()
    {
        return page;
    }

    public RectangleF GetBounds()
    {
        return bounds;
    }

    public void SetPage(ContentItem page)
    {
        this.page = page;
    }
}

/// <summary>
/// Subclasses decide through CanParse whether they accept a text, produce commands through Parse,
/// and report progress through position and IsComplete. The enabled flag starts true and only
/// SetEnabled changes it. The constructor passes the parser to Guard3.cyem with a table string
/// before storing it.
/// </summary>
internal abstract class BaseRenderer
{
    protected FormulaParser parser;
    protected int position;
    protected BaseRenderer(FormulaParser parser)
    {
        Guard3.cyem(parser, StringTable5.Lookup(-843786380));
        this.parser = parser;
    }

    public abstract bool IsComplete();

    public virtual int GetPosition()
    {
        return position;
    }

    public abstract bool CanParse(string text);

    public abstract List<CommandResult> Parse(string text, FontSpec2 font, FormulaParser.PenPosition penPosition, int index);

    public void SetEnabled(bool enabled)
    {
        this.enabled = enabled;
    }

    protected bool enabled = true;
}

/// <summary>
/// The constructor stores the name in ancq and the action in anco, and sets anct to true.
/// </summary>
internal sealed class FactoryProduct229 : ResourceBase
{
    public FactoryProduct229(string name, ActionBase3 action)
    {
        ancq = name;
        anco = action;
        anct = true;
    }

    public override void Flush()
    {
    }

    public override void Attach(ActionBase3 action)
    {
    }
}

/// <summary>
/// The unit name is a fixed table string.
/// </summary>
internal sealed class FactoryProduct221 : OperatorBase3
{
    protected override string GetUnitName()
    {
        return StringTable5.Lookup(-844726658);
    }
}
