/*
 * Registers properties and functions that scripts can see on several element types, by filling
 * builder objects passed in by a caller. Each Bind method declares a node type with SetType,
 * attaches it to SharedKeys.ElementDefinition with WithParent, and then chains AddNrqItem calls
 * for properties and AddJgzItem calls for callable functions. Each property callback names the
 * property through StringDecoder2, fixes its value kind from MessageSchema or SharedKeys, and
 * attaches getter and setter delegates. The accessor methods are thin wrappers that read or write
 * one member of the target object. Most delegates are built once and kept in fields through the ??
 * pattern, so repeated registration reuses the same instances.
 */
using System;

#nullable disable

internal sealed partial class ElementBindings : IEntryAcceptor
{
  private sealed partial class BindingHandlers
  {
    /// <summary>
    /// Writes the string as given, null included, into the element's Name.
    /// </summary>
    internal void SetColumnName(HtmlParamElement element, string str) => element.Name = str;

    /// <summary>
    /// Defines a string property on HtmlParamElement backed by Type. The name id matches the one
    /// used for the script and select type properties, so all three register under the same
    /// property name.
    /// </summary>
    internal void BindColumnType(PropertyDefinition.Builder2 builder)
    {
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580698809)).WithValueDatum(MessageSchema.StringColumn);
      // The ?? assignment builds the delegate only while the field is still null. Later calls
      // reuse the stored delegate, so each accessor is allocated once per field, not once per
      // registration.
      Func<HtmlParamElement, string> getter = columnTypeGetter ?? (columnTypeGetter = new Func<HtmlParamElement, string>(Instance.GetColumnType));
      Action<HtmlParamElement, string> setter = columnTypeSetter ?? (columnTypeSetter = (element, str) => element.Type = str);
      // WithAccessors attaches both delegates, which makes the property readable and writable.
      // Compare ApplySelectType, which attaches only a getter.
      property.WithAccessors<HtmlParamElement, string>(getter, setter);
    }

    internal string GetColumnType(HtmlParamElement element) => element.Type;

    /// <summary>
    /// Follows the same shape as BindColumnType but is backed by Value. ApplySelectValue passes the
    /// same name id.
    /// </summary>
    internal void BindColumnValue(PropertyDefinition.Builder2 builder)
    {
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580704460)).WithValueDatum(MessageSchema.StringColumn);
      Func<HtmlParamElement, string> getter = columnValueGetter ?? (columnValueGetter = new Func<HtmlParamElement, string>(Instance.GetColumnValue));
      Action<HtmlParamElement, string> setter = columnValueSetter ?? (columnValueSetter = new Action<HtmlParamElement, string>(Instance.SetColumnValue));
      property.WithAccessors<HtmlParamElement, string>(getter, setter);
    }

    internal string GetColumnValue(HtmlParamElement element) => element.Value;

    internal void SetColumnValue(HtmlParamElement element, string str) => element.Value = str;

    internal string GetColumnValueType(HtmlParamElement element) => element.ValueType;

    internal void SetColumnValueType(HtmlParamElement element, string str) => element.ValueType = str;

    /// <summary>
    /// Declares Frame as a node type under the element definition, with a single integer property
    /// for its width.
    /// </summary>
    internal void BindFrameWidths(NodeDefinition.Builder2 builder)
    {
      // SetType returns the builder, which lets WithParent be chained to link the node to the
      // SharedKeys.ElementDefinition key.
      NodeDefinition.Builder2 node = builder.SetType<Frame>(10).WithParent(SharedKeys.ElementDefinition);
      // The binder delegate is itself cached, so AddNrqItem gets the same Action instance every
      // time BindFrameWidths runs. ApplyFrameWidth does the actual naming and accessor wiring.
      node.AddNrqItem(frameWidthBinder ?? (frameWidthBinder = new Action<PropertyDefinition.Builder2>(Instance.ApplyFrameWidth)));
    }

    internal void ApplyFrameWidth(PropertyDefinition.Builder2 builder)
    {
      // IntColumn makes the bound value an int, so it maps directly onto Frame.Width with no
      // conversion in this code.
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(MessageSchema.IntColumn);
      Func<Frame, int> getter = frameWidthGetter ?? (frameWidthGetter = new Func<Frame, int>(Instance.GetFrameWidth));
      Action<Frame, int> setter = frameWidthSetter ?? (frameWidthSetter = (frame, width) => frame.Width = width);
      property.WithAccessors<Frame, int>(getter, setter);
    }

    internal int GetFrameWidth(Frame frame) => frame.Width;

    /// <summary>
    /// Gives HTMLQuoteElement one string property backed by Cite, using the same declare-then-add
    /// pattern as BindFrameWidths.
    /// </summary>
    internal void BindCitations(NodeDefinition.Builder2 builder)
    {
      NodeDefinition.Builder2 node = builder.SetType<HTMLQuoteElement>(10).WithParent(SharedKeys.ElementDefinition);
      node.AddNrqItem(citationBinder ?? (citationBinder = new Action<PropertyDefinition.Builder2>(Instance.ApplyCitation)));
    }

    /// <summary>
    /// Both accessors go through named methods (GetCitation and SetCitation), not lambdas, and are
    /// cached in the same way as the other properties.
    /// </summary>
    internal void ApplyCitation(PropertyDefinition.Builder2 builder)
    {
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580460399)).WithValueDatum(MessageSchema.StringColumn);
      Func<HTMLQuoteElement, string> getter = citationGetter ?? (citationGetter = new Func<HTMLQuoteElement, string>(Instance.GetCitation));
      Action<HTMLQuoteElement, string> setter = citationSetter ?? (citationSetter = new Action<HTMLQuoteElement, string>(Instance.SetCitation));
      property.WithAccessors<HTMLQuoteElement, string>(getter, setter);
    }

    internal string GetCitation(HTMLQuoteElement quote) => quote.Cite;

    internal void SetCitation(HTMLQuoteElement quote, string cite) => quote.Cite = cite;

    /// <summary>
    /// Declares ScriptElement2 with six properties, added in this order: text, event, charset,
    /// defer, src and type. Each AddNrqItem returns the builder, so the calls can be chained or
    /// held in locals such as withText and withEvent.
    /// </summary>
    internal void BindScripts(NodeDefinition.Builder2 builder)
    {
      NodeDefinition.Builder2 node = builder.SetType<ScriptElement2>(10).WithParent(SharedKeys.ElementDefinition);
      // The text binder is an inline lambda rather than a method. It is still stored in a field,
      // so the lambda instance is created only once.
      Action<PropertyDefinition.Builder2> textBinder = scriptTextBinder ?? (scriptTextBinder = new Action<PropertyDefinition.Builder2>(property =>
      {
        PropertyDefinition.Builder2 textProperty = property.WithName(StringDecoder2.GetString(1580669769)).WithValueDatum(MessageSchema.StringColumn);
        Func<ScriptElement2, string> getter = scriptTextGetter ?? (scriptTextGetter = new Func<ScriptElement2, string>(Instance.GetScriptText));
        Action<ScriptElement2, string> setter = scriptTextSetter ?? (scriptTextSetter = new Action<ScriptElement2, string>(Instance.SetScriptText));
        textProperty.WithAccessors<ScriptElement2, string>(getter, setter);
      }));
      NodeDefinition.Builder2 withText = node.AddNrqItem(textBinder);
      // Event is wired through ApplyScriptEvent, which reads Event with a lambda and writes it
      // through SetScriptEvent.
      Action<PropertyDefinition.Builder2> eventBinder = scriptEventBinder ?? (scriptEventBinder = new Action<PropertyDefinition.Builder2>(Instance.ApplyScriptEvent));
      NodeDefinition.Builder2 withEvent = withText.AddNrqItem(eventBinder);
      Action<PropertyDefinition.Builder2> charsetBinder = scriptCharsetBinder ?? (scriptCharsetBinder = new Action<PropertyDefinition.Builder2>(property =>
      {
        PropertyDefinition.Builder2 charsetProperty = property.WithName(StringDecoder2.GetString(1580725533)).WithValueDatum(MessageSchema.StringColumn);
        Func<ScriptElement2, string> getter = scriptCharsetGetter ?? (scriptCharsetGetter = script => script.Charset);
        Action<ScriptElement2, string> setter = scriptCharsetSetter ?? (scriptCharsetSetter = (script, str) => script.Charset = str);
        charsetProperty.WithAccessors<ScriptElement2, string>(getter, setter);
      }));
      // The src and type binders at the end of this chain are not stored in fields, so every call
      // to BindScripts creates a new Action for each. The getter and setter inside them are still
      // cached.
      withEvent.AddNrqItem(charsetBinder)
        .AddNrqItem(scriptDeferBinder ?? (scriptDeferBinder = new Action<PropertyDefinition.Builder2>(Instance.ApplyScriptDefer)))
        .AddNrqItem(new Action<PropertyDefinition.Builder2>(property =>
        {
          PropertyDefinition.Builder2 srcProperty = property.WithName(StringDecoder2.GetString(1580717636)).WithValueDatum(MessageSchema.StringColumn);
          Func<ScriptElement2, string> getter = scriptSrcGetter ?? (scriptSrcGetter = new Func<ScriptElement2, string>(Instance.GetScriptSrc));
          Action<ScriptElement2, string> setter = scriptSrcSetter ?? (scriptSrcSetter = new Action<ScriptElement2, string>(Instance.SetScriptSrc));
          srcProperty.WithAccessors<ScriptElement2, string>(getter, setter);
        }))
        .AddNrqItem(new Action<PropertyDefinition.Builder2>(property =>
        {
          // Registers under the same name id as the HtmlParamElement and select type properties.
          // Here the property is writable, through SetScriptType.
          PropertyDefinition.Builder2 typeProperty = property.WithName(StringDecoder2.GetString(1580698809)).WithValueDatum(MessageSchema.StringColumn);
          Func<ScriptElement2, string> getter = scriptTypeGetter ?? (scriptTypeGetter = script => script.Type);
          Action<ScriptElement2, string> setter = scriptTypeSetter ?? (scriptTypeSetter = new Action<ScriptElement2, string>(Instance.SetScriptType));
          typeProperty.WithAccessors<ScriptElement2, string>(getter, setter);
        }));
    }

    internal string GetScriptText(ScriptElement2 script) => script.Text;

    internal void SetScriptText(ScriptElement2 script, string str) => script.Text = str;

    /// <summary>
    /// Produces a plain string property. The getter reads Event directly and the setter forwards to
    /// SetScriptEvent.
    /// </summary>
    internal void ApplyScriptEvent(PropertyDefinition.Builder2 builder)
    {
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435941)).WithValueDatum(MessageSchema.StringColumn);
      Func<ScriptElement2, string> getter = scriptEventGetter ?? (scriptEventGetter = script => script.Event);
      Action<ScriptElement2, string> setter = scriptEventSetter ?? (scriptEventSetter = new Action<ScriptElement2, string>(Instance.SetScriptEvent));
      property.WithAccessors<ScriptElement2, string>(getter, setter);
    }

    internal void SetScriptEvent(ScriptElement2 script, string str) => script.Event = str;

    /// <summary>
    /// Defer is the only boolean property on the script node. BoolColumn makes the bound value a
    /// bool, which GetScriptDefer and SetScriptDefer pass straight through.
    /// </summary>
    internal void ApplyScriptDefer(PropertyDefinition.Builder2 builder)
    {
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580460522)).WithValueDatum(MessageSchema.BoolColumn);
      Func<ScriptElement2, bool> getter = scriptDeferGetter ?? (scriptDeferGetter = new Func<ScriptElement2, bool>(Instance.GetScriptDefer));
      Action<ScriptElement2, bool> setter = scriptDeferSetter ?? (scriptDeferSetter = new Action<ScriptElement2, bool>(Instance.SetScriptDefer));
      property.WithAccessors<ScriptElement2, bool>(getter, setter);
    }

    internal bool GetScriptDefer(ScriptElement2 script) => script.Defer;

    internal void SetScriptDefer(ScriptElement2 script, bool flag) => script.Defer = flag;

    internal string GetScriptSrc(ScriptElement2 script) => script.Src;

    internal void SetScriptSrc(ScriptElement2 script, string str) => script.Src = str;

    internal void SetScriptType(ScriptElement2 script, string str) => script.Type = str;

    /// <summary>
    /// Declares FormControl with eleven properties added through AddNrqItem, followed by four
    /// functions added through AddJgzItem. AddJgzItem takes FunctionBinding builders instead of
    /// property builders.
    /// </summary>
    internal void BindSelects(NodeDefinition.Builder2 builder)
    {
      NodeDefinition.Builder2 node = builder.SetType<FormControl>(10).WithParent(SharedKeys.ElementDefinition);
      // Among the property binders defined in this file, type, form and options attach only a
      // getter. The others attach both a getter and a setter.
      node.AddNrqItem(selectTypeBinder ?? (selectTypeBinder = new Action<PropertyDefinition.Builder2>(Instance.ApplySelectType)))
        .AddNrqItem(selectedIndexBinder ?? (selectedIndexBinder = new Action<PropertyDefinition.Builder2>(Instance.BindSelectedIndex)))
        .AddNrqItem(selectValueBinder ?? (selectValueBinder = new Action<PropertyDefinition.Builder2>(Instance.ApplySelectValue)))
        .AddNrqItem(selectLengthBinder ?? (selectLengthBinder = new Action<PropertyDefinition.Builder2>(Instance.ApplySelectLength)))
        .AddNrqItem(selectFormBinder ?? (selectFormBinder = new Action<PropertyDefinition.Builder2>(Instance.ApplySelectForm)))
        .AddNrqItem(selectOptionsBinder ?? (selectOptionsBinder = new Action<PropertyDefinition.Builder2>(Instance.ApplySelectOptions)))
        .AddNrqItem(selectDisabledBinder ?? (selectDisabledBinder = new Action<PropertyDefinition.Builder2>(Instance.BindSelectDisabled)))
        .AddNrqItem(selectMultipleBinder ?? (selectMultipleBinder = new Action<PropertyDefinition.Builder2>(Instance.BindSelectMultiple)))
        .AddNrqItem(selectNameBinder ?? (selectNameBinder = new Action<PropertyDefinition.Builder2>(Instance.BindSelectName)))
        .AddNrqItem(selectSizeBinder ?? (selectSizeBinder = new Action<PropertyDefinition.Builder2>(Instance.BindSelectSize)))
        .AddNrqItem(selectPropertyBinder ?? (selectPropertyBinder = new Action<PropertyDefinition.Builder2>(Instance.ApplySelectProperty)))
        .AddJgzItem(selectFunctionBinder ?? (selectFunctionBinder = new Action<FunctionBinding.Builder2>(Instance.ApplySelectFunction)))
        .AddJgzItem(new Action<FunctionBinding.Builder2>(function =>
        {
          // AddRule declares one int parameter for this function, so the handler gets the index as
          // its second argument. For example, a call with 2 ends up as control.Remove(2).
          FunctionBinding.Builder2 rule = function.WithName(StringDecoder2.GetString(1580436764)).AddRule(StringDecoder2.GetString(1580710985), MessageSchema.IntColumn, false);
          // The index is passed on untouched. No range check happens here, so out-of-range values
          // reach FormControl.Remove exactly as given.
          Action<FormControl, int> handler = selectRemoveHandler ?? (selectRemoveHandler = (control, index) => control.Remove(index));
          rule.WithHandler<FormControl, int>(handler);
        }))
        .AddJgzItem(selectCallBinder ?? (selectCallBinder = new Action<FunctionBinding.Builder2>(Instance.ApplySelectCall)))
        .AddJgzItem(new Action<FunctionBinding.Builder2>(function =>
        {
          // This function declares no parameters, so its handler is an Action<FormControl> that
          // gets only the target control and forwards it to InvokeSelectAction.
          FunctionBinding.Builder2 named = function.WithName(StringDecoder2.GetString(1580435138));
          Action<FormControl> handler = selectActionHandler ?? (selectActionHandler = new Action<FormControl>(Instance.InvokeSelectAction));
          named.WithHandler<FormControl>(handler);
        }));
    }

    /// <summary>
    /// WithGetter attaches no setter, so through this binding the type can be read but not
    /// assigned.
    /// </summary>
    internal void ApplySelectType(PropertyDefinition.Builder2 builder)
    {
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580698809)).WithValueDatum(MessageSchema.StringColumn);
      Func<FormControl, string> getter = selectTypeGetter ?? (selectTypeGetter = control => control.Type);
      property.WithGetter<FormControl, string>(getter);
    }

    /// <summary>
    /// Integer property backed by SelectedIndex. Values pass through unchanged in both directions,
    /// with no clamping in these accessors.
    /// </summary>
    internal void BindSelectedIndex(PropertyDefinition.Builder2 builder)
    {
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580460542)).WithValueDatum(MessageSchema.IntColumn);
      Func<FormControl, int> getter = selectedIndexGetter ?? (selectedIndexGetter = new Func<FormControl, int>(Instance.GetSelectedIndex));
      Action<FormControl, int> setter = selectedIndexSetter ?? (selectedIndexSetter = new Action<FormControl, int>(Instance.SetSelectedIndex));
      property.WithAccessors<FormControl, int>(getter, setter);
    }

    internal int GetSelectedIndex(FormControl control) => control.SelectedIndex;

    internal void SetSelectedIndex(FormControl control, int i) => control.SelectedIndex = i;

    /// <summary>
    /// Passes the same value name id as BindColumnValue and maps it onto FormControl.Value through
    /// inline lambdas.
    /// </summary>
    internal void ApplySelectValue(PropertyDefinition.Builder2 builder)
    {
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580704460)).WithValueDatum(MessageSchema.StringColumn);
      Func<FormControl, string> getter = selectValueGetter ?? (selectValueGetter = control => control.Value);
      Action<FormControl, string> setter = selectValueSetter ?? (selectValueSetter = (control, str) => control.Value = str);
      property.WithAccessors<FormControl, string>(getter, setter);
    }

    /// <summary>
    /// Length is writable here: an int assigned through the binding reaches control.Length via
    /// SetSelectLength.
    /// </summary>
    internal void ApplySelectLength(PropertyDefinition.Builder2 builder)
    {
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580726757)).WithValueDatum(MessageSchema.IntColumn);
      Func<FormControl, int> getter = selectLengthGetter ?? (selectLengthGetter = control => control.Length);
      Action<FormControl, int> setter = selectLengthSetter ?? (selectLengthSetter = new Action<FormControl, int>(Instance.SetSelectLength));
      property.WithAccessors<FormControl, int>(getter, setter);
    }

    internal void SetSelectLength(FormControl control, int i) => control.Length = i;

    internal void ApplySelectForm(PropertyDefinition.Builder2 builder)
    {
      // The value kind is SharedKeys.FormDefinition instead of a MessageSchema column. The
      // property therefore yields the owning FormElement2 as an object typed by that definition.
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580490032)).WithValueDatum(SharedKeys.FormDefinition);
      Func<FormControl, FormElement2> getter = selectFormGetter ?? (selectFormGetter = new Func<FormControl, FormElement2>(Instance.GetSelectForm));
      // Only a getter is attached, so the owning form can be read but not reassigned through this
      // property.
      property.WithGetter<FormControl, FormElement2>(getter);
    }

    internal FormElement2 GetSelectForm(FormControl control) => control.Form;

    internal void ApplySelectOptions(PropertyDefinition.Builder2 builder)
    {
      // Typed by SharedKeys.OptionListDefinition. The getter returns the IOptionList object
      // itself. With no setter attached, the list cannot be replaced through this property, though
      // the list it returns is handed out by reference.
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438261)).WithValueDatum(SharedKeys.OptionListDefinition);
      Func<FormControl, IOptionList> getter = selectOptionsGetter ?? (selectOptionsGetter = control => control.Options);
      property.WithGetter<FormControl, IOptionList>(getter);
    }

    /// <summary>
    /// Boolean property over Disabled. The getter goes through GetSelectDisabled and the setter is
    /// an inline lambda.
    /// </summary>
    internal void BindSelectDisabled(PropertyDefinition.Builder2 builder)
    {
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461153)).WithValueDatum(MessageSchema.BoolColumn);
      Func<FormControl, bool> getter = selectDisabledGetter ?? (selectDisabledGetter = new Func<FormControl, bool>(Instance.GetSelectDisabled));
      Action<FormControl, bool> setter = selectDisabledSetter ?? (selectDisabledSetter = (control, flag) => control.Disabled = flag);
      property.WithAccessors<FormControl, bool>(getter, setter);
    }

    internal bool GetSelectDisabled(FormControl control) => control.Disabled;

    /// <summary>
    /// Boolean property over Multiple. The getter is a lambda and writes go through
    /// SetSelectMultiple.
    /// </summary>
    internal void BindSelectMultiple(PropertyDefinition.Builder2 builder)
    {
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580460426)).WithValueDatum(MessageSchema.BoolColumn);
      Func<FormControl, bool> getter = selectMultipleGetter ?? (selectMultipleGetter = control => control.Multiple);
      Action<FormControl, bool> setter = selectMultipleSetter ?? (selectMultipleSetter = new Action<FormControl, bool>(Instance.SetSelectMultiple));
      property.WithAccessors<FormControl, bool>(getter, setter);
    }

    internal void SetSelectMultiple(FormControl control, bool flag) => control.Multiple = flag;

    /// <summary>
    /// String property over Name, with a named getter and an inline setter, cached like the rest.
    /// </summary>
    internal void BindSelectName(PropertyDefinition.Builder2 builder)
    {
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580696750)).WithValueDatum(MessageSchema.StringColumn);
      Func<FormControl, string> getter = selectNameGetter ?? (selectNameGetter = new Func<FormControl, string>(Instance.GetSelectName));
      Action<FormControl, string> setter = selectNameSetter ?? (selectNameSetter = (control, str) => control.Name = str);
      property.WithAccessors<FormControl, string>(getter, setter);
    }

    internal string GetSelectName(FormControl control) => control.Name;

    /// <summary>
    /// Integer property over Size. The getter is a lambda and the setter forwards to SetSelectSize,
    /// which assigns the value without any check.
    /// </summary>
    internal void BindSelectSize(PropertyDefinition.Builder2 builder)
    {
      PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580717151)).WithValueDatum(MessageSchema.IntColumn);
      Func<FormControl, int> getter = selectSizeGetter ?? (selectSizeGetter = control => control.Size);
      Action<FormControl, int> setter = selectSizeSetter ?? (selectSizeSetter = new Action<FormControl, int>(Instance.SetSelectSize));
      property.WithAccessors<FormControl, int>(getter, setter);
    }

    internal void SetSelectSize(FormControl control, int i) => control.Size = i;
  }
}
