/// <summary>
/// Holds a level, a depth and a sequence of IExtendedWriter items behind plain accessors. The
/// base-class overrides all return constants, including three types from Types and kind 18 from
/// Font.
/// </summary>
internal sealed class QueryContext: NodeTraversal, ILayout, IContentWriter, IPropertySet, System.IDisposable, IIrxSource {
    private int level;
    private int depth;
    private System.Collections.Generic.IEnumerable<IExtendedWriter> items = new IExtendedWriter[0];
    /// <summary>
    /// Level starts at 1, depth at 0, and items at an empty array.
    /// </summary>
    public QueryContext(NodeOptions options) : base(options) {level = 1;}
    public override bool __nd5552a3c53dfeadc20c3cb1b() => true;
    public override bool IsPinned() => true;
    public override System.Type[] Types() => new System.Type[3]{typeof(FilterGroup), typeof(UnitKindProvider), typeof(NodeGroup2)};
    public int GetLevel() {return level;}
    public void SetLevel(int value) {level = value;}
    public int GetDepth() {return depth;}
    public void SetDepth(int value) {depth = value;}
    public System.Collections.Generic.IEnumerable<IExtendedWriter> GetItems() {return items;}
    public void SetItems(System.Collections.Generic.IEnumerable<IExtendedWriter> value) {items = value;}
    public override NodeKind8 Font() => (NodeKind8)18;
}
