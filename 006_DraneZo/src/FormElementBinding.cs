/*
 * Exposes a FormElement to scripts as eight properties and two methods. The elements collection
 * and length are read-only. Name, accept charset, action, enctype, method and target are
 * read-write strings, and their setters all coerce the incoming script value with ToPrimitive and
 * Convert.ChangeType to string. The elements collection passes through ValueConverter with the
 * binding's context, while the other values go through Wrap.
 */
using System;
using System.Runtime.CompilerServices;
using SCG = System.Collections.Generic;
using System.IO;

#nullable enable

internal sealed class FormElementBinding : ElementBinding<FormElement> {
    public FormElementBinding(BindingContext context) : base(context) {
    }
    
    [SpecialName] 
    public override string ClientTypeName() { return StringTable.Get(-880879919); }
    
    [SpecialName] 
    public override string ClientNamespace() { return StringTable.Get(-880878109); }
    
    protected override void DefineMembers(AttributeRegistry<FormElement>.Builder builder) {
        builder.AddProperty(StringTable.Get(-880879961), MemberKind.Read, (System.Func<FormElement, ScriptValue2>)this.GetElements, (System.Action<FormElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881156714), MemberKind.Read, (System.Func<FormElement, ScriptValue2>)this.GetLength, (System.Action<FormElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881142247), MemberKind.ReadWrite, (System.Func<FormElement, ScriptValue2>)this.GetName, (System.Action<FormElement, ScriptValue2>)this.SetName);
        builder.AddProperty(StringTable.Get(-880879948), MemberKind.ReadWrite, (System.Func<FormElement, ScriptValue2>)this.GetAcceptCharset, (System.Action<FormElement, ScriptValue2>)this.SetAcceptCharset);
        builder.AddProperty(StringTable.Get(-880879976), MemberKind.ReadWrite, (System.Func<FormElement, ScriptValue2>)this.GetAction, (System.Action<FormElement, ScriptValue2>)this.SetAction);
        // The enctype getter is an inline lambda, but it reads the value the same way as the named
        // getters, through Wrap.
        builder.AddProperty(StringTable.Get(-880879977), MemberKind.ReadWrite, (System.Func<FormElement, ScriptValue2>)((FormElement form) => { return this.Wrap(form.Enctype); }), (System.Action<FormElement, ScriptValue2>)this.SetEnctype);
        builder.AddProperty(StringTable.Get(-880879771), MemberKind.ReadWrite, (System.Func<FormElement, ScriptValue2>)this.GetMethod, (System.Action<FormElement, ScriptValue2>)this.SetMethod);
        builder.AddProperty(StringTable.Get(-880878384), MemberKind.ReadWrite, (System.Func<FormElement, ScriptValue2>)this.GetTarget, (System.Action<FormElement, ScriptValue2>)this.SetTarget);
        builder.AddMethod(StringTable.Get(-880880002), (System.Action<FormElement, ScriptValue2[]>)this.InvokeSubmit);
        builder.AddMethod(StringTable.Get(-880880223), (System.Action<FormElement, ScriptValue2[]>)this.InvokeReset);
    }
    
    private ScriptValue2 GetElements(FormElement form) {
        ElementReference reference = form.Elements;
        // A null collection comes back to the script as null; a non-null one is converted by
        // ValueConverter using this binding's context.
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
    
    /// <summary>
    /// Length is boxed to object before Wrap, as are the other non-string values in these bindings.
    /// </summary>
    private ScriptValue2 GetLength(FormElement form) { return this.Wrap((object)form.Length); }
    
    private ScriptValue2 GetName(FormElement form) { return this.Wrap(form.Name); }
    
    /// <summary>
    /// Every string setter in this class has this shape: ToPrimitive first, then Convert.ChangeType
    /// to string. A primitive number such as 5 is therefore stored as the string "5", and a null
    /// primitive is stored as null.
    /// </summary>
    private void SetName(FormElement form, ScriptValue2 value) { form.Name = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    private ScriptValue2 GetAcceptCharset(FormElement form) { return this.Wrap(form.AcceptCharset); }
    
    private void SetAcceptCharset(FormElement form, ScriptValue2 value) { form.AcceptCharset = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    private ScriptValue2 GetAction(FormElement form) { return this.Wrap(form.Action); }
    
    private void SetAction(FormElement form, ScriptValue2 value) { form.Action = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    private void SetEnctype(FormElement form, ScriptValue2 value) { form.Enctype = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    private ScriptValue2 GetMethod(FormElement form) { return this.Wrap(form.Method); }
    
    private void SetMethod(FormElement form, ScriptValue2 value) { form.Method = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    private ScriptValue2 GetTarget(FormElement form) { return this.Wrap(form.Target); }
    
    private void SetTarget(FormElement form, ScriptValue2 value) { form.Target = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    /// <summary>
    /// The script arguments are ignored, so none are required and any that are passed go unused;
    /// nothing is returned to the script.
    /// </summary>
    private void InvokeSubmit(FormElement form, ScriptValue2[] args) { form.Submit(); }
    
    /// <summary>
    /// Like submit, this ignores any arguments and returns nothing to the script.
    /// </summary>
    private void InvokeReset(FormElement form, ScriptValue2[] args) { form.Reset(); }
}
