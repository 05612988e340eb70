/*
 * Exposes an OptionElement's disabled flag and its label to script as read-write members. Incoming
 * values are converted with Convert.ChangeType to bool and to string.
 */
using System;

internal sealed class OptionElementMap : ElementBinding<OptionElement>
{
    public OptionElementMap(BindingContext context)
        : base(context)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string PrimaryName()
    {
        return StringTable.zlf(-880880902);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string SecondaryName()
    {
        // This is the same StringTable key as AnchorElementMap's secondary name, so both maps
        // report that name.
        return StringTable.zlf(-880878109);
    }

    protected override void RegisterMembers(AttributeRegistry<OptionElement>.Builder builder)
    {
        builder.cxuh(StringTable.zlf(-880877791), MemberKind.ReadWrite, new System.Func<OptionElement, ScriptValue2>(this.GetDisabled), new System.Action<OptionElement, ScriptValue2>(this.SetDisabled));
        builder.cxuh(StringTable.zlf(-880880956), MemberKind.ReadWrite, new System.Func<OptionElement, ScriptValue2>(this.GetLabel), new System.Action<OptionElement, ScriptValue2>(this.SetLabel));
    }

    private ScriptValue2 GetDisabled(OptionElement element)
    {
        return base.cxub(element.Disabled);
    }

    private void SetDisabled(OptionElement element, ScriptValue2 value)
    {
        // Conversion to bool accepts only the strings "true" or "false", ignoring case, so "1"
        // throws FormatException. Numbers map 0 to false and anything else to true, and null
        // throws InvalidCastException.
        element.Disabled = (bool)System.Convert.ChangeType(value.apuz(), typeof(bool));
    }

    private ScriptValue2 GetLabel(OptionElement element)
    {
        return base.cxub(element.Label);
    }

    private void SetLabel(OptionElement element, ScriptValue2 value)
    {
        element.Label = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }
}
