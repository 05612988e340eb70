/*
 * Binds PromptElement for script with a read-only Form reference and a read-write Prompt string.
 * It mirrors LabelMapper, registering Form under the same table string and returning the same
 * prefix entry.
 */
using System;

internal sealed class PromptMapper : ElementBinding<PromptElement>
{
    // Constructors
    public PromptMapper(BindingContext context)
        : base(context)
    {
    }

    // Methods
    public override string MappedName()
    {
        return StringTable.zlf(-880881285);
    }

    public override string Prefix()
    {
        return StringTable.zlf(-880878109);
    }

    protected override void RegisterProperties(AttributeRegistry<PromptElement>.Builder builder)
    {
        // Form returns null when the element has no form. Otherwise ValueConverter wraps it for
        // the ckio context.
        builder.cxuh(StringTable.zlf(-880877740), MemberKind.ReadOnly, new Func<PromptElement, ScriptValue2>(GetForm), null);
        builder.cxuh(StringTable.zlf(-881074787), MemberKind.ReadWrite, new Func<PromptElement, ScriptValue2>(GetPrompt), new Action<PromptElement, ScriptValue2>(SetPrompt));
    }

    private ScriptValue2 GetForm(PromptElement element)
    {
        ElementReference form = element.Form;
        if (form == null)
            return null;
        return ValueConverter.dygb(form, this.ckio()).dyfz();
    }

    private ScriptValue2 GetPrompt(PromptElement element)
    {
        return this.cxub(element.Prompt);
    }

    private void SetPrompt(PromptElement element, ScriptValue2 value)
    {
        // The value from apuz is converted to string with Convert.ChangeType before it is
        // assigned.
        element.Prompt = (string)Convert.ChangeType(value.apuz(), typeof(string));
    }
}
