/*
 * Exposes an HtmlMapElement's areas as a read-only member and its name as a read-write string
 * attribute.
 */
using System;

internal sealed class HtmlMapElementBinding : ElementBinding<HtmlMapElement> {
    public HtmlMapElementBinding(BindingContext context) : base(context){
    }
    public override string TagName {
        get {
            return StringTable.zlf(-880881157);
        }
    }
    public override string NamespaceUri {
        get {
            return StringTable.zlf(-880878109);
        }
    }
    protected override void RegisterProperties(AttributeRegistry<HtmlMapElement>.Builder builder) {
        // The areas getter is an inline lambda: a null collection returns null, otherwise it is
        // converted through ValueConverter.dygb with ckio().
        builder.cxuh(StringTable.zlf(-880881202), MemberKind.Element, new System.Func<HtmlMapElement, ScriptValue2>(element => {
            var areas = element.Areas;
            return areas == null ? null : ValueConverter.dygb(areas, ckio()).dyfz();
        }), null);
        builder.cxuh(StringTable.zlf(-881142247), MemberKind.Attribute, new System.Func<HtmlMapElement, ScriptValue2>(GetName), new System.Action<HtmlMapElement, ScriptValue2>(SetName));
    }

    private ScriptValue2 GetName(HtmlMapElement element) {
        return cxub(element.Name);
    }

    private void SetName(HtmlMapElement element, ScriptValue2 value) {
        // Convert.ChangeType leaves a null from apuz() as null, so the name can be cleared;
        // numbers become their text.
        element.Name = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
    }
}
