/*
 * Binds LabelElement for script with a read-only Form reference plus read-write AccessKey and For
 * strings. The mapped name and prefix come from StringTable. The prefix is the same entry
 * AlignmentMapper, FontMapper, OptionsMapper and PromptMapper return.
 */
using System;

internal sealed class LabelMapper : ElementBinding<LabelElement>
{
    // Constructors
    public LabelMapper(BindingContext context)
        : base(context)
    {
    }

    // Methods

    public override string MappedName()
    {
        return StringTable.zlf(-880881322);
    }

    public override string Prefix()
    {
        return StringTable.zlf(-880878109);
    }

    protected override void RegisterProperties(AttributeRegistry<LabelElement>.Builder builder)
    {
        // Form has no setter. Its getter returns null when the label has no form, and otherwise a
        // reference wrapped by ValueConverter for the ckio context.
        builder.cxuh(StringTable.zlf(-880877740), MemberKind.ReadOnly, new Func<LabelElement, ScriptValue2>(GetForm), null);
        // The AccessKey setter is an inline lambda with the same ChangeType conversion as
        // SetAccessKey.
        builder.cxuh(StringTable.zlf(-880878115), MemberKind.ReadWrite, new Func<LabelElement, ScriptValue2>(GetAccessKey), new Action<LabelElement, ScriptValue2>((LabelElement element, ScriptValue2 value) => { element.AccessKey = (string)Convert.ChangeType(value.apuz(), typeof(string)); }));
        builder.cxuh(StringTable.zlf(-880881345), MemberKind.ReadWrite, new Func<LabelElement, ScriptValue2>(GetFor), new Action<LabelElement, ScriptValue2>(SetFor));
    }

    private ScriptValue2 GetForm(LabelElement element)
    {
        ElementReference form = element.Form;
        if (form == null)
            return null;
        return ValueConverter.dygb(form, this.ckio()).dyfz();
    }

    private ScriptValue2 GetAccessKey(LabelElement element)
    {
        return this.cxub(element.AccessKey);
    }

    private void SetAccessKey(LabelElement element, ScriptValue2 value)
    {
        element.AccessKey = (string)Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetFor(LabelElement element)
    {
        return this.cxub(element.For);
    }

    private void SetFor(LabelElement element, ScriptValue2 value)
    {
        // The value is converted to string and assigned as text, in the same way as the AccessKey
        // setter.
        element.For = (string)Convert.ChangeType(value.apuz(), typeof(string));
    }
}
