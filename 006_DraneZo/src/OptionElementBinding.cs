/*
 * Exposes an HtmlOptionElement to the script layer as eight properties under StringTable names.
 * Form, text and index are read-only. Default-selected, disabled, label, selected and value have
 * setters that convert the script value with Convert.ChangeType before assigning it. Value-type
 * results are boxed before CreateValue, and the owning form, a DOM node, is wrapped through
 * ValueConverter with the binding's context.
 */
using System;
using System.Linq;
using System.Text;

internal sealed class OptionElementBinding : BindingBase<HtmlOptionElement>
{
    public override string PropertyName()
    {
        return StringTable.GetString(-74614617);
    }
    public override string ObjectName()
    {
        return StringTable.GetString(-74625644);
    }
    protected override void RegisterMembers(BindingContext<HtmlOptionElement>.PropertyBuilder builder)
    {
        builder.AddProperty(StringTable.GetString(-74625957), ValueKind.ReadOnly, new Func<HtmlOptionElement, BindingValue>(GetForm), (Action<HtmlOptionElement, BindingValue>)null);
        builder.AddProperty(StringTable.GetString(-74614577), ValueKind.ReadWrite, new Func<HtmlOptionElement, BindingValue>(GetDefaultSelected), new Action<HtmlOptionElement, BindingValue>(SetDefaultSelected));
        builder.AddProperty(StringTable.GetString(-74942509), ValueKind.ReadOnly, new Func<HtmlOptionElement, BindingValue>(GetText), (Action<HtmlOptionElement, BindingValue>)null);
        builder.AddProperty(StringTable.GetString(-74888419), ValueKind.ReadOnly, new Func<HtmlOptionElement, BindingValue>(GetIndex), (Action<HtmlOptionElement, BindingValue>)null);
        builder.AddProperty(StringTable.GetString(-74625962), ValueKind.ReadWrite, new Func<HtmlOptionElement, BindingValue>(GetDisabled), new Action<HtmlOptionElement, BindingValue>(SetDisabled));
        builder.AddProperty(StringTable.GetString(-74614613), ValueKind.ReadWrite, new Func<HtmlOptionElement, BindingValue>(GetLabel), new Action<HtmlOptionElement, BindingValue>(SetLabel));
        builder.AddProperty(StringTable.GetString(-74614543), ValueKind.ReadWrite, new Func<HtmlOptionElement, BindingValue>(GetSelected), new Action<HtmlOptionElement, BindingValue>(SetSelected));
        builder.AddProperty(StringTable.GetString(-74890011), ValueKind.ReadWrite, new Func<HtmlOptionElement, BindingValue>(GetOptionValue), new Action<HtmlOptionElement, BindingValue>(SetOptionValue));
    }
    private BindingValue GetForm(HtmlOptionElement option)
    {
        DomNode2 form = option.Form;
        // An option outside any form yields null instead of a wrapped value.
        if (form == null)
        {
            return null;
        }
        return ValueConverter.Create(form, GetContext()).ToValue();
    }
    private BindingValue GetDefaultSelected(HtmlOptionElement option)
    {
        return CreateValue((object)option.DefaultSelected);
    }
    private void SetDefaultSelected(HtmlOptionElement option, BindingValue value)
    {
        // Convert.ChangeType gives true for "true" or any non-zero number and false for "False" or
        // 0; null throws InvalidCastException, and text such as "yes" throws FormatException.
        option.DefaultSelected = (bool)Convert.ChangeType(value.ToObject(), typeof(bool));
    }
    private BindingValue GetText(HtmlOptionElement option)
    {
        return CreateValue(option.Text);
    }
    private BindingValue GetIndex(HtmlOptionElement option)
    {
        // Index is only read; no setter is registered, so scripts cannot change it.
        return CreateValue((object)option.Index);
    }
    private BindingValue GetDisabled(HtmlOptionElement option)
    {
        return CreateValue((object)option.Disabled);
    }
    private void SetDisabled(HtmlOptionElement option, BindingValue value)
    {
        // Follows the same conversion rules as the default-selected setter, so null and unparsable
        // text fail here too.
        option.Disabled = (bool)Convert.ChangeType(value.ToObject(), typeof(bool));
    }
    private BindingValue GetLabel(HtmlOptionElement option)
    {
        return CreateValue(option.Label);
    }
    private void SetLabel(HtmlOptionElement option, BindingValue value)
    {
        // A null script value stays null, and a number becomes its text form.
        option.Label = (string)Convert.ChangeType(value.ToObject(), typeof(string));
    }
    private BindingValue GetSelected(HtmlOptionElement option)
    {
        return CreateValue((object)option.Selected);
    }
    private void SetSelected(HtmlOptionElement option, BindingValue value)
    {
        // Uses the same bool conversion as the other two flag setters.
        option.Selected = (bool)Convert.ChangeType(value.ToObject(), typeof(bool));
    }
    private BindingValue GetOptionValue(HtmlOptionElement option)
    {
        return CreateValue(option.Value);
    }
    private void SetOptionValue(HtmlOptionElement option, BindingValue value)
    {
        // Uses the same string conversion as the label setter.
        option.Value = (string)Convert.ChangeType(value.ToObject(), typeof(string));
    }
}
