/*
 * Maps a CssRule onto a script object with four properties: the rule type and both parent links
 * are read-only, and the CSS text can be read and written. Scalar values go back through Wrap.
 * Parent objects are handed to ValueConverter with this binding's context, so a missing parent
 * reaches the script as null rather than as a wrapped value.
 */
using System;
using System.Runtime.CompilerServices;
using SCG = System.Collections.Generic;
using System.IO;

#nullable enable

internal sealed class CssRuleBinding : ElementBinding<CssRule> {
    public CssRuleBinding(BindingContext context) : base(context) {
    }
    
    [SpecialName] 
    public override string ClientTypeName() { return StringTable.Get(-881248258); }
    
    protected override void DefineMembers(AttributeRegistry<CssRule>.Builder builder) {
        builder.AddProperty(StringTable.Get(-881136263), MemberKind.Read, (System.Func<CssRule, ScriptValue2>)this.GetRuleType, (System.Action<CssRule, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881249929), MemberKind.ReadWrite, (System.Func<CssRule, ScriptValue2>)this.GetCssText, (System.Action<CssRule, ScriptValue2>)this.SetCssText);
        builder.AddProperty(StringTable.Get(-881249979), MemberKind.Read, (System.Func<CssRule, ScriptValue2>)this.GetParentStyleSheet, (System.Action<CssRule, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881250006), MemberKind.Read, (System.Func<CssRule, ScriptValue2>)this.GetParentRule, (System.Action<CssRule, ScriptValue2>)null);
    }
    
    private ScriptValue2 GetRuleType(CssRule rule) { return this.Wrap((object)rule.Type); }
    
    private ScriptValue2 GetCssText(CssRule rule) { return this.Wrap(rule.CSSText); }
    
    private void SetCssText(CssRule rule, ScriptValue2 value) { rule.CSSText = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    private ScriptValue2 GetParentStyleSheet(CssRule rule) {
        // The result of GetParentStyleSheet is cast to object and tested with as, so anything that
        // is not an ElementReference, null included, gives a null script value rather than an
        // exception.
        ElementReference reference = (object)rule.GetParentStyleSheet() as ElementReference;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 GetParentRule(CssRule rule) {
        ElementReference reference = (object)rule.ParentRule as ElementReference;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
}
