internal sealed partial class ElementRules : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange {
    public sealed partial class RuleSet : XmlElementRule {
        /// <summary>
        /// Standard is built from a looked-up name and a true flag. Unlike Extended, no rules are
        /// added to it and Seal is not called on it here.
        /// </summary>
        public static ElementRules.RuleSet Standard = new ElementRules.RuleSet(StringTable5.Lookup(-844214844), true);
        /// <summary>
        /// Static field initializers run in text order during type initialization, so Standard
        /// already exists when CreateExtended runs for Extended.
        /// </summary>
        public static ElementRules.RuleSet Extended = CreateExtended();
        private static ElementRules.RuleSet CreateExtended() {
            ElementRules.RuleSet ruleSet = new ElementRules.RuleSet(StringTable5.Lookup(-844219080), false);
            // Adds seven NodeGroup rules in one call. Each rule pairs a looked-up group name with
            // an XmlElementItem built from another looked-up name.
            ruleSet.AddRules(new FilterRule[] {
                new NodeGroup(StringTable5.Lookup(-844214832), new XmlElementItem(StringTable5.Lookup(-844214800))),
                new NodeGroup(StringTable5.Lookup(-844214861), new XmlElementItem(StringTable5.Lookup(-844214709))),
                new NodeGroup(StringTable5.Lookup(-844214778), new XmlElementItem(StringTable5.Lookup(-844214738))),
                new NodeGroup(StringTable5.Lookup(-844214551), new XmlElementItem(StringTable5.Lookup(-844214639))),
                new NodeGroup(StringTable5.Lookup(-844214436), new XmlElementItem(StringTable5.Lookup(-844214525))),
                new NodeGroup(StringTable5.Lookup(-844214323), new XmlElementItem(StringTable5.Lookup(-844214293))),
                new NodeGroup(StringTable5.Lookup(-844214356), new XmlElementItem(StringTable5.Lookup(-844216246)))
            });
            // Seal is called only after all seven rules are in place, so the set is complete
            // before it is stored in the static field.
            ruleSet.Seal();
            return ruleSet;
        }
    }
}
/// <summary>
/// An abstract tree node over a byte region that is read through OffsetReader. The signed 16-bit
/// value at offset 0 decides the kind of entry and is cached as the size. The fields at offsets 2,
/// 4, 6 and 8 are re-read on every call.
/// </summary>
internal abstract class TableEntry2 : TreeNodeBase {
    /// <summary>
    /// Because the field is volatile, a flag written on one thread is seen by readers on other
    /// threads without taking syncRoot.
    /// </summary>
    protected volatile bool Initialized;
    private TableEntry2.EntryKind kind;
    private int size;
    protected abstract void Prepare();
    public abstract int GetByteLength();
    public abstract ElementCursor GetCursor();
    protected object syncRoot = new object();
    /// <summary>
    /// The size is read from offset 0 only when the region has bytes. An empty region gets size 0,
    /// so no read is attempted past its end.
    /// </summary>
    protected TableEntry2(ElementCursor cursor, TableEntry2.EntryKind kind) : base(cursor) {
        this.kind = kind;
        if (OffsetReader.GetLength() == 0) {
            size = 0;
            return;
        }
        size = OffsetReader.ReadInt16(0);
    }
    /// <summary>
    /// This overload does the same as the one above for an explicit offset and length passed on to
    /// the base.
    /// </summary>
    protected TableEntry2(ElementCursor cursor, int offset, int length, TableEntry2.EntryKind kind) : base(cursor, offset, length) {
        this.kind = kind;
        if (OffsetReader.GetLength() == 0) {
            size = 0;
            return;
        }
        size = OffsetReader.ReadInt16(0);
    }
    /// <summary>
    /// A zero-length region is Simple. Otherwise the signed 16-bit value at offset picks the kind:
    /// a stored 3 gives Simple, and a stored -1 gives Composite. Zero counts as Simple.
    /// </summary>
    internal static TableEntry2.EntryKind ComputeKind(ElementCursor cursor, int offset, int length) {
        if (length == 0) {
            return TableEntry2.EntryKind.Simple;
        }
        int count = cursor.ReadInt16(offset);
        if (count >= 0) {
            return TableEntry2.EntryKind.Simple;
        }
        return TableEntry2.EntryKind.Composite;
    }
    /// <summary>
    /// This factory reads the same header as ComputeKind and returns a SimpleEntry or
    /// CompositeEntry over the same cursor, offset and length, so callers never choose the subclass
    /// themselves.
    /// </summary>
    internal static TableEntry2 Create(TableDirectory directory, ElementCursor cursor, int offset, int length) {
        TableEntry2.EntryKind kind = ComputeKind(cursor, offset, length);
        if (kind == TableEntry2.EntryKind.Simple) {
            return new SimpleEntry(cursor, offset, length);
        }
        return new CompositeEntry(cursor, offset, length);
    }
    /// <summary>
    /// Prepare runs before the base computes depth, so any state a subclass builds lazily is in
    /// place first.
    /// </summary>
    public override int Depth() {
        Prepare();
        return base.Depth();
    }
    public TableEntry2.EntryKind GetKind() {
        return kind;
    }
    public int GetSize() {
        return size;
    }
    /// <summary>
    /// These four getters read the 16-bit field at byte 2, 4, 6 or 8 on each call. Unlike size,
    /// they are not cached.
    /// </summary>
    public int GetValueAt2() {
        return OffsetReader.ReadInt16(2);
    }
    public int GetValueAt6() {
        return OffsetReader.ReadInt16(6);
    }
    public int GetValueAt4() {
        return OffsetReader.ReadInt16(4);
    }
    public int GetValueAt8() {
        return OffsetReader.ReadInt16(8);
    }
    public override string ToString() {
        return Describe(0);
    }
    /// <summary>
    /// Builds a one-line summary: the kind, the size, and then the fields at offsets 2, 4, 6 and 8
    /// in that order, each after a looked-up label. It ends with ']' and a newline. ToString uses
    /// it with 0.
    /// </summary>
    public string Describe(int indent) {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(GetKind());
        builder.Append(StringTable5.Lookup(-844767220));
        builder.Append(GetSize());
        builder.Append(StringTable5.Lookup(-844767206));
        builder.Append(GetValueAt2());
        builder.Append(StringTable5.Lookup(-844767189));
        builder.Append(GetValueAt4());
        builder.Append(StringTable5.Lookup(-844767171));
        builder.Append(GetValueAt6());
        builder.Append(StringTable5.Lookup(-844767025));
        builder.Append(GetValueAt8());
        builder.Append(']');
        builder.Append('\n');
        return builder.ToString();
    }
    /// <summary>
    /// The numeric values 0 and 1 match the order in which ComputeKind tests the cases: Simple
    /// first, then Composite.
    /// </summary>
    public enum EntryKind : int {
        Simple = 0,
        Composite = 1,
    }
}
/// <summary>
/// Holds the XmlRecordReader array that FromXml parses out of the matching child elements of one
/// XML node.
/// </summary>
internal sealed class ElementGroup2 {
    private XmlRecordReader[] elements;
    internal XmlRecordReader[] GetElements() {
        return elements;
    }
    internal void SetElements(XmlRecordReader[] value) {
        elements = value;
    }
    internal static ElementGroup2 FromXml(System.Xml.XmlNode node) {
        ElementGroup2 group = new ElementGroup2();
        ReadElements(node, group);
        return group;
    }
    private static void ReadElements(System.Xml.XmlNode node, ElementGroup2 group) {
        System.Collections.Generic.List<XmlRecordReader> list = new System.Collections.Generic.List<XmlRecordReader>();
        // Only direct children are scanned, not deeper descendants. Names are compared by ordinal
        // case-insensitive match, and every other child is skipped.
        foreach (System.Xml.XmlNode child in node.ChildNodes) {
            if (!child.LocalName.Equals(StringTable5.Lookup(-844455808), System.StringComparison.OrdinalIgnoreCase)) {
                continue;
            }
            list.Add(XmlRecordReader.FromXml(child));
        }
        // ToArray always yields an array, so a node with no matching children gives an empty array
        // rather than null.
        group.SetElements(list.ToArray());
    }
}
/// <summary>
/// A provider that selects elements through its alias selectors and reports how each one is paired
/// with an adjacent label element.
/// </summary>
internal sealed class LabelForValidator : NamedProvider, IEntryProvider, IItemProvider {
    /// <summary>
    /// The second looked-up string passed to the base is the same key that GetEntries uses for the
    /// entry it adds when no label is found.
    /// </summary>
    public LabelForValidator() : base(StringTable5.Lookup(-844759431), StringTable5.Lookup(-844759537)) {
        SetDescription(StringTable5.Lookup(-844759521));
        SetAliases(FontIdentity2.Aliases);
    }
    internal override System.Collections.Generic.IList<ElementBinding> GetItems(Context4 context) {
        System.Collections.Generic.List<ElementBinding> items = new System.Collections.Generic.List<ElementBinding>();
        // All aliases are joined with a looked-up separator into a single query, so the nodes are
        // selected in one pass.
        NodeListBase nodes = context.SelectNodes(string.Join(StringTable5.Lookup(-844753871), GetAliases()));
        foreach (HtmlElement element in System.Linq.Enumerable.Select<Node3, HtmlElement>(nodes, node => node as HtmlElement)) {
            // The provider's enabled flag is passed through to every entry, and each entry is
            // wrapped in an ElementBinding that refers back to this provider.
            foreach (IAttributeReader entry in GetEntries(element, GetEnabled())) {
                items.Add(new ElementBinding(this, entry));
            }
        }
        return items;
    }
    /// <summary>
    /// Returns between zero and two entries per element. An element of the checked name with a
    /// hidden type gives none, a missing label gives one, and a label can give one from its For
    /// check plus one from HasIssue.
    /// </summary>
    public System.Collections.Generic.IList<IAttributeReader> GetEntries(HtmlElement element, bool enabled) {
        System.Collections.Generic.List<IAttributeReader> entries = new System.Collections.Generic.List<IAttributeReader>();
        LabelElement label;
        ObjectKindWrapper labelWrapper;
        string type;
        ObjectKindWrapper elementWrapper = new ObjectKindWrapper(element);
        // The type attribute is read once and used twice: for the hidden-type test and for
        // choosing which sibling to search.
        type = element.GetAttribute(StringTable5.Lookup(-844747364));
        // The hidden-type early return applies only to elements whose lower-cased name equals the
        // looked-up name. Every other element goes straight on to the label search.
        if (element.NodeName.ToLower().Equals(StringTable5.Lookup(-844873387))) {
            if (System.Linq.Enumerable.Contains<string>(FontIdentity2.HiddenTypes, type)) {
                return entries;
            }
        }
        // Only one adjacent element sibling is examined: the next one for types in
        // LabelAfterTypes, otherwise the previous one. If that sibling is not a LabelElement,
        // label is null.
        label = (System.Linq.Enumerable.Contains<string>(FontIdentity2.LabelAfterTypes, type) ? element.NextElementSibling : element.PreviousElementSibling) as LabelElement;
        if (label == null) {
            entries.Add(NodeFactory3.CreateEntry(enabled, elementWrapper, StringTable5.Lookup(-844759537)));
        } else {
            labelWrapper = new ObjectKindWrapper(label);
            // A non-empty For that equals the element Id adds nothing. A different For adds one
            // entry, and an empty or missing For adds a different one. The comparison is ordinal
            // and case-sensitive.
            if (!string.IsNullOrEmpty(label.For)) {
                if (!label.For.Equals(element.Id)) {
                    entries.Add(NodeFactory3.CreateEntry(enabled, labelWrapper, StringTable5.Lookup(-844759336)));
                }
            } else {
                entries.Add(NodeFactory3.CreateEntry(enabled, labelWrapper, StringTable5.Lookup(-844759297)));
            }
            // This test is independent of the For checks, so one label can produce two entries.
            if (FontIdentity2.HasIssue(label)) {
                entries.Add(NodeFactory3.CreateEntry(enabled, labelWrapper, StringTable5.Lookup(-844759412)));
            }
        }
        return entries;
    }
}
/// <summary>
/// Holds the root node, the whatToShow mask and the filter for a tree walk. Disposing clears the
/// root and the filter.
/// </summary>
internal abstract class NodeWalker2 : BrushBase4, ITreeWalker2, System.IDisposable {
    private readonly long whatToShow;
    private Node3 root;
    private INodeFilter filter;
    protected NodeWalker2(Node3 root, long whatToShow, INodeFilter filter) {
        Root = root;
        this.whatToShow = whatToShow;
        Filter = filter;
    }
    public Node3 Root {
        get {
            return root;
        }
        private set {
            root = value;
        }
    }
    public long WhatToShow {
        get {
            return whatToShow;
        }
    }
    public INodeFilter Filter {
        get {
            return filter;
        }
        private set {
            filter = value;
        }
    }
    /// <summary>
    /// Dispose passes true, so the references are cleared. Subclasses can override Dispose8 to
    /// release their own state.
    /// </summary>
    public void Dispose() {
        Dispose8(true);
    }
    protected virtual void Dispose8(bool disposing) {
        if (disposing) {
            // After disposal Root and Filter return null, while WhatToShow keeps its readonly
            // value.
            Root = null;
            Filter = null;
        }
    }
}
internal static partial class PathUtil2 {
    /// <summary>
    /// Any character from UnsafeChars makes NeedsEscaping return true. SeparatorChars marks the
    /// last path separator for GetDirectory and HasFileExtension.
    /// </summary>
    private static readonly char[] UnsafeChars;
    private static readonly char[] SeparatorChars;
    /// <summary>
    /// An absolute path is returned unchanged. Anything else is joined to basePath by JoinPath.
    /// </summary>
    public static string ResolvePath(string basePath, string path) {
        if (IsAbsolute(path)) {
            return path;
        }
        return JoinPath(basePath, path);
    }
    /// <summary>
    /// Percent escapes are decoded before the absolute test, so the check and the result both see
    /// decoded text. For example, "%41bc" becomes "Abc".
    /// </summary>
    public static string ResolveRelativeUri(string basePath, string path) {
        path = UnescapeString(path);
        if (!IsAbsolute(path)) {
            return JoinPath(basePath, path);
        }
        return path;
    }
    /// <summary>
    /// Splits at the first '#': "a#b#c" gives "a", and GetFragment gives "b#c". With no '#', this
    /// returns the whole string and GetFragment returns an empty string.
    /// </summary>
    public static string StripFragment(string uri) {
        int index = uri.IndexOf('#');
        if (index < 0) {
            return uri;
        }
        return uri.Substring(0, index);
    }
    public static string GetFragment(string uri) {
        int index = uri.IndexOf('#');
        if (index < 0) {
            return string.Empty;
        }
        return uri.Substring(index + 1);
    }
    /// <summary>
    /// A null path is treated as empty. A segment without text leaves the path unchanged; otherwise
    /// the two are joined with the same looked-up string that StartsWithSlash tests for.
    /// </summary>
    public static string AppendSegment(string path, string segment) {
        if (path == null) {
            path = string.Empty;
        }
        if (StreamCopier.HasText(segment)) {
            return path + StringTable5.Lookup(-844751025) + segment;
        }
        return path;
    }
    /// <summary>
    /// The checks run in order — scheme colon, drive root, then file-scheme prefix — and the first
    /// match decides.
    /// </summary>
    public static bool IsAbsolute(string path) {
        if (HasScheme(path)) {
            return true;
        }
        if (IsDriveRooted(path)) {
            return true;
        }
        return IsFileScheme(path);
    }
    /// <summary>
    /// The colon must be at index 2 or later. "C:\x" has it at 1 and gives false, while "ab:c" has
    /// it at 2 and gives true, so drive letters are left to IsDriveRooted.
    /// </summary>
    public static bool HasScheme(string path) {
        return path.IndexOf(':') > 1;
    }
    public static bool IsRootedOrFileUri(string path) {
        if (IsDriveRooted(path)) {
            return true;
        }
        return IsFileScheme(path);
    }
    /// <summary>
    /// An empty path counts as rooted, so ResolvePath returns an empty path as it is instead of
    /// joining it. Otherwise at least three characters are needed: "C:" alone is false, and "C:\"
    /// or "C:/" is true.
    /// </summary>
    public static bool IsDriveRooted(string path) {
        if (string.IsNullOrEmpty(path)) {
            return true;
        }
        if (path.Length <= 2) {
            return false;
        }
        if (!IsAsciiLetter(path[0])) {
            return false;
        }
        if (path[1] == ':') {
            return path[2] == '\\' || path[2] == '/';
        }
        return false;
    }
    public static bool IsFileScheme(string path) {
        return path.StartsWith(StringTable5.Lookup(-844711616));
    }
    public static bool IsSpecialScheme(string path) {
        return path.StartsWith(StringTable5.Lookup(-844768734));
    }
    /// <summary>
    /// Accepts only 'a' to 'z' and 'A' to 'Z'. Characters between the two ranges, such as '[',
    /// exceed 'Z' and so return false.
    /// </summary>
    private static bool IsAsciiLetter(char c) {
        if (c >= 'a' && c <= 'z') {
            return true;
        }
        if (c < 'A') {
            return false;
        }
        return c <= 'Z';
    }
    /// <summary>
    /// The separator is the first looked-up string if basePath already contains it, otherwise the
    /// second one. No extra separator is inserted when basePath already ends with the chosen one.
    /// </summary>
    public static string JoinPath(string basePath, string path) {
        if (!StreamCopier.HasText(basePath)) {
            return path;
        }
        string separator;
        if (basePath.IndexOf(StringTable5.Lookup(-844751177)) != -1) {
            separator = StringTable5.Lookup(-844751177);
        } else {
            separator = StringTable5.Lookup(-844751364);
        }
        if (basePath.EndsWith(separator)) {
            return basePath + path;
        }
        return basePath + separator + path;
    }
    /// <summary>
    /// This uses the platform directory separator, unlike JoinPath, which takes its separator from
    /// the base path.
    /// </summary>
    public static string JoinSegments(string[] segments) {
        string separator = new string(System.IO.Path.DirectorySeparatorChar, 1);
        return string.Join(separator, segments);
    }
    /// <summary>
    /// The path is cut at its last separator, but at least one character is kept: "/a" gives "/"
    /// and "a/b" gives "a". A path with no separator returns the looked-up default.
    /// </summary>
    public static string GetDirectory(string path) {
        int index = path.LastIndexOfAny(SeparatorChars);
        if (index >= 0) {
            return path.Substring(0, System.Math.Max(index, 1));
        }
        return StringTable5.Lookup(-844757322);
    }
    /// <summary>
    /// A dot must follow the last separator: "a/b.txt" passes and "a.b/c" does not. With neither a
    /// dot nor a separator, -1 &gt; -1 is false. The looked-up marker cancels the result only when
    /// it sits exactly two characters before that separator.
    /// </summary>
    public static bool HasFileExtension(string path) {
        int dot = path.LastIndexOf('.');
        int separator = path.LastIndexOfAny(SeparatorChars);
        int marker = path.IndexOf(StringTable5.Lookup(-844768713));
        return dot > separator && (marker < 0 || !(marker + 2 == separator));
    }
    public static bool StartsWithSlash(string path) {
        return path.StartsWith(StringTable5.Lookup(-844751025));
    }
    public static string EscapeIfNeeded(string path) {
        if (NeedsEscaping(path)) {
            return EscapeString(path);
        }
        return path;
    }
    /// <summary>
    /// Each character in the looked-up escape set becomes '%' followed by the hex of its byte
    /// value. All other characters are copied as they are.
    /// </summary>
    public static string EscapeString(string text) {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int i = 0; i < text.Length; i++) {
            char c = text[i];
            if (IsEscapedChar(c)) {
                AppendEscaped(builder, c);
            } else {
                builder.Append(c);
            }
        }
        return builder.ToString();
    }
    /// <summary>
    /// Input without text is returned as it is. A '%' needs two more characters and a valid hex
    /// pair to be decoded, so "%41" becomes 'A', while "%zz" or a trailing "%4" are copied
    /// literally.
    /// </summary>
    public static string UnescapeString(string text) {
        if (!StreamCopier.HasText(text)) {
            return text;
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        int i = 0;
        while (i < text.Length) {
            char c = text[i];
            if (c == '%') {
                if (i + 2 < text.Length) {
                    string sequence = text.Substring(i, 3);
                    if (IsEscapeSequence(sequence)) {
                        builder.Append(DecodeEscape(sequence));
                        i += 3;
                        continue;
                    }
                }
            }
            builder.Append(c);
            i++;
        }
        return builder.ToString();
    }
    private static bool IsEscapedChar(char c) {
        string chars = StringTable5.Lookup(-844768707);
        return chars.IndexOf(c) >= 0;
    }
    /// <summary>
    /// Drive-rooted and file-scheme paths are never escaped. Otherwise escaping is needed for any
    /// unsafe character, or for a '%' that has two following characters but does not start a valid
    /// pair. "a%2" is not flagged because the loop needs i + 2 &lt; Length.
    /// </summary>
    private static bool NeedsEscaping(string path) {
        if (!StreamCopier.HasText(path)) {
            return false;
        }
        if (IsDriveRooted(path) || IsFileScheme(path)) {
            return false;
        }
        if (path.IndexOfAny(UnsafeChars) >= 0) {
            return true;
        }
        for (int i = 0; i < path.Length; i++) {
            if (path[i] == '%' && i + 2 < path.Length && !IsEscapeSequence(path.Substring(i, 3))) {
                return true;
            }
        }
        return false;
    }
    private static bool IsEscapeSequence(string sequence) {
        if (sequence.Length != 3) {
            return false;
        }
        if (sequence[0] != '%') {
            return false;
        }
        if (!StreamCopier.IsHexDigit(sequence[1])) {
            return false;
        }
        return StreamCopier.IsHexDigit(sequence[2]);
    }
    /// <summary>
    /// The first hex digit is weighted by 16 and the second is added: "%4A" gives 4 * 16 + 10 = 74.
    /// </summary>
    private static char DecodeEscape(string sequence) {
        int high = StreamCopier.HexValue(sequence[1]) * 16;
        ushort value = (ushort)(high + StreamCopier.HexValue(sequence[2]));
        return (char)value;
    }
    private static void AppendEscaped(System.Text.StringBuilder builder, char c) {
        builder.Append('%');
        builder.Append(StreamCopier.ToHex((byte)c));
    }
}
/// <summary>
/// Delegates all writing to the base converter, ignores its return value, and always reports true.
/// </summary>
internal sealed class XmlDocumentWriter4 : ConverterBase {
    public override bool Write(System.Xml.XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool flag, DraneZo.ConvertErrorAction errorAction) {
        base.Write(writer, format, document, flag, errorAction);
        return true;
    }
}
internal sealed class ColumnWidth : ContentNode {
    private readonly float width;
    private readonly bool relative;
    internal ColumnWidth(float width, bool relative) {
        this.width = width;
        this.relative = relative;
    }
    /// <summary>
    /// Children are written between Scale, which takes the width, the resource and the relative
    /// flag, and the closing Rotate call, so every child's output falls inside that pair.
    /// </summary>
    internal override void Accept(IPathWriter writer) {
        writer.Scale(width, GetResource(), relative);
        foreach (ContentNode child in this) {
            child.Accept(writer);
        }
        writer.Rotate();
    }
    /// <summary>
    /// The reader and attributes are passed by ref to each child in order, so changes one child
    /// makes are seen by the next.
    /// </summary>
    internal override void Layout(ref ActionReader reader, ref AttributeSet attributes) {
        foreach (ContentNode child in this) {
            child.Layout(ref reader, ref attributes);
        }
    }
}
internal static class DashCapConverter {
    /// <summary>
    /// Both conversions are plain numeric casts, so they depend on the two enums sharing values. An
    /// undefined value passes through unchanged in either direction.
    /// </summary>
    internal static System.Drawing.Drawing2D.DashCap ToDashCap(this DashCapWrapper value) {
        return (System.Drawing.Drawing2D.DashCap)value;
    }
    internal static DashCapWrapper FromDashCap(this System.Drawing.Drawing2D.DashCap value) {
        return (DashCapWrapper)value;
    }
}
/// <summary>
/// Exposes a StringIndex as an indexed string collection. Reads, removal, count and serialization
/// go to strings, while Add writes into the data block through TextMeasurer.
/// </summary>
internal sealed class StringTable7 : ImageData {
    private StringIndex strings;
    private DataBlock data;
    public StringTable7(StringIndex strings, DataBlock data) {
        this.strings = strings;
        this.data = data;
    }
    public override string this[int index] {
        get {
            return GetString(index);
        }
        // The setter passes its arguments to SetString in the order value, then index.
        set {
            SetString(value, index);
        }
    }
    public override int Count() {
        return strings.GetCount();
    }
    public override void Add(string value) {
        TextMeasurer.Append(data, value);
    }
    public override string GetString(int index) {
        return strings.Get(index);
    }
    public override void RemoveAt(int index) {
        strings.Remove(index);
    }
    public override void SetString(string value, int index) {
        strings.Set(value, index);
    }
    public override byte[] ToBytes() {
        return strings.ToBytes();
    }
}
internal sealed class FontVendorCodes {
    private static string[] vendorNames;
    /// <summary>
    /// Fills seven names so that index 0 to 6 lines up with vendor values 0 to 6.
    /// </summary>
    static FontVendorCodes() {
        string[] names = new string[7];
        names[0] = StringTable5.Lookup(-844195596);
        names[1] = StringTable5.Lookup(-844195707);
        names[2] = StringTable5.Lookup(-844195675);
        names[3] = StringTable5.Lookup(-844195664);
        names[4] = StringTable5.Lookup(-844195511);
        names[5] = StringTable5.Lookup(-844195466);
        names[6] = StringTable5.Lookup(-844195571);
        vendorNames = names;
    }
    /// <summary>
    /// Values 0 to 6 are returned as they are, and anything above 6 becomes 0; for example, 9 gives
    /// 0.
    /// </summary>
    public static int ToVendorId(Aspose.Pcl.Font.FontVendor vendor) {
        if ((int)vendor <= 6) {
            return (int)vendor;
        }
        return 0;
    }
    /// <summary>
    /// For non-negative values this matches vendorNames[ToVendorId(vendor)], because both methods
    /// share the same bound of 6.
    /// </summary>
    public static string GetVendorName(Aspose.Pcl.Font.FontVendor vendor) {
        // Values above 6 fall back to the first name.
        if ((int)vendor <= 6) {
            return vendorNames[(int)vendor];
        }
        return vendorNames[0];
    }
}
