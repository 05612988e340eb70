/*
 * Binds a FrameElement for scripts: eight read-write properties and one read-only content
 * document. String properties are read through Wrap and written by coercing the script value with
 * ToPrimitive and Convert.ChangeType, while the no-resize flag is coerced to bool instead. Some
 * setters are inline lambdas and some are named methods, but all the string setters use the same
 * conversion. The content document is the only property that returns an object; it is converted
 * through ValueConverter with the binding's context, or returned as null.
 */
using System;
using System.Runtime.CompilerServices;
using SCG = System.Collections.Generic;
using System.IO;

#nullable enable

internal sealed class FrameElementBinding : ElementBinding<FrameElement> {
    public FrameElementBinding(BindingContext context) : base(context) {
    }
    
    [SpecialName] 
    public override string ClientTypeName() { return StringTable.Get(-880879760); }
    
    [SpecialName] 
    public override string ClientNamespace() { return StringTable.Get(-880878109); }
    
    protected override void DefineMembers(AttributeRegistry<FrameElement>.Builder builder) {
        // The frame border setter, like the margin setters below, is written inline but coerces to
        // string exactly as the named setters do.
        builder.AddProperty(StringTable.Get(-880879783), MemberKind.ReadWrite, (System.Func<FrameElement, ScriptValue2>)this.GetFrameBorder, (System.Action<FrameElement, ScriptValue2>)((FrameElement frame, ScriptValue2 value) => { frame.FrameBorder = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }));
        builder.AddProperty(StringTable.Get(-880879829), MemberKind.ReadWrite, (System.Func<FrameElement, ScriptValue2>)this.GetLongDesc, (System.Action<FrameElement, ScriptValue2>)this.SetLongDesc);
        builder.AddProperty(StringTable.Get(-880879816), MemberKind.ReadWrite, (System.Func<FrameElement, ScriptValue2>)this.GetMarginHeight, (System.Action<FrameElement, ScriptValue2>)((FrameElement frame, ScriptValue2 value) => { frame.MarginHeight = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }));
        builder.AddProperty(StringTable.Get(-880879859), MemberKind.ReadWrite, (System.Func<FrameElement, ScriptValue2>)this.GetMarginWidth, (System.Action<FrameElement, ScriptValue2>)((FrameElement frame, ScriptValue2 value) => { frame.MarginWidth = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }));
        builder.AddProperty(StringTable.Get(-881142247), MemberKind.ReadWrite, (System.Func<FrameElement, ScriptValue2>)this.GetName, (System.Action<FrameElement, ScriptValue2>)this.SetName);
        // The getter is inline and boxes the bool before Wrap; its setter is SetNoResize, the one
        // non-string conversion in this class.
        builder.AddProperty(StringTable.Get(-880879841), MemberKind.ReadWrite, (System.Func<FrameElement, ScriptValue2>)((FrameElement frame) => { return this.Wrap((object)frame.NoResize); }), (System.Action<FrameElement, ScriptValue2>)this.SetNoResize);
        builder.AddProperty(StringTable.Get(-880879636), MemberKind.ReadWrite, (System.Func<FrameElement, ScriptValue2>)this.GetScrolling, (System.Action<FrameElement, ScriptValue2>)this.SetScrolling);
        builder.AddProperty(StringTable.Get(-881155013), MemberKind.ReadWrite, (System.Func<FrameElement, ScriptValue2>)this.GetSrc, (System.Action<FrameElement, ScriptValue2>)this.SetSrc);
        builder.AddProperty(StringTable.Get(-880879620), MemberKind.Read, (System.Func<FrameElement, ScriptValue2>)this.GetContentDocument, (System.Action<FrameElement, ScriptValue2>)null);
    }
    
    private ScriptValue2 GetFrameBorder(FrameElement frame) { return this.Wrap(frame.FrameBorder); }
    
    private ScriptValue2 GetLongDesc(FrameElement frame) { return this.Wrap(frame.LongDesc); }
    
    private void SetLongDesc(FrameElement frame, ScriptValue2 value) { frame.LongDesc = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    private ScriptValue2 GetMarginHeight(FrameElement frame) { return this.Wrap(frame.MarginHeight); }
    
    private ScriptValue2 GetMarginWidth(FrameElement frame) { return this.Wrap(frame.MarginWidth); }
    
    private ScriptValue2 GetName(FrameElement frame) { return this.Wrap(frame.Name); }
    
    private void SetName(FrameElement frame, ScriptValue2 value) { frame.Name = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    /// <summary>
    /// Convert.ChangeType to bool accepts a bool or a number, where any non-zero value gives true,
    /// so 0.0 gives false and 2.0 gives true. It also accepts the strings "True" and "False" in any
    /// case. Other strings throw FormatException, and null throws InvalidCastException.
    /// </summary>
    private void SetNoResize(FrameElement frame, ScriptValue2 value) { frame.NoResize = (bool)System.Convert.ChangeType(value.ToPrimitive(), typeof(bool)); }
    
    private ScriptValue2 GetScrolling(FrameElement frame) { return this.Wrap(frame.Scrolling); }
    
    private void SetScrolling(FrameElement frame, ScriptValue2 value) { frame.Scrolling = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    private ScriptValue2 GetSrc(FrameElement frame) { return this.Wrap(frame.Src); }
    
    /// <summary>
    /// Src is stored as whatever string Convert.ChangeType produces; the value is not resolved or
    /// validated here.
    /// </summary>
    private void SetSrc(FrameElement frame, ScriptValue2 value) { frame.Src = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    private ScriptValue2 GetContentDocument(FrameElement frame) {
        ElementReference reference = frame.ContentDocument;
        // Returns null to the script when the frame has no content document; otherwise the
        // document goes through ValueConverter with this binding's context.
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
}
