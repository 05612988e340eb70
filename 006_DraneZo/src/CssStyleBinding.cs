/*
 * Exposes a CssStyleDeclaration to the script binding layer: its text, length and parent rule
 * become properties, and index lookup, property value, CSS value, removal, priority and setting
 * become methods. RegisterMembers wires each StringTable name to a delegate, and getters wrap
 * their results with CreateValue. DOM nodes returned by the style are wrapped through
 * ValueConverter with the binding's context. AttachValue gives every bound value a string-keyed
 * indexer from the context's BindingService.
 */
using System;
using System.Text;

internal sealed class CssStyleBinding : BindingBase<CssStyleDeclaration>
{
    public override string PropertyName()
    {
        return StringTable.GetString(-74799550);
    }
    public override string ObjectName()
    {
        return StringTable.GetString(-74797555);
    }
    protected override void RegisterMembers(BindingContext<CssStyleDeclaration>.PropertyBuilder builder)
    {
        builder.AddProperty(StringTable.GetString(-74799560), ValueKind.ReadWrite, new Func<CssStyleDeclaration, BindingValue>(GetCssText), new Action<CssStyleDeclaration, BindingValue>(SetCssText));
        builder.AddProperty(StringTable.GetString(-74904665), ValueKind.ReadOnly, new Func<CssStyleDeclaration, BindingValue>(GetLength), (Action<CssStyleDeclaration, BindingValue>)null);
        builder.AddProperty(StringTable.GetString(-74799523), ValueKind.ReadOnly, new Func<CssStyleDeclaration, BindingValue>(GetParentRule), (Action<CssStyleDeclaration, BindingValue>)null);
        builder.AddMethod(StringTable.GetString(-74943739), new Func<CssStyleDeclaration, BindingValue[], BindingValue>((style, args) =>
            {
                // Convert.ChangeType accepts any IConvertible number or numeric string, so a
                // script value of 2.0 or "2" both become index 2; an empty args array throws
                // IndexOutOfRangeException.
                int index = (int)Convert.ChangeType(args[0].GetValue(), typeof(int));
                string name = style[index];
                return CreateValue(name);
            }));
        builder.AddMethod(StringTable.GetString(-74799512), new Func<CssStyleDeclaration, BindingValue[], BindingValue>((style, args) =>
            {
                // Method arguments are cast directly, unlike the property setters, so a non-string
                // argument throws InvalidCastException instead of being converted.
                string name = (string)args[0].GetValue();
                string value = style.GetPropertyValue(name);
                return CreateValue(value);
            }));
        builder.AddMethod(StringTable.GetString(-74622573), new Func<CssStyleDeclaration, BindingValue[], BindingValue>(InvokeGetPropertyCssValue));
        builder.AddMethod(StringTable.GetString(-74622535), new Func<CssStyleDeclaration, BindingValue[], BindingValue>(InvokeRemoveProperty));
        builder.AddMethod(StringTable.GetString(-74622558), new Func<CssStyleDeclaration, BindingValue[], BindingValue>(InvokeGetPropertyPriority));
        builder.AddMethod(StringTable.GetString(-74622520), new Action<CssStyleDeclaration, BindingValue[]>(InvokeSetProperty));
    }
    private BindingValue GetCssText(CssStyleDeclaration style)
    {
        return CreateValue(style.CSSText);
    }
    private void SetCssText(CssStyleDeclaration style, BindingValue value)
    {
        // A null script value stays null, while a number such as 5 becomes "5".
        style.CSSText = (string)Convert.ChangeType(value.ToObject(), typeof(string));
    }
    private BindingValue GetLength(CssStyleDeclaration style)
    {
        return CreateValue((object)style.Length);
    }
    private BindingValue GetParentRule(CssStyleDeclaration style)
    {
        // A style with no parent rule, or one whose rule is not a DomNode2, yields a null result
        // instead of a wrapped value.
        DomNode2 rule = (object)style.ParentRule as DomNode2;
        if (rule == null)
        {
            return null;
        }
        return ValueConverter.Create(rule, GetContext()).ToValue();
    }
    private BindingValue InvokeGetPropertyCssValue(CssStyleDeclaration style, BindingValue[] args)
    {
        string name = (string)args[0].GetValue();
        DomNode2 value = style.GetPropertyCssValue(name);
        // A name with no CSS value gives null, as the parent-rule getter does.
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToValue();
    }
    private BindingValue InvokeRemoveProperty(CssStyleDeclaration style, BindingValue[] args)
    {
        string name = (string)args[0].GetValue();
        string removed = style.RemoveProperty(name);
        return CreateValue(removed);
    }
    private BindingValue InvokeGetPropertyPriority(CssStyleDeclaration style, BindingValue[] args)
    {
        string name = (string)args[0].GetValue();
        string priority = style.GetPropertyPriority(name);
        return CreateValue(priority);
    }
    private void InvokeSetProperty(CssStyleDeclaration style, BindingValue[] args)
    {
        string name = (string)args[0].GetValue();
        // Exactly three string arguments are read, in name, value, priority order; fewer throw
        // IndexOutOfRangeException.
        string value = (string)args[1].GetValue();
        string priority = (string)args[2].GetValue();
        style.SetProperty(name, value, priority);
    }
    protected override void AttachValue(BindingValue value)
    {
        // Keeps the base attachment and adds a string-keyed indexer on top of it.
        base.AttachValue(value);
        value.SetIndexer(GetContext().GetService<BindingService>().CreateIndexer<CssStyleDeclaration, string>());
    }
}
