/*
 * Exposes the Align string of AlignedElement2 objects to script as one read-write property.
 * RegisterProperties wires GetAlign and SetAlign into the builder under a StringTable name.
 * MappedName and Prefix return further table strings for the ElementBinding base.
 */
using System;

internal sealed class AlignmentMapper : ElementBinding<AlignedElement2>
{
    // Constructors
    public AlignmentMapper(BindingContext context)
        : base(context)
    {
    }

    // Methods

    public override string MappedName()
    {
        return StringTable.zlf(-880880773);
    }

    public override string Prefix()
    {
        return StringTable.zlf(-880878109);
    }

    protected override void RegisterProperties(AttributeRegistry<AlignedElement2>.Builder builder)
    {
        builder.cxuh(StringTable.zlf(-880877989), MemberKind.ReadWrite, new Func<AlignedElement2, ScriptValue2>(GetAlign), new Action<AlignedElement2, ScriptValue2>(SetAlign));
    }

    private ScriptValue2 GetAlign(AlignedElement2 element)
    {
        return this.cxub(element.Align);
    }

    private void SetAlign(AlignedElement2 element, ScriptValue2 value)
    {
        // The value from apuz passes through Convert.ChangeType, so a numeric script value is
        // stored as its string form.
        element.Align = (string)Convert.ChangeType(value.apuz(), typeof(string));
    }
}
