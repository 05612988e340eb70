/*
 * Maps the attributes of an HtmlInputElement to script names. RegisterProperties pairs each
 * StringTable name with a getter and, for all but the files entry, a setter. Getters wrap plain
 * values through cxub or, for object-valued members, return null or a ValueConverter result.
 * Setters turn the script value into the property type with Convert.ChangeType on apuz(), except
 * the form setter, which casts zoz() directly.
 */
using System;

internal sealed class HtmlInputElementBinding : ElementBinding<HtmlInputElement> {
    public HtmlInputElementBinding(BindingContext context) : base(context){
    }

    public override string TagName {
        get {
            return StringTable.zlf(-880881436);
        }
    }
    public override string NamespaceUri {
        get {
            return StringTable.zlf(-880878109);
        }
    }
    /// <summary>
    /// Each entry carries its name, MemberKind.Attribute or Element, a getter, and a setter or
    /// null; the namespace key is the same one CompactElementBinding and HtmlMapElementBinding use.
    /// </summary>
    protected override void RegisterProperties(AttributeRegistry<HtmlInputElement>.Builder builder) {
        builder.cxuh(StringTable.zlf(-880881459), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetDefaultValue), new System.Action<HtmlInputElement, ScriptValue2>(SetDefaultValue));
        builder.cxuh(StringTable.zlf(-880881442), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetDefaultChecked), new System.Action<HtmlInputElement, ScriptValue2>(SetDefaultChecked));
        builder.cxuh(StringTable.zlf(-880877740), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetForm), new System.Action<HtmlInputElement, ScriptValue2>(SetForm));
        // The only entry registered as MemberKind.Element, and the only one given no setter.
        builder.cxuh(StringTable.zlf(-880881499), MemberKind.Element, new System.Func<HtmlInputElement, ScriptValue2>(GetFiles), null);
        // Accept and AccessKey use inline setters that do the same string conversion as the named
        // setters below.
        builder.cxuh(StringTable.zlf(-880881487), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetAccept), new System.Action<HtmlInputElement, ScriptValue2>((element, value) =>
         {
             element.Accept = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
         }));
        builder.cxuh(StringTable.zlf(-880878115), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetAccessKey), new System.Action<HtmlInputElement, ScriptValue2>((element, value) => {
            element.AccessKey = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
        }));
        builder.cxuh(StringTable.zlf(-880877989), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetAlign), new System.Action<HtmlInputElement, ScriptValue2>(SetAlign));
        builder.cxuh(StringTable.zlf(-881120540), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetAlt), new System.Action<HtmlInputElement, ScriptValue2>(SetAlt));
        builder.cxuh(StringTable.zlf(-880881524), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetChecked), new System.Action<HtmlInputElement, ScriptValue2>(SetChecked));
        builder.cxuh(StringTable.zlf(-880877791), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetDisabled), new System.Action<HtmlInputElement, ScriptValue2>(SetDisabled));
        builder.cxuh(StringTable.zlf(-881149892), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetList), new System.Action<HtmlInputElement, ScriptValue2>(SetList));
        builder.cxuh(StringTable.zlf(-880881510), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetMaxLength), new System.Action<HtmlInputElement, ScriptValue2>(SetMaxLength));
        builder.cxuh(StringTable.zlf(-881142247), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetName), new System.Action<HtmlInputElement, ScriptValue2>(SetName));
        builder.cxuh(StringTable.zlf(-880881302), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetReadOnly), new System.Action<HtmlInputElement, ScriptValue2>(SetReadOnly));
        builder.cxuh(StringTable.zlf(-881153289), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetSize), new System.Action<HtmlInputElement, ScriptValue2>(SetSize));
        builder.cxuh(StringTable.zlf(-881155013), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetSrc), new System.Action<HtmlInputElement, ScriptValue2>(SetSrc));
        builder.cxuh(StringTable.zlf(-880878179), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetTabIndex), new System.Action<HtmlInputElement, ScriptValue2>(SetTabIndex));
        // Reuses the StringTable key that DynamicElementRegistry.RegisterElements passes first, so
        // both resolve to the same name.
        builder.cxuh(StringTable.zlf(-881136263), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetInputType), new System.Action<HtmlInputElement, ScriptValue2>(SetInputType));
        builder.cxuh(StringTable.zlf(-880881431), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetUseMap), new System.Action<HtmlInputElement, ScriptValue2>(SetUseMap));
        builder.cxuh(StringTable.zlf(-881143530), MemberKind.Attribute, new System.Func<HtmlInputElement, ScriptValue2>(GetValue), new System.Action<HtmlInputElement, ScriptValue2>(SetValue));
    }

    private ScriptValue2 GetDefaultValue(HtmlInputElement element) {
        // cxub receives the string as it stands, so a null DefaultValue is not checked here the
        // way Form is.
        return cxub(element.DefaultValue);
    }

    private void SetDefaultValue(HtmlInputElement element, ScriptValue2 value) {
        // Convert.ChangeType returns null when apuz() yields null, since string is a reference
        // type, so the property can be cleared; a number becomes its text in the current culture.
        element.DefaultValue = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetDefaultChecked(HtmlInputElement element) {
        return cxub(element.DefaultChecked);
    }

    private void SetDefaultChecked(HtmlInputElement element, ScriptValue2 value) {
        // Nonzero numbers become true and the text "true" or "false" parses in any letter case; a
        // null from apuz() throws InvalidCastException because bool is a value type.
        element.DefaultChecked = (bool)global::System.Convert.ChangeType(value.apuz(), typeof(bool));
    }

    private ScriptValue2 GetForm(HtmlInputElement element) {
        // A missing form yields null instead of a converted wrapper.
        var form = element.Form;
        return form == null ? null : ValueConverter.dygb(form, ckio()).dyfz();
    }

    private void SetForm(HtmlInputElement element, ScriptValue2 value) {
        // A plain cast, not Convert.ChangeType: null passes through and clears the form, while any
        // object that is not a FormElement throws InvalidCastException.
        element.Form = (FormElement)value.zoz();
    }

    private ScriptValue2 GetFiles(HtmlInputElement element) {
        // The as cast means a Files value of any other type reaches script as null, the same as no
        // files at all.
        var files = element.Files as ElementReference;
        return files == null ? null : ValueConverter.dygb(files, ckio()).dyfz();
    }

    private ScriptValue2 GetAccept(HtmlInputElement element) {
        return cxub(element.Accept);
    }

    private ScriptValue2 GetAccessKey(HtmlInputElement element) {
        return cxub(element.AccessKey);
    }

    private ScriptValue2 GetAlign(HtmlInputElement element) {
        return cxub(element.Align);
    }

    private void SetAlign(HtmlInputElement element, ScriptValue2 value) {
        element.Align = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetAlt(HtmlInputElement element) {
        return cxub(element.Alt);
    }

    private void SetAlt(HtmlInputElement element, ScriptValue2 value) {
        // Align, Alt, List, Name, Src, UseMap and Value all use this same string path; only the
        // target property differs.
        element.Alt = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetChecked(HtmlInputElement element) {
        return cxub(element.Checked);
    }

    private void SetChecked(HtmlInputElement element, ScriptValue2 value) {
        // Same bool rules as SetDefaultChecked: the number 0 gives false and 5 gives true.
        element.Checked = (bool)global::System.Convert.ChangeType(value.apuz(), typeof(bool));
    }

    private ScriptValue2 GetDisabled(HtmlInputElement element) {
        return cxub(element.Disabled);
    }

    private void SetDisabled(HtmlInputElement element, ScriptValue2 value) {
        element.Disabled = (bool)global::System.Convert.ChangeType(value.apuz(), typeof(bool));
    }

    private ScriptValue2 GetList(HtmlInputElement element) {
        // List is passed through cxub as a plain string, not converted through ValueConverter like
        // Form.
        return cxub(element.List);
    }

    private void SetList(HtmlInputElement element, ScriptValue2 value) {
        element.List = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetMaxLength(HtmlInputElement element) {
        return cxub(element.MaxLength);
    }

    private void SetMaxLength(HtmlInputElement element, ScriptValue2 value) {
        // Convert.ChangeType rounds a fractional number to the nearest int, halves to even, so 3.7
        // gives 4 and 2.5 gives 2; values beyond the int range throw OverflowException.
        element.MaxLength = (int)global::System.Convert.ChangeType(value.apuz(), typeof(int));
    }

    private ScriptValue2 GetName(HtmlInputElement element) {
        return cxub(element.Name);
    }

    private void SetName(HtmlInputElement element, ScriptValue2 value) {
        element.Name = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetReadOnly(HtmlInputElement element) {
        return cxub(element.ReadOnly);
    }

    private void SetReadOnly(HtmlInputElement element, ScriptValue2 value) {
        // ReadOnly takes the same bool conversion, so the text "yes" throws FormatException rather
        // than setting it.
        element.ReadOnly = (bool)global::System.Convert.ChangeType(value.apuz(), typeof(bool));
    }

    private ScriptValue2 GetSize(HtmlInputElement element) {
        return cxub(element.Size);
    }

    private void SetSize(HtmlInputElement element, ScriptValue2 value) {
        // Same int conversion as SetMaxLength; text like "10" is parsed, while text like "ten"
        // throws FormatException.
        element.Size = (int)global::System.Convert.ChangeType(value.apuz(), typeof(int));
    }

    private ScriptValue2 GetSrc(HtmlInputElement element) {
        return cxub(element.Src);
    }

    private void SetSrc(HtmlInputElement element, ScriptValue2 value) {
        element.Src = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetTabIndex(HtmlInputElement element) {
        return cxub(element.TabIndex);
    }

    private void SetTabIndex(HtmlInputElement element, ScriptValue2 value) {
        // Negative numbers pass through unchanged; the conversion rejects only values outside the
        // int range or text that does not parse.
        element.TabIndex = (int)global::System.Convert.ChangeType(value.apuz(), typeof(int));
    }

    private ScriptValue2 GetInputType(HtmlInputElement element) {
        return cxub(element.Type);
    }

    private void SetInputType(HtmlInputElement element, ScriptValue2 value) {
        // Writes Type with whatever string arrives; no set of allowed values is checked here.
        element.Type = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetUseMap(HtmlInputElement element) {
        return cxub(element.UseMap);
    }

    private void SetUseMap(HtmlInputElement element, ScriptValue2 value) {
        // UseMap keeps the raw string; nothing here checks whether it names an existing map
        // element.
        element.UseMap = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetValue(HtmlInputElement element) {
        return cxub(element.Value);
    }

    private void SetValue(HtmlInputElement element, ScriptValue2 value) {
        // Value and DefaultValue are registered under different StringTable names and written
        // through separate setters.
        element.Value = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
    }
}
