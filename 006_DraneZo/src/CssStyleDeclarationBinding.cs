/*
 * Binds a CssStyleDeclaration for scripts with three properties (CSS text, length and parent
 * rule), six methods and an indexer added in ConfigureMethods. Property reads and string results
 * go through Wrap, object results go through ValueConverter with the binding's context, and writes
 * of the CSS text coerce the script value to string. Every method reads args by position, so a
 * call with fewer arguments than it reads throws IndexOutOfRangeException, and a non-string
 * argument fails the string cast with InvalidCastException.
 */
using System;
using System.Runtime.CompilerServices;
using SCG = System.Collections.Generic;
using System.IO;

#nullable enable

internal sealed class CssStyleDeclarationBinding : ElementBinding<CssStyleDeclaration> {
    public CssStyleDeclarationBinding(BindingContext context) : base(context) {
    }
    
    [SpecialName] 
    public override string ClientTypeName() { return StringTable.Get(-881249987); }
    
    [SpecialName] 
    public override string ClientNamespace() { return StringTable.Get(-881247878); }
    
    protected override void DefineMembers(AttributeRegistry<CssStyleDeclaration>.Builder builder) {
        builder.AddProperty(StringTable.Get(-881249929), MemberKind.ReadWrite, (System.Func<CssStyleDeclaration, ScriptValue2>)this.GetCssText, (System.Action<CssStyleDeclaration, ScriptValue2>)this.SetCssText);
        builder.AddProperty(StringTable.Get(-881156714), MemberKind.Read, (System.Func<CssStyleDeclaration, ScriptValue2>)this.GetLength, (System.Action<CssStyleDeclaration, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881250006), MemberKind.Read, (System.Func<CssStyleDeclaration, ScriptValue2>)this.GetParentRule, (System.Action<CssStyleDeclaration, ScriptValue2>)null);
        builder.AddMethod(StringTable.Get(-881073031), (System.Func<CssStyleDeclaration, ScriptValue2[], ScriptValue2>)this.InvokeItem);
        builder.AddMethod(StringTable.Get(-881250041), (System.Func<CssStyleDeclaration, ScriptValue2[], ScriptValue2>)this.InvokeGetPropertyValue);
        builder.AddMethod(StringTable.Get(-881249812), (System.Func<CssStyleDeclaration, ScriptValue2[], ScriptValue2>)this.InvokeGetPropertyCssValue);
        builder.AddMethod(StringTable.Get(-881249802), (System.Func<CssStyleDeclaration, ScriptValue2[], ScriptValue2>)this.InvokeRemoveProperty);
        builder.AddMethod(StringTable.Get(-881249827), (System.Func<CssStyleDeclaration, ScriptValue2[], ScriptValue2>)((CssStyleDeclaration style, ScriptValue2[] args) => { string propertyName = (string)args[0].ToObject(); string priority = style.GetPropertyPriority(propertyName); return this.Wrap(priority); }));
        // Takes three arguments in the order name, value, priority, each unwrapped with ToObject
        // and cast to string; the method returns nothing to the script.
        builder.AddMethod(StringTable.Get(-881249881), (System.Action<CssStyleDeclaration, ScriptValue2[]>)((CssStyleDeclaration style, ScriptValue2[] args) => { string propertyName = (string)args[0].ToObject(); string value = (string)args[1].ToObject(); string priority = (string)args[2].ToObject(); style.SetProperty(propertyName, value, priority); }));
    }
    
    private ScriptValue2 GetCssText(CssStyleDeclaration style) { return this.Wrap(style.CSSText); }
    
    private void SetCssText(CssStyleDeclaration style, ScriptValue2 value) { style.CSSText = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    private ScriptValue2 GetLength(CssStyleDeclaration style) { return this.Wrap((object)style.Length); }
    
    private ScriptValue2 GetParentRule(CssStyleDeclaration style) {
        ElementReference reference = (object)style.ParentRule as ElementReference;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 InvokeGetPropertyValue(CssStyleDeclaration style, ScriptValue2[] args) {
        string propertyName = (string)args[0].ToObject();
        string result = style.GetPropertyValue(propertyName);
        return this.Wrap(result);
    }
    
    private ScriptValue2 InvokeGetPropertyCssValue(CssStyleDeclaration style, ScriptValue2[] args) {
        string propertyName = (string)args[0].ToObject();
        ElementReference result = style.GetPropertyCSSValue(propertyName);
        // A null CSS value object becomes a null script value; otherwise ValueConverter wraps it
        // with this binding's context.
        return result == null ? null : ValueConverter.Create(result, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 InvokeRemoveProperty(CssStyleDeclaration style, ScriptValue2[] args) {
        string propertyName = (string)args[0].ToObject();
        string result = style.RemoveProperty(propertyName);
        return this.Wrap(result);
    }
    
    private ScriptValue2 InvokeItem(CssStyleDeclaration style, ScriptValue2[] args) {
        // The index is converted with Convert.ChangeType rather than cast, unlike the string
        // arguments, so a double such as 2.0 becomes 2. A fractional value is rounded to the
        // nearest integer with ties to even, so 2.5 reads item 2 and 3.5 reads item 4, and a null
        // argument throws InvalidCastException.
        int index = (int)System.Convert.ChangeType(args[0].ToObject(), typeof(int));
        string result = style[index];
        return this.Wrap(result);
    }
    
    protected override void ConfigureMethods(ScriptValue2 methods) {
        // The base configuration runs first. The indexer is then set on the same methods object,
        // using a MethodBinder taken from the binding context that indexes a CssStyleDeclaration
        // and yields strings.
        base.ConfigureMethods(methods);
        methods.SetIndexer(this.GetContext().GetService<MethodBinder>().BindIndexer<CssStyleDeclaration, string>());
    }
}
