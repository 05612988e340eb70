/*
 * Exposes CompactElement's Compact flag to script as one attribute, with a getter that wraps the
 * bool through cxub and a setter that converts the script value back to bool.
 */
using System;

internal sealed class CompactElementBinding : ElementBinding<CompactElement> {
    public CompactElementBinding(BindingContext context) : base(context){
    }
    public override string TagName {
        get {
            return StringTable.zlf(-880881190);
        }
    }
    public override string NamespaceUri {
        get {
            return StringTable.zlf(-880878109);
        }
    }
    protected override void RegisterProperties(AttributeRegistry<CompactElement>.Builder builder) {
        builder.cxuh(StringTable.zlf(-880877659), MemberKind.Attribute, new System.Func<CompactElement, ScriptValue2>(GetCompact), new System.Action<CompactElement, ScriptValue2>(SetCompact));
    }

    private ScriptValue2 GetCompact(CompactElement element)
    {
        return cxub(element.Compact);
    }

    private void SetCompact(CompactElement element, ScriptValue2 value)
    {
        // Convert.ChangeType turns numbers into true when nonzero and parses "true" or "false"
        // text; other text such as "1" throws FormatException.
        element.Compact = (bool)global::System.Convert.ChangeType(value.apuz(), typeof(bool));
    }
}
