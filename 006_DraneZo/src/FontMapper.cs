/*
 * Binds FontElement for script with three read-write string properties over Color, Face and Size.
 * Each getter wraps the current value with cxub. Each setter converts the incoming script value
 * from apuz to string with Convert.ChangeType before assigning it.
 */
using System;

internal sealed class FontMapper : ElementBinding<FontElement>
{
    // Constructors
    public FontMapper(BindingContext context)
        : base(context)
    {
    }

    // Methods
    public override string MappedName()
    {
        return StringTable.zlf(-880879925);
    }

    public override string Prefix()
    {
        return StringTable.zlf(-880878109);
    }

    protected override void RegisterProperties(AttributeRegistry<FontElement>.Builder builder)
    {
        // Color's getter is an inline lambda matching GetColor, and its setter is SetColor.
        builder.cxuh(StringTable.zlf(-881142210), MemberKind.ReadWrite, new Func<FontElement, ScriptValue2>((FontElement element) => { return this.cxub(element.Color); }), new Action<FontElement, ScriptValue2>(SetColor));
        builder.cxuh(StringTable.zlf(-881072148), MemberKind.ReadWrite, new Func<FontElement, ScriptValue2>(GetFace), new Action<FontElement, ScriptValue2>(SetFace));
        builder.cxuh(StringTable.zlf(-881153289), MemberKind.ReadWrite, new Func<FontElement, ScriptValue2>(GetSize), new Action<FontElement, ScriptValue2>(SetSize));
    }

    private ScriptValue2 GetColor(FontElement element)
    {
        return this.cxub(element.Color);
    }

    private void SetColor(FontElement element, ScriptValue2 value)
    {
        element.Color = (string)Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetFace(FontElement element)
    {
        return this.cxub(element.Face);
    }

    private void SetFace(FontElement element, ScriptValue2 value)
    {
        element.Face = (string)Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetSize(FontElement element)
    {
        return this.cxub(element.Size);
    }

    private void SetSize(FontElement element, ScriptValue2 value)
    {
        // Size is kept as a string, so a numeric script value such as 3 is stored as the text 3
        // rather than as a number.
        element.Size = (string)Convert.ChangeType(value.apuz(), typeof(string));
    }
}
