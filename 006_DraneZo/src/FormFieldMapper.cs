/// <summary>
/// Maps the owning form of a form field.
/// </summary>
internal sealed class FormFieldMapper : ElementBinding<FormField> {

    public FormFieldMapper(BindingContext context) : base(context) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.zlf(-880879903);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return StringTable.zlf(-880878109);
    }

    protected override void DefineMembers(AttributeRegistry<FormField>.Builder builder) {
        // Read-only: the setter argument is null, so this member only exposes the field's form.
        builder.cxuh(StringTable.zlf(-880877740), MemberKind.ReadOnly, new System.Func<FormField, ScriptValue2>(GetForm), null);
    }

    private ScriptValue2 GetForm(FormField field) {
        ElementReference reference = field.Form;
        // A field with no form yields null directly instead of a converted value. Otherwise the
        // reference goes through ValueConverter.dygb, together with the binding's ckio() result,
        // and is finished with dyfz.
        if (reference == null) {
            return null;
        }
        return ValueConverter.dygb(reference, ckio()).dyfz();
    }
}
