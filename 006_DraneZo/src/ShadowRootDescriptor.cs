/// <summary>
/// Exposes a shadow root's mode and host to scripts as two read-only properties.
/// </summary>
internal sealed class ShadowRootDescriptor : ElementBinding<ShadowRootNode> {
    public ShadowRootDescriptor(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DescriptorName() {
        return StringTable.GetString(-880876858);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Category() {
        return StringTable.GetString(-880884550);
    }
    protected override void DefineProperties(AttributeRegistry<ShadowRootNode>.Builder builder) {
        builder.DefineProperty(StringTable.GetString(-880870389), MemberKind.ReadOnly, new System.Func<ShadowRootNode, ScriptValue2>(GetMode), (System.Action<ShadowRootNode, ScriptValue2>)null);
        builder.DefineProperty(StringTable.GetString(-880895795), MemberKind.ReadOnly, new System.Func<ShadowRootNode, ScriptValue2>(GetHost), (System.Action<ShadowRootNode, ScriptValue2>)null);
    }
    private ScriptValue2 GetMode(ShadowRootNode root) {
        // Mode is cast to ushort before boxing, so scripts receive a plain number rather than the
        // enum value.
        return Wrap((object)(ushort)root.Mode);
    }
    private ScriptValue2 GetHost(ShadowRootNode root) {
        // Host is null-checked and otherwise converted through ValueConverter with this binding's
        // context, the same pattern the other element bindings use.
        ElementReference host = root.Host;
        if (host == null) {
            return null;
        }
        return ValueConverter.Create(host, GetBindingContext()).ToScriptValue();
    }
}
