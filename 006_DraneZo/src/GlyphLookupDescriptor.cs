/// <summary>
/// Binding that exposes one script method, registered through DefineMethods, which passes a node to
/// AcceptNode and returns its short result.
/// </summary>
internal sealed class GlyphLookupDescriptor : ElementBinding<ResultType> {
    public GlyphLookupDescriptor(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DescriptorName() {
        return StringTable.GetString(-880873488);
    }
    protected override void DefineMethods(AttributeRegistry<ResultType>.Builder builder) {
        builder.DefineMethod(StringTable.GetString(-880873533), new System.Func<ResultType, ScriptValue2[], ScriptValue2>(InvokeAcceptNode));
    }
    /// <summary>
    /// Needs at least one argument, holding a DomNode; an empty array or a different object type
    /// makes the index or cast throw.
    /// </summary>
    private ScriptValue2 InvokeAcceptNode(ResultType filter, ScriptValue2[] arguments) {
        DomNode node = (DomNode)arguments[0].GetObject();
        short result = filter.AcceptNode(node);
        return Wrap((object)result);
    }
}
