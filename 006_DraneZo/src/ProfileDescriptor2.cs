/*
 * Holds a profile's descriptive strings and references to related objects, and exposes them as two
 * tables. GetTablesA lists nine labelled string values in a fixed order. GetTablesB lists six
 * linked objects, each cast to IGlyphTables, the same interface this class implements. The getters
 * and setters only store or return fields.
 */
using System.Collections.Generic;

internal sealed class ProfileDescriptor2 : IGlyphTables {
    private string name;

    private string label;

    private string category;

    private MetadataBlock2 owner;

    private LinkInfo3 source;

    private ConnectionOptions target;

    private ReportDocument parent;

    private string tag;

    /// <summary>
    /// Alias, prefix and path start from fixed strings from StringDecoder2 rather than null, so
    /// GetTablesA has a value for them before any setter runs.
    /// </summary>
    private string alias = StringDecoder2.GetString(1580273901);

    private string prefix = StringDecoder2.GetString(1580367515);

    private string path = StringDecoder2.GetString(1580448071);

    private ComponentInfo context;

    /// <summary>
    /// Items and attributes start as FlaggedComponent(true) instances. GetTablesA calls
    /// GetDisplayText on both, so SetItems and SetAttributes must not pass null.
    /// </summary>
    private FlaggedComponent items = new FlaggedComponent(true);

    private PathElement3 host;

    private FlaggedComponent attributes = new FlaggedComponent(true);

    internal MetadataBlock2 GetOwner() {
        return owner;
    }

    /// <summary>
    /// Owner, source, host, context, target and parent are only stored here and are read back
    /// through GetTablesB.
    /// </summary>
    internal void SetOwner(MetadataBlock2 owner) {
        this.owner = owner;
    }

    internal string GetName() {
        return name;
    }

    /// <summary>
    /// Name, label, tag and category start null and appear as null in GetTablesA until they are
    /// set.
    /// </summary>
    internal void SetName(string name) {
        this.name = name;
    }

    internal string GetLabel() {
        return label;
    }

    internal void SetLabel(string label) {
        this.label = label;
    }

    internal string GetCategory() {
        return category;
    }

    internal void SetCategory(string category) {
        this.category = category;
    }

    internal FlaggedComponent GetItems() {
        return items;
    }

    internal void SetItems(FlaggedComponent items) {
        this.items = items;
    }

    internal FlaggedComponent GetAttributes() {
        return attributes;
    }

    internal void SetAttributes(FlaggedComponent attributes) {
        this.attributes = attributes;
    }

    internal LinkInfo3 GetSource() {
        return source;
    }

    internal void SetSource(LinkInfo3 source) {
        this.source = source;
    }

    internal string GetAlias() {
        return alias;
    }

    internal void SetAlias(string alias) {
        this.alias = alias;
    }

    internal ConnectionOptions GetTarget() {
        return target;
    }

    internal void SetTarget(ConnectionOptions target) {
        this.target = target;
    }

    internal ReportDocument GetParent() {
        return parent;
    }

    internal void SetParent(ReportDocument parent) {
        this.parent = parent;
    }

    internal string GetTag() {
        return tag;
    }

    internal void SetTag(string tag) {
        this.tag = tag;
    }

    internal string GetPath() {
        return path;
    }

    internal void SetPath(string path) {
        this.path = path;
    }

    internal string GetPrefix() {
        return prefix;
    }

    internal void SetPrefix(string prefix) {
        this.prefix = prefix;
    }

    internal ComponentInfo GetContext() {
        return context;
    }

    internal void SetContext(ComponentInfo context) {
        this.context = context;
    }

    internal PathElement3 GetHost() {
        return host;
    }

    internal void SetHost(PathElement3 host) {
        this.host = host;
    }

    /// <summary>
    /// Each entry has empty first and last parts and a fixed label. The order is name, label, tag,
    /// category, alias, prefix, attributes, items, path, and unset string fields pass through as
    /// null values.
    /// </summary>
    public PropertyEntry2[] GetTablesA() {
        List<PropertyEntry2> entries = new List<PropertyEntry2>();
        entries.Add(
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580718051), name, string.Empty));
        entries.Add(
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580698838), label, string.Empty));
        entries.Add(
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580698809), tag, string.Empty));
        entries.Add(
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580273891), category, string.Empty));
        entries.Add(
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580273907), alias, string.Empty));
        entries.Add(
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580273795), prefix, string.Empty));
        // The two collections appear as their display text rather than as the objects themselves.
        entries.Add(
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580273837), attributes.GetDisplayText(), string.Empty));
        entries.Add(
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580409266), items.GetDisplayText(), string.Empty));
        entries.Add(
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580273827), path, string.Empty));

        return entries.ToArray();
    }

    public ConfigNode2[] GetTablesB() {
        // The array has exactly six slots, one per linked object, filled in the fixed order owner,
        // source, host, context, target, parent.
        ConfigNode2[] nodes = new ConfigNode2[6];

        // A null field yields a node with a null table, because casting null succeeds. A non-null
        // field whose type lacks IGlyphTables throws InvalidCastException here.
        nodes[0] = new ConfigNode2(StringDecoder2.GetString(1580717684),
                                   StringDecoder2.GetString(1580717580), (IGlyphTables)owner, StringDecoder2.GetString(1580717596));

        nodes[1] = new ConfigNode2(StringDecoder2.GetString(1580717684),
                                   StringDecoder2.GetString(1580689181), (IGlyphTables)source, StringDecoder2.GetString(1580717596));

        nodes[2] = new ConfigNode2(StringDecoder2.GetString(1580717684),
                                   StringDecoder2.GetString(1580674877), (IGlyphTables)host, StringDecoder2.GetString(1580717596));

        nodes[3] = new ConfigNode2(StringDecoder2.GetString(1580717684),
                                   StringDecoder2.GetString(1580455509), (IGlyphTables)context, StringDecoder2.GetString(1580717596));

        // Target is the only node built with first and last strings that differ from those of the
        // other five.
        nodes[4] = new ConfigNode2(StringDecoder2.GetString(1580717662),
                                   StringDecoder2.GetString(1580380649), (IGlyphTables)target, StringDecoder2.GetString(1580665939));

        nodes[5] = new ConfigNode2(StringDecoder2.GetString(1580717684),
                                   StringDecoder2.GetString(1580455488), (IGlyphTables)parent, StringDecoder2.GetString(1580717596));

        return nodes;
    }
}
