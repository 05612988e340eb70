/*
 * Registers script-facing bindings for several HTML element types. Each Bind*Events method
 * configures one node definition: it sets the element type, links it under the shared HTML element
 * definition, and chains property binders through AddNrqItem and function binders through
 * AddJgzItem. Each property binder names its member from a numeric key through StringDecoder2 and
 * sets the value schema. It then attaches a getter, and usually a setter, that forwards directly
 * to the element's own property. Delegates are created on first use and stored in fields with the
 * `??` pattern, so repeated binding passes the same instances. The three child binders at the top
 * only name scope builders.
 */
using System;

internal sealed partial class ElementBindings : IEntryAcceptor {
    private sealed partial class BindingHandlers {
        /// <summary>
        /// Each of these three only sets the scope's name. The numeric key goes to StringDecoder2
        /// unchanged, so a different name needs a different key here.
        /// </summary>
        internal void BindFirstChild(ScopeNode2.ScopeBuilder builder) => builder.WithName(StringDecoder2.GetString(1580433516));
        internal void BindSecondChild(ScopeNode2.ScopeBuilder builder) => builder.WithName(StringDecoder2.GetString(1580433507));
        internal void BindThirdChild(ScopeNode2.ScopeBuilder builder) => builder.WithName(StringDecoder2.GetString(1580433420));
        /// <summary>
        /// Binds the embed element's Src as a string property. The getter is a lambda and the
        /// setter goes through SetInputValue on Instance. Both delegates are stored on the first
        /// call, so later calls hand the same instances to WithAccessors. The name key is the same
        /// one used by the frame source binder in BindFrameEvents, so both properties resolve to
        /// the same name.
        /// </summary>
        internal void BindInputValue(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580717636)).WithValue(MessageSchema.StringColumn).WithAccessors(embedSrcGetter ?? (embedSrcGetter = new Func<HTMLEmbedElement, string>((HTMLEmbedElement element) => element.Src)), embedSrcSetter ?? (embedSrcSetter = new Action<HTMLEmbedElement, string>(Instance.SetInputValue)));
        /// <summary>
        /// Setter target for the Src binding. It passes the value straight to the element with no
        /// checks or conversion.
        /// </summary>
        internal void SetInputValue(HTMLEmbedElement element, string value) => element.Src = value;
        /// <summary>
        /// Binds the embed element's Type string. It follows the same pattern as the Src binding: a
        /// lambda getter, and a setter routed through SetInputName.
        /// </summary>
        internal void BindInputName(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.StringColumn).WithAccessors(embedTypeGetter ?? (embedTypeGetter = new Func<HTMLEmbedElement, string>((HTMLEmbedElement element) => element.Type)), embedTypeSetter ?? (embedTypeSetter = new Action<HTMLEmbedElement, string>(Instance.SetInputName)));
        internal void SetInputName(HTMLEmbedElement element, string value) => element.Type = value;
        /// <summary>
        /// Binds the embed element's Width string. Here the getter goes through GetInputTitle and
        /// the setter is a lambda, the reverse of the Src binding's arrangement.
        /// </summary>
        internal void BindInputTitle(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580724628)).WithValue(MessageSchema.StringColumn).WithAccessors(embedWidthGetter ?? (embedWidthGetter = new Func<HTMLEmbedElement, string>(Instance.GetInputTitle)), embedWidthSetter ?? (embedWidthSetter = new Action<HTMLEmbedElement, string>((HTMLEmbedElement element, string value) => element.Width = value)));
        internal string GetInputTitle(HTMLEmbedElement element) => element.Width;
        /// <summary>
        /// Binds the embed element's Height string, with both accessors routed through the named
        /// methods below.
        /// </summary>
        internal void BindInputAlt(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580725828)).WithValue(MessageSchema.StringColumn).WithAccessors(embedHeightGetter ?? (embedHeightGetter = new Func<HTMLEmbedElement, string>(Instance.GetInputAlt)), embedHeightSetter ?? (embedHeightSetter = new Action<HTMLEmbedElement, string>(Instance.SetInputAlt)));
        internal string GetInputAlt(HTMLEmbedElement element) => element.Height;
        internal void SetInputAlt(HTMLEmbedElement element, string value) => element.Height = value;
        /// <summary>
        /// Defines the fieldset node. SetType registers HtmlFieldSetElement with the argument 10,
        /// and WithParent links it under the shared HTML element definition. It then adds a single
        /// property binder for the owning form.
        /// </summary>
        internal void BindControlEvents(NodeDefinition.Builder2 builder) => builder.SetType<HtmlFieldSetElement>(10).WithParent(SharedKeys.HtmlElementDefinition).AddNrqItem(controlFormBinder ?? (controlFormBinder = new Action<PropertyDefinition.Builder2>(Instance.BindControlForm)));
        /// <summary>
        /// This property is read-only, because only WithGetter is supplied and no setter exists.
        /// WithValueDatum types the value by the shared form definition key instead of a schema
        /// column, so the returned FormElement2 is described by that definition.
        /// </summary>
        internal void BindControlForm(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580490032)).WithValueDatum(SharedKeys.FormElementDefinition).WithGetter(controlFormGetter ?? (controlFormGetter = new Func<HtmlFieldSetElement, FormElement2>(Instance.GetControlForm)));
        /// <summary>
        /// Returns the fieldset's Form as given, with no fallback when it has none.
        /// </summary>
        internal FormElement2 GetControlForm(HtmlFieldSetElement element) => element.Form;
        /// <summary>
        /// Defines the font node with three string properties, chained in this order: color, face,
        /// size. All three binders are cached in fields.
        /// </summary>
        internal void BindFontEvents(NodeDefinition.Builder2 builder) => builder.SetType<FontElement>(10).WithParent(SharedKeys.HtmlElementDefinition).AddNrqItem(fontColorBinder ?? (fontColorBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFontColor))).AddNrqItem(fontFaceBinder ?? (fontFaceBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFontFace))).AddNrqItem(fontSizeBinder ?? (fontSizeBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFontSize)));
        /// <summary>
        /// Color binding; both accessors are routed through GetFontColor and SetFontColor.
        /// </summary>
        internal void BindFontColor(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580696711)).WithValue(MessageSchema.StringColumn).WithAccessors(fontColorGetter ?? (fontColorGetter = new Func<FontElement, string>(Instance.GetFontColor)), fontColorSetter ?? (fontColorSetter = new Action<FontElement, string>(Instance.SetFontColor)));
        internal string GetFontColor(FontElement element) => element.Color;
        internal void SetFontColor(FontElement element, string value) => element.Color = value;
        /// <summary>
        /// Face binding; it uses the same named-method accessor pattern as color.
        /// </summary>
        internal void BindFontFace(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580669065)).WithValue(MessageSchema.StringColumn).WithAccessors(fontFaceGetter ?? (fontFaceGetter = new Func<FontElement, string>(Instance.GetFontFace)), fontFaceSetter ?? (fontFaceSetter = new Action<FontElement, string>(Instance.SetFontFace)));
        internal string GetFontFace(FontElement element) => element.Face;
        internal void SetFontFace(FontElement element, string value) => element.Face = value;
        /// <summary>
        /// Size binding. The value is kept as a string column, not a number, so it is passed
        /// through as text.
        /// </summary>
        internal void BindFontSize(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580717151)).WithValue(MessageSchema.StringColumn).WithAccessors(fontSizeGetter ?? (fontSizeGetter = new Func<FontElement, string>(Instance.GetFontSize)), fontSizeSetter ?? (fontSizeSetter = new Action<FontElement, string>(Instance.SetFontSize)));
        internal string GetFontSize(FontElement element) => element.Size;
        internal void SetFontSize(FontElement element, string value) => element.Size = value;
        /// <summary>
        /// Defines the form node with eight property binders and two function binders. The
        /// properties are chained in order: elements, length, name, accept-charset, action,
        /// enctype, method, target. The functions added through AddJgzItem are submit and reset.
        /// The accept-charset, method and reset binders are written inline, so their outer Action
        /// is allocated on every call. Their inner getter, setter or handler delegates are still
        /// cached in fields.
        /// </summary>
        internal void BindFormElementEvents(NodeDefinition.Builder2 builder) => builder.SetType<FormElement2>(10).WithParent(SharedKeys.HtmlElementDefinition).AddNrqItem(formElementsBinder ?? (formElementsBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFormElements))).AddNrqItem(formLengthBinder ?? (formLengthBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFormLength))).AddNrqItem(formNameBinder ?? (formNameBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFormName))).AddNrqItem(new Action<PropertyDefinition.Builder2>((PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580462061)).WithValue(MessageSchema.StringColumn).WithAccessors(formAcceptCharsetGetter ?? (formAcceptCharsetGetter = new Func<FormElement2, string>(Instance.GetFormAcceptCharset)), formAcceptCharsetSetter ?? (formAcceptCharsetSetter = new Action<FormElement2, string>((FormElement2 form, string value) => form.AcceptCharset = value))))).AddNrqItem(formActionBinder ?? (formActionBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFormAction))).AddNrqItem(formEnctypeBinder ?? (formEnctypeBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFormEnctype))).AddNrqItem(new Action<PropertyDefinition.Builder2>((PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580461954)).WithValue(MessageSchema.StringColumn).WithAccessors(formMethodGetter ?? (formMethodGetter = new Func<FormElement2, string>(Instance.GetFormMethod)), formMethodSetter ?? (formMethodSetter = new Action<FormElement2, string>((FormElement2 form, string value) => form.Method = value))))).AddNrqItem(formTargetBinder ?? (formTargetBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFormTarget))).AddJgzItem(formSubmitBinder ?? (formSubmitBinder = new Action<FunctionBinding.Builder2>(Instance.BindFormSubmit))).AddJgzItem(new Action<FunctionBinding.Builder2>((FunctionBinding.Builder2 function) => function.WithName(StringDecoder2.GetString(1580486689)).WithHandler(formResetHandler ?? (formResetHandler = new Action<FormElement2>(Instance.ResetFormElement)))));
        /// <summary>
        /// Read-only collection property typed by SchemaSlot040. The getter returns form.Elements
        /// unchanged.
        /// </summary>
        internal void BindFormElements(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580462044)).WithValue(MessageSchema.SchemaSlot040).WithGetter(formElementsGetter ?? (formElementsGetter = new Func<FormElement2, HtmlCollection>(Instance.GetFormElements)));
        internal HtmlCollection GetFormElements(FormElement2 form) => form.Elements;
        /// <summary>
        /// Read-only integer property using IntColumn. The getter reads form.Length on each call
        /// rather than storing a count.
        /// </summary>
        internal void BindFormLength(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580726757)).WithValue(MessageSchema.IntColumn).WithGetter(formLengthGetter ?? (formLengthGetter = new Func<FormElement2, int>(Instance.GetFormLength)));
        internal int GetFormLength(FormElement2 form) => form.Length;
        /// <summary>
        /// Name binding, with a named getter and a lambda setter.
        /// </summary>
        internal void BindFormName(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580696750)).WithValue(MessageSchema.StringColumn).WithAccessors(formNameGetter ?? (formNameGetter = new Func<FormElement2, string>(Instance.GetFormName)), formNameSetter ?? (formNameSetter = new Action<FormElement2, string>((FormElement2 form, string value) => form.Name = value)));
        internal string GetFormName(FormElement2 form) => form.Name;
        /// <summary>
        /// Getter for the inline accept-charset binder in BindFormElementEvents. The setter there
        /// is a lambda.
        /// </summary>
        internal string GetFormAcceptCharset(FormElement2 form) => form.AcceptCharset;
        /// <summary>
        /// Action binding. Both accessors are lambdas cached in fields.
        /// </summary>
        internal void BindFormAction(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580462073)).WithValue(MessageSchema.StringColumn).WithAccessors(formActionGetter ?? (formActionGetter = new Func<FormElement2, string>((FormElement2 form) => form.Action)), formActionSetter ?? (formActionSetter = new Action<FormElement2, string>((FormElement2 form, string value) => form.Action = value)));
        /// <summary>
        /// Enctype binding. Both accessors go through the named methods below.
        /// </summary>
        internal void BindFormEnctype(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580461964)).WithValue(MessageSchema.StringColumn).WithAccessors(formEnctypeGetter ?? (formEnctypeGetter = new Func<FormElement2, string>(Instance.GetFormEnctype)), formEnctypeSetter ?? (formEnctypeSetter = new Action<FormElement2, string>(Instance.SetFormEnctype)));
        internal string GetFormEnctype(FormElement2 form) => form.Enctype;
        internal void SetFormEnctype(FormElement2 form, string value) => form.Enctype = value;
        /// <summary>
        /// Getter for the inline method binder in BindFormElementEvents.
        /// </summary>
        internal string GetFormMethod(FormElement2 form) => form.Method;
        /// <summary>
        /// Target binding, with both accessors routed through named methods.
        /// </summary>
        internal void BindFormTarget(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580434782)).WithValue(MessageSchema.StringColumn).WithAccessors(formTargetGetter ?? (formTargetGetter = new Func<FormElement2, string>(Instance.GetFormTarget)), formTargetSetter ?? (formTargetSetter = new Action<FormElement2, string>(Instance.SetFormTarget)));
        internal string GetFormTarget(FormElement2 form) => form.Target;
        internal void SetFormTarget(FormElement2 form, string value) => form.Target = value;
        /// <summary>
        /// Registers a callable function whose cached handler calls form.Submit(). The handler
        /// receives only the form element.
        /// </summary>
        internal void BindFormSubmit(FunctionBinding.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580486674)).WithHandler(formSubmitHandler ?? (formSubmitHandler = new Action<FormElement2>((FormElement2 form) => form.Submit())));
        /// <summary>
        /// Handler for the reset function bound inline in BindFormElementEvents. It calls Reset5 on
        /// the form.
        /// </summary>
        internal void ResetFormElement(FormElement2 form) => form.Reset5();
        /// <summary>
        /// Defines the frame node with nine property binders in chain order. Most are cached,
        /// including the inline long-description binder, which is stored in its own field. The
        /// margin-width and source binders are inline and uncached, so each call allocates a new
        /// outer Action. Their getters and setters are still cached.
        /// </summary>
        internal void BindFrameEvents(NodeDefinition.Builder2 builder) => builder.SetType<HTMLFrameElement>(10).WithParent(SharedKeys.HtmlElementDefinition).AddNrqItem(frameBorderBinder ?? (frameBorderBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFrameBorder))).AddNrqItem(frameLongDescBinder ?? (frameLongDescBinder = new Action<PropertyDefinition.Builder2>((PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580461987)).WithValue(MessageSchema.StringColumn).WithAccessors(frameLongDescGetter ?? (frameLongDescGetter = new Func<HTMLFrameElement, string>(Instance.GetFrameLongDesc)), frameLongDescSetter ?? (frameLongDescSetter = new Action<HTMLFrameElement, string>(Instance.SetFrameLongDesc)))))).AddNrqItem(frameMarginHeightBinder ?? (frameMarginHeightBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFrameMarginHeight))).AddNrqItem(new Action<PropertyDefinition.Builder2>((PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580461661)).WithValue(MessageSchema.StringColumn).WithAccessors(frameMarginWidthGetter ?? (frameMarginWidthGetter = new Func<HTMLFrameElement, string>(Instance.GetFrameMarginWidth)), frameMarginWidthSetter ?? (frameMarginWidthSetter = new Action<HTMLFrameElement, string>(Instance.SetFrameMarginWidth))))).AddNrqItem(frameNameBinder ?? (frameNameBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFrameName))).AddNrqItem(frameNoResizeBinder ?? (frameNoResizeBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFrameNoResize))).AddNrqItem(frameScrollingBinder ?? (frameScrollingBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFrameScrolling))).AddNrqItem(new Action<PropertyDefinition.Builder2>((PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580717636)).WithValue(MessageSchema.StringColumn).WithAccessors(frameSrcGetter ?? (frameSrcGetter = new Func<HTMLFrameElement, string>(Instance.GetFrameSrc)), frameSrcSetter ?? (frameSrcSetter = new Action<HTMLFrameElement, string>(Instance.SetFrameSrc))))).AddNrqItem(frameContentDocumentBinder ?? (frameContentDocumentBinder = new Action<PropertyDefinition.Builder2>(Instance.BindFrameContentDocument)));
        /// <summary>
        /// Border binding. Both accessors go through GetFrameBorder and SetFrameBorder.
        /// </summary>
        internal void BindFrameBorder(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580461969)).WithValue(MessageSchema.StringColumn).WithAccessors(frameBorderGetter ?? (frameBorderGetter = new Func<HTMLFrameElement, string>(Instance.GetFrameBorder)), frameBorderSetter ?? (frameBorderSetter = new Action<HTMLFrameElement, string>(Instance.SetFrameBorder)));
        internal string GetFrameBorder(HTMLFrameElement frame) => frame.FrameBorder;
        internal void SetFrameBorder(HTMLFrameElement frame, string value) => frame.FrameBorder = value;
        /// <summary>
        /// Accessors used by the long-description binder defined inline in BindFrameEvents.
        /// </summary>
        internal string GetFrameLongDesc(HTMLFrameElement frame) => frame.LongDesc;
        internal void SetFrameLongDesc(HTMLFrameElement frame, string value) => frame.LongDesc = value;
        /// <summary>
        /// Margin-height binding. Both accessors are lambdas cached in fields, unlike margin width,
        /// which uses named methods.
        /// </summary>
        internal void BindFrameMarginHeight(PropertyDefinition.Builder2 builder) => builder.WithName(StringDecoder2.GetString(1580462000)).WithValue(MessageSchema.StringColumn).WithAccessors(frameMarginHeightGetter ?? (frameMarginHeightGetter = new Func<HTMLFrameElement, string>((HTMLFrameElement frame) => frame.MarginHeight)), frameMarginHeightSetter ?? (frameMarginHeightSetter = new Action<HTMLFrameElement, string>((HTMLFrameElement frame, string value) => frame.MarginHeight = value)));
        /// <summary>
        /// Getter for the inline margin-width binder in BindFrameEvents. It is paired there with
        /// SetFrameMarginWidth.
        /// </summary>
        internal string GetFrameMarginWidth(HTMLFrameElement frame) => frame.MarginWidth;
    }
}
