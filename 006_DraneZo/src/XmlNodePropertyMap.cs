/// <summary>
/// Binds the hez type to scripts under a key and title from StringTable, and registers two
/// properties with null setters. GetNodeName passes NodeName to cxub, and GetNodeType boxes
/// NodeType before passing it.
/// </summary>
internal sealed class XmlNodePropertyMap : ElementBinding<hez> {
    public XmlNodePropertyMap(BindingContext context) : base(context) {
    }
    public override string GetKey() {
        return StringTable.zlf(-880883369);
    }
    public override string GetTitle() {
        return StringTable.zlf(-880883528);
    }
    protected override void RegisterColumns(AttributeRegistry<hez>.Builder builder) {
        builder.cxuh(StringTable.zlf(-881248030), MemberKind.Property, new System.Func<hez, ScriptValue2>(GetNodeName), (System.Action<hez, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-881248077), MemberKind.Property, new System.Func<hez, ScriptValue2>(GetNodeType), (System.Action<hez, ScriptValue2>)null);
    }
    private ScriptValue2 GetNodeName(hez node) {
        return cxub(node.NodeName);
    }
    private ScriptValue2 GetNodeType(hez node) {
        // The (object) cast boxes NodeType, so cxub receives it as an object, the same way the
        // collection binding handles its counts.
        return cxub((object)node.NodeType);
    }
}
