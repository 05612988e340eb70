/*
 * Exposes the Options reference of OptionsElement objects to script as one read-only property. The
 * reference is wrapped through ValueConverter with the ckio context.
 */
using System;

internal sealed class OptionsMapper : ElementBinding<OptionsElement>
{
    // Constructors
    public OptionsMapper(BindingContext context)
        : base(context)
    {
    }

    // Methods

    public override string MappedName()
    {
        return StringTable.zlf(-880877645);
    }

    public override string Prefix()
    {
        return StringTable.zlf(-880878109);
    }

    protected override void RegisterProperties(AttributeRegistry<OptionsElement>.Builder builder)
    {
        builder.cxuh(StringTable.zlf(-880877667), MemberKind.ReadOnly, new Func<OptionsElement, ScriptValue2>(GetOptions), null);
    }

    private ScriptValue2 GetOptions(OptionsElement element)
    {
        // A null Options yields a script null instead of a wrapped value.
        ElementReference options = element.Options;
        if (options == null)
            return null;
        return ValueConverter.dygb(options, this.ckio()).dyfz();
    }
}
