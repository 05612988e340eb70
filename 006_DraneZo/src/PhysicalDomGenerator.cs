/*
 * Connects host element types to script through sealed ElementBinding<T> subclasses. Each one
 * takes its element name, and in most cases a namespace, from StringTable, and in RegisterMembers
 * adds properties, constants and methods to an AttributeRegistry builder. Getters return plain
 * values through ToScriptValue. For reference values they return null when the reference is null,
 * and otherwise wrap it with ValueConverter and the binding's context. Most setters convert the
 * script value with Convert.ChangeType before assigning it, and method callbacks read positional
 * arguments from a ScriptValue2 array. CollectionBinding also attaches an indexer after base
 * initialization, and ErrorInfoBinding overrides instance creation.
 */
using System;

/// <summary>
/// Exposes nine read-write properties of HtmlLinkElement, each backed by a getter and setter pair
/// below. Disabled is the only boolean; the other eight are strings.
/// </summary>
internal sealed class LinkElementBinding : ElementBinding<HtmlLinkElement>
{
    public LinkElementBinding(BindingContext context) : base(context)
    {
    }

    public override string ElementName
    {
        get { return StringTable.GetString(-880881387); }
    }

    /// <summary>
    /// HrElementBinding, TableRowBinding, OptionElementBinding and ButtonElementBinding use this
    /// same namespace entry. The SVG and ErrorInfo bindings each use a different one.
    /// </summary>
    public override string NamespaceUri
    {
        get { return StringTable.GetString(-880878109); }
    }

    protected override void RegisterMembers(AttributeRegistry<HtmlLinkElement>.Builder builder)
    {
        // Each property's script name is a StringTable entry, and MemberKind.ReadWrite with a
        // non-null setter lets script assign it. Some entries recur across bindings: this Disabled
        // entry is also used by OptionElementBinding and ButtonElementBinding.
        builder.AddProperty(StringTable.GetString(-880877791), MemberKind.ReadWrite, new Func<HtmlLinkElement, ScriptValue2>(GetDisabled), new Action<HtmlLinkElement, ScriptValue2>(SetDisabled));
        builder.AddProperty(StringTable.GetString(-881161794), MemberKind.ReadWrite, new Func<HtmlLinkElement, ScriptValue2>(GetCharset), new Action<HtmlLinkElement, ScriptValue2>(SetCharset));
        builder.AddProperty(StringTable.GetString(-881073038), MemberKind.ReadWrite, new Func<HtmlLinkElement, ScriptValue2>(GetHref), new Action<HtmlLinkElement, ScriptValue2>(SetHref));
        builder.AddProperty(StringTable.GetString(-880878152), MemberKind.ReadWrite, new Func<HtmlLinkElement, ScriptValue2>(GetHreflang), new Action<HtmlLinkElement, ScriptValue2>(SetHreflang));
        builder.AddProperty(StringTable.GetString(-881248304), MemberKind.ReadWrite, new Func<HtmlLinkElement, ScriptValue2>(GetMedia), new Action<HtmlLinkElement, ScriptValue2>(SetMedia));
        builder.AddProperty(StringTable.GetString(-880878199), MemberKind.ReadWrite, new Func<HtmlLinkElement, ScriptValue2>(GetRel), new Action<HtmlLinkElement, ScriptValue2>(SetRel));
        builder.AddProperty(StringTable.GetString(-880878205), MemberKind.ReadWrite, new Func<HtmlLinkElement, ScriptValue2>(GetRev), new Action<HtmlLinkElement, ScriptValue2>(SetRev));
        builder.AddProperty(StringTable.GetString(-880878384), MemberKind.ReadWrite, new Func<HtmlLinkElement, ScriptValue2>(GetTarget), new Action<HtmlLinkElement, ScriptValue2>(SetTarget));
        // GetType here binds to the one-parameter method below and not to object.GetType, because
        // only that overload matches the Func<HtmlLinkElement, ScriptValue2> delegate signature.
        builder.AddProperty(StringTable.GetString(-881136263), MemberKind.ReadWrite, new Func<HtmlLinkElement, ScriptValue2>(GetType), new Action<HtmlLinkElement, ScriptValue2>(SetType));
    }

    /// <summary>
    /// Each getter in this class reads the element property when script accesses it and passes the
    /// value to ToScriptValue unchanged.
    /// </summary>
    private ScriptValue2 GetDisabled(HtmlLinkElement element)
    {
        return ToScriptValue(element.Disabled);
    }

    private void SetDisabled(HtmlLinkElement element, ScriptValue2 value)
    {
        // Convert.ChangeType works through IConvertible. A numeric 0 gives false and any other
        // number gives true. A string must read True or False, in any case, or FormatException is
        // thrown. Null throws InvalidCastException because bool is a value type.
        element.Disabled = (bool)Convert.ChangeType(value.AsObject(), typeof(bool));
    }

    private ScriptValue2 GetCharset(HtmlLinkElement element)
    {
        return ToScriptValue(element.Charset);
    }

    private void SetCharset(HtmlLinkElement element, ScriptValue2 value)
    {
        // When the target is string, a null script value passes through as null. Other
        // IConvertible values become text using the current culture, so a number such as 1.5 can
        // become 1,5 under some cultures.
        element.Charset = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetHref(HtmlLinkElement element)
    {
        return ToScriptValue(element.Href);
    }

    private void SetHref(HtmlLinkElement element, ScriptValue2 value)
    {
        // The converted text is assigned as it is; this binding does not check or normalise it.
        element.Href = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetHreflang(HtmlLinkElement element)
    {
        return ToScriptValue(element.Hreflang);
    }

    private void SetHreflang(HtmlLinkElement element, ScriptValue2 value)
    {
        element.Hreflang = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetMedia(HtmlLinkElement element)
    {
        return ToScriptValue(element.Media);
    }

    private void SetMedia(HtmlLinkElement element, ScriptValue2 value)
    {
        element.Media = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetRel(HtmlLinkElement element)
    {
        return ToScriptValue(element.Rel);
    }

    private void SetRel(HtmlLinkElement element, ScriptValue2 value)
    {
        element.Rel = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetRev(HtmlLinkElement element)
    {
        return ToScriptValue(element.Rev);
    }

    private void SetRev(HtmlLinkElement element, ScriptValue2 value)
    {
        element.Rev = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetTarget(HtmlLinkElement element)
    {
        return ToScriptValue(element.Target);
    }

    private void SetTarget(HtmlLinkElement element, ScriptValue2 value)
    {
        element.Target = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetType(HtmlLinkElement element)
    {
        return ToScriptValue(element.Type);
    }

    private void SetType(HtmlLinkElement element, ScriptValue2 value)
    {
        element.Type = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }
}

/// <summary>
/// Exposes one member of SvgFilterInputElement, the read-only In1. The builder receives a null
/// Action because no setter exists.
/// </summary>
internal sealed class FilterInputBinding : ElementBinding<SvgFilterInputElement>
{
    public FilterInputBinding(BindingContext context) : base(context)
    {
    }

    public override string ElementName
    {
        get { return StringTable.GetString(-880870433); }
    }

    public override string NamespaceUri
    {
        // This namespace entry differs from the one shared by the Html element bindings.
        get { return StringTable.GetString(-880875790); }
    }

    protected override void RegisterMembers(AttributeRegistry<SvgFilterInputElement>.Builder builder)
    {
        builder.AddProperty(StringTable.GetString(-880870361), MemberKind.ReadOnly, new Func<SvgFilterInputElement, ScriptValue2>(GetIn1), (Action<SvgFilterInputElement, ScriptValue2>)null);
    }

    /// <summary>
    /// Reads In1 once and returns null when it is absent; otherwise it wraps the reference with
    /// ValueConverter using this binding's context. Every reference-valued getter and method result
    /// in this file follows this same null-then-wrap shape.
    /// </summary>
    private ScriptValue2 GetIn1(SvgFilterInputElement element)
    {
        ElementReference reference = element.In1;
        if (reference == null)
        {
            return null;
        }
        return ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
}

internal sealed class PathSegBinding : ElementBinding<SvgPathSegment>
{
    /// <summary>
    /// Name entries for twenty path segment type constants. An entry's position in the array
    /// becomes the constant's numeric value, so reordering or inserting entries renumbers every
    /// constant after that point.
    /// </summary>
    private static readonly int[] PathSegTypeNameIds =
    {
        -880899455, -880899433, -880899201, -880899258, -880899295,
        -880899320, -880899309, -880899085, -880899117, -880899145,
        -880901013, -880901007, -880901049, -880901061, -880901089,
        -880900879, -880900909, -880900984, -880900767, -880900774
    };

    public PathSegBinding(BindingContext context) : base(context)
    {
    }

    /// <summary>
    /// This binding has no NamespaceUri override, so whatever ElementBinding provides applies;
    /// CollectionBinding and AnimatedValueBinding do the same.
    /// </summary>
    public override string ElementName
    {
        get { return StringTable.GetString(-880900055); }
    }

    protected override void RegisterMembers(AttributeRegistry<SvgPathSegment>.Builder builder)
    {
        for (int i = 0; i < PathSegTypeNameIds.Length; i++)
        {
            // The loop index is the registered value: the first entry gets 0 and the last gets 19.
            // CreateNumber receives an int here, whereas TextContentBinding passes doubles.
            builder.AddConstant(StringTable.GetString(PathSegTypeNameIds[i]), CreateNumber(i));
        }
        // Both properties are read-only and return the segment's own values. Nothing in this
        // binding compares those values with the constants registered above.
        builder.AddProperty(StringTable.GetString(-880900809), MemberKind.ReadOnly, new Func<SvgPathSegment, ScriptValue2>(GetPathSegType), (Action<SvgPathSegment, ScriptValue2>)null);
        builder.AddProperty(StringTable.GetString(-880900839), MemberKind.ReadOnly, new Func<SvgPathSegment, ScriptValue2>(GetPathSegTypeAsLetter), (Action<SvgPathSegment, ScriptValue2>)null);
    }

    private ScriptValue2 GetPathSegType(SvgPathSegment segment)
    {
        return ToScriptValue(segment.PathSegType);
    }

    private ScriptValue2 GetPathSegTypeAsLetter(SvgPathSegment segment)
    {
        return ToScriptValue(segment.PathSegTypeAsLetter);
    }
}

/// <summary>
/// Exposes four read-write properties of HtmlHrElement. NoShade is boolean, while Align, Size and
/// Width are strings, so a numeric width from script is stored as its text form.
/// </summary>
internal sealed class HrElementBinding : ElementBinding<HtmlHrElement>
{
    public HrElementBinding(BindingContext context) : base(context)
    {
    }

    public override string ElementName
    {
        get { return StringTable.GetString(-880879687); }
    }

    public override string NamespaceUri
    {
        get { return StringTable.GetString(-880878109); }
    }

    protected override void RegisterMembers(AttributeRegistry<HtmlHrElement>.Builder builder)
    {
        // Uses the same Align name entry as TableRowBinding.
        builder.AddProperty(StringTable.GetString(-880877989), MemberKind.ReadWrite, new Func<HtmlHrElement, ScriptValue2>(GetAlign), new Action<HtmlHrElement, ScriptValue2>(SetAlign));
        builder.AddProperty(StringTable.GetString(-880879731), MemberKind.ReadWrite, new Func<HtmlHrElement, ScriptValue2>(GetNoShade), new Action<HtmlHrElement, ScriptValue2>(SetNoShade));
        builder.AddProperty(StringTable.GetString(-881153289), MemberKind.ReadWrite, new Func<HtmlHrElement, ScriptValue2>(GetSize), new Action<HtmlHrElement, ScriptValue2>(SetSize));
        builder.AddProperty(StringTable.GetString(-881162750), MemberKind.ReadWrite, new Func<HtmlHrElement, ScriptValue2>(GetWidth), new Action<HtmlHrElement, ScriptValue2>(SetWidth));
    }

    private ScriptValue2 GetAlign(HtmlHrElement element)
    {
        return ToScriptValue(element.Align);
    }

    private void SetAlign(HtmlHrElement element, ScriptValue2 value)
    {
        element.Align = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetNoShade(HtmlHrElement element)
    {
        return ToScriptValue(element.NoShade);
    }

    private void SetNoShade(HtmlHrElement element, ScriptValue2 value)
    {
        element.NoShade = (bool)Convert.ChangeType(value.AsObject(), typeof(bool));
    }

    private ScriptValue2 GetSize(HtmlHrElement element)
    {
        return ToScriptValue(element.Size);
    }

    private void SetSize(HtmlHrElement element, ScriptValue2 value)
    {
        // Size is stored as a string even when script passes a number: Convert.ChangeType turns 3
        // into "3", and null stays null.
        element.Size = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetWidth(HtmlHrElement element)
    {
        return ToScriptValue(element.Width);
    }

    private void SetWidth(HtmlHrElement element, ScriptValue2 value)
    {
        element.Width = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }
}

/// <summary>
/// Exposes HtmlTableRowElement. RowIndex, SectionRowIndex and Cells are read-only, Align, BgColor,
/// Ch, ChOff and VAlign are read-write strings, and InsertCell and DeleteCell are script methods.
/// </summary>
internal sealed class TableRowBinding : ElementBinding<HtmlTableRowElement>
{
    public TableRowBinding(BindingContext context) : base(context)
    {
    }

    public override string ElementName
    {
        get { return StringTable.GetString(-880874101); }
    }

    public override string NamespaceUri
    {
        get { return StringTable.GetString(-880878109); }
    }

    protected override void RegisterMembers(AttributeRegistry<HtmlTableRowElement>.Builder builder)
    {
        builder.AddProperty(StringTable.GetString(-880874091), MemberKind.ReadOnly, new Func<HtmlTableRowElement, ScriptValue2>(GetRowIndex), (Action<HtmlTableRowElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.GetString(-880873886), MemberKind.ReadOnly, new Func<HtmlTableRowElement, ScriptValue2>(GetSectionRowIndex), (Action<HtmlTableRowElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.GetString(-880873912), MemberKind.ReadOnly, new Func<HtmlTableRowElement, ScriptValue2>(GetCells), (Action<HtmlTableRowElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.GetString(-880877989), MemberKind.ReadWrite, new Func<HtmlTableRowElement, ScriptValue2>(GetAlign), new Action<HtmlTableRowElement, ScriptValue2>(SetAlign));
        builder.AddProperty(StringTable.GetString(-880877726), MemberKind.ReadWrite, new Func<HtmlTableRowElement, ScriptValue2>(GetBgColor), new Action<HtmlTableRowElement, ScriptValue2>(SetBgColor));
        builder.AddProperty(StringTable.GetString(-881123144), MemberKind.ReadWrite, new Func<HtmlTableRowElement, ScriptValue2>(GetCh), new Action<HtmlTableRowElement, ScriptValue2>(SetCh));
        builder.AddProperty(StringTable.GetString(-880874488), MemberKind.ReadWrite, new Func<HtmlTableRowElement, ScriptValue2>(GetChOff), new Action<HtmlTableRowElement, ScriptValue2>(SetChOff));
        builder.AddProperty(StringTable.GetString(-881151343), MemberKind.ReadWrite, new Func<HtmlTableRowElement, ScriptValue2>(GetVAlign), new Action<HtmlTableRowElement, ScriptValue2>(SetVAlign));
        // InsertCell is registered with a Func, so its result goes back to script. DeleteCell uses
        // an Action, so this binding returns nothing for it.
        builder.AddMethod(StringTable.GetString(-880873916), new Func<HtmlTableRowElement, ScriptValue2[], ScriptValue2>(CallInsertCell));
        builder.AddMethod(StringTable.GetString(-880873897), new Action<HtmlTableRowElement, ScriptValue2[]>(CallDeleteCell));
    }

    private ScriptValue2 GetRowIndex(HtmlTableRowElement row)
    {
        return ToScriptValue(row.RowIndex);
    }

    private ScriptValue2 GetSectionRowIndex(HtmlTableRowElement row)
    {
        return ToScriptValue(row.SectionRowIndex);
    }

    /// <summary>
    /// Cells is a reference value, so it takes the null check and the ValueConverter wrap instead
    /// of going to ToScriptValue.
    /// </summary>
    private ScriptValue2 GetCells(HtmlTableRowElement row)
    {
        ElementReference cells = row.Cells;
        if (cells == null)
        {
            return null;
        }
        return ValueConverter.Create(cells, GetContext()).ToScriptValue();
    }

    private ScriptValue2 GetAlign(HtmlTableRowElement row)
    {
        return ToScriptValue(row.Align);
    }

    private void SetAlign(HtmlTableRowElement row, ScriptValue2 value)
    {
        row.Align = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetBgColor(HtmlTableRowElement row)
    {
        return ToScriptValue(row.BgColor);
    }

    private void SetBgColor(HtmlTableRowElement row, ScriptValue2 value)
    {
        row.BgColor = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetCh(HtmlTableRowElement row)
    {
        return ToScriptValue(row.Ch);
    }

    private void SetCh(HtmlTableRowElement row, ScriptValue2 value)
    {
        row.Ch = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetChOff(HtmlTableRowElement row)
    {
        return ToScriptValue(row.ChOff);
    }

    private void SetChOff(HtmlTableRowElement row, ScriptValue2 value)
    {
        row.ChOff = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetVAlign(HtmlTableRowElement row)
    {
        return ToScriptValue(row.VAlign);
    }

    private void SetVAlign(HtmlTableRowElement row, ScriptValue2 value)
    {
        row.VAlign = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 CallInsertCell(HtmlTableRowElement row, ScriptValue2[] args)
    {
        // Only the first argument is read, and an empty args array throws IndexOutOfRangeException
        // before InsertCell runs. The value comes from GetValue rather than the AsObject used by
        // the setters. Converting to int rounds half to even, so 2.5 gives 2 and 3.5 gives 4, and
        // a value outside the int range throws OverflowException.
        int index = (int)Convert.ChangeType(args[0].GetValue(), typeof(int));
        ElementReference cell = row.InsertCell(index);
        if (cell == null)
        {
            return null;
        }
        return ValueConverter.Create(cell, GetContext()).ToScriptValue();
    }

    private void CallDeleteCell(HtmlTableRowElement row, ScriptValue2[] args)
    {
        // Uses the same index conversion as CallInsertCell. The converted index goes to DeleteCell
        // with no range check in this binding.
        int index = (int)Convert.ChangeType(args[0].GetValue(), typeof(int));
        row.DeleteCell(index);
    }
}

/// <summary>
/// Exposes HtmlOptionElement. Form, Text and Index are read-only, and DefaultSelected, Disabled,
/// Label, Selected and Value are read-write.
/// </summary>
internal sealed class OptionElementBinding : ElementBinding<HtmlOptionElement>
{
    public OptionElementBinding(BindingContext context) : base(context)
    {
    }

    public override string ElementName
    {
        get { return StringTable.GetString(-880880944); }
    }

    public override string NamespaceUri
    {
        get { return StringTable.GetString(-880878109); }
    }

    protected override void RegisterMembers(AttributeRegistry<HtmlOptionElement>.Builder builder)
    {
        // Uses the same Form name entry as ButtonElementBinding, and both wrap the form reference
        // the same way.
        builder.AddProperty(StringTable.GetString(-880877740), MemberKind.ReadOnly, new Func<HtmlOptionElement, ScriptValue2>(GetForm), (Action<HtmlOptionElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.GetString(-880880968), MemberKind.ReadWrite, new Func<HtmlOptionElement, ScriptValue2>(GetDefaultSelected), new Action<HtmlOptionElement, ScriptValue2>(SetDefaultSelected));
        builder.AddProperty(StringTable.GetString(-881072173), MemberKind.ReadOnly, new Func<HtmlOptionElement, ScriptValue2>(GetText), (Action<HtmlOptionElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.GetString(-881139986), MemberKind.ReadOnly, new Func<HtmlOptionElement, ScriptValue2>(GetIndex), (Action<HtmlOptionElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.GetString(-880877791), MemberKind.ReadWrite, new Func<HtmlOptionElement, ScriptValue2>(GetDisabled), new Action<HtmlOptionElement, ScriptValue2>(SetDisabled));
        builder.AddProperty(StringTable.GetString(-880880956), MemberKind.ReadWrite, new Func<HtmlOptionElement, ScriptValue2>(GetLabel), new Action<HtmlOptionElement, ScriptValue2>(SetLabel));
        builder.AddProperty(StringTable.GetString(-880881010), MemberKind.ReadWrite, new Func<HtmlOptionElement, ScriptValue2>(GetSelected), new Action<HtmlOptionElement, ScriptValue2>(SetSelected));
        builder.AddProperty(StringTable.GetString(-881143530), MemberKind.ReadWrite, new Func<HtmlOptionElement, ScriptValue2>(GetValue), new Action<HtmlOptionElement, ScriptValue2>(SetValue));
    }

    private ScriptValue2 GetForm(HtmlOptionElement option)
    {
        ElementReference form = option.Form;
        if (form == null)
        {
            return null;
        }
        return ValueConverter.Create(form, GetContext()).ToScriptValue();
    }

    private ScriptValue2 GetDefaultSelected(HtmlOptionElement option)
    {
        return ToScriptValue(option.DefaultSelected);
    }

    private void SetDefaultSelected(HtmlOptionElement option, ScriptValue2 value)
    {
        // DefaultSelected has its own setter. Assigning it here leaves Selected untouched in this
        // binding, and the reverse holds for SetSelected.
        option.DefaultSelected = (bool)Convert.ChangeType(value.AsObject(), typeof(bool));
    }

    private ScriptValue2 GetText(HtmlOptionElement option)
    {
        return ToScriptValue(option.Text);
    }

    /// <summary>
    /// Index is exposed read-only, so no setter exists for it.
    /// </summary>
    private ScriptValue2 GetIndex(HtmlOptionElement option)
    {
        return ToScriptValue(option.Index);
    }

    private ScriptValue2 GetDisabled(HtmlOptionElement option)
    {
        return ToScriptValue(option.Disabled);
    }

    private void SetDisabled(HtmlOptionElement option, ScriptValue2 value)
    {
        option.Disabled = (bool)Convert.ChangeType(value.AsObject(), typeof(bool));
    }

    private ScriptValue2 GetLabel(HtmlOptionElement option)
    {
        return ToScriptValue(option.Label);
    }

    private void SetLabel(HtmlOptionElement option, ScriptValue2 value)
    {
        option.Label = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetSelected(HtmlOptionElement option)
    {
        return ToScriptValue(option.Selected);
    }

    private void SetSelected(HtmlOptionElement option, ScriptValue2 value)
    {
        option.Selected = (bool)Convert.ChangeType(value.AsObject(), typeof(bool));
    }

    private ScriptValue2 GetValue(HtmlOptionElement option)
    {
        return ToScriptValue(option.Value);
    }

    private void SetValue(HtmlOptionElement option, ScriptValue2 value)
    {
        option.Value = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }
}

/// <summary>
/// Exposes HtmlButtonElement. Form is read-only, and AccessKey, Disabled, Name, TabIndex, Type and
/// Value are read-write.
/// </summary>
internal sealed class ButtonElementBinding : ElementBinding<HtmlButtonElement>
{
    public ButtonElementBinding(BindingContext context) : base(context)
    {
    }

    public override string ElementName
    {
        get { return StringTable.GetString(-880877748); }
    }

    public override string NamespaceUri
    {
        get { return StringTable.GetString(-880878109); }
    }

    protected override void RegisterMembers(AttributeRegistry<HtmlButtonElement>.Builder builder)
    {
        builder.AddProperty(StringTable.GetString(-880877740), MemberKind.ReadOnly, new Func<HtmlButtonElement, ScriptValue2>(GetForm), (Action<HtmlButtonElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.GetString(-880878115), MemberKind.ReadWrite, new Func<HtmlButtonElement, ScriptValue2>(GetAccessKey), new Action<HtmlButtonElement, ScriptValue2>(SetAccessKey));
        builder.AddProperty(StringTable.GetString(-880877791), MemberKind.ReadWrite, new Func<HtmlButtonElement, ScriptValue2>(GetDisabled), new Action<HtmlButtonElement, ScriptValue2>(SetDisabled));
        builder.AddProperty(StringTable.GetString(-881142247), MemberKind.ReadWrite, new Func<HtmlButtonElement, ScriptValue2>(GetName), new Action<HtmlButtonElement, ScriptValue2>(SetName));
        builder.AddProperty(StringTable.GetString(-880878179), MemberKind.ReadWrite, new Func<HtmlButtonElement, ScriptValue2>(GetTabIndex), new Action<HtmlButtonElement, ScriptValue2>(SetTabIndex));
        // Type and Value use the same name entries as LinkElementBinding's Type and
        // OptionElementBinding's Value.
        builder.AddProperty(StringTable.GetString(-881136263), MemberKind.ReadWrite, new Func<HtmlButtonElement, ScriptValue2>(GetType), new Action<HtmlButtonElement, ScriptValue2>(SetType));
        builder.AddProperty(StringTable.GetString(-881143530), MemberKind.ReadWrite, new Func<HtmlButtonElement, ScriptValue2>(GetValue), new Action<HtmlButtonElement, ScriptValue2>(SetValue));
    }

    private ScriptValue2 GetForm(HtmlButtonElement button)
    {
        ElementReference form = button.Form;
        if (form == null)
        {
            return null;
        }
        return ValueConverter.Create(form, GetContext()).ToScriptValue();
    }

    private ScriptValue2 GetAccessKey(HtmlButtonElement button)
    {
        return ToScriptValue(button.AccessKey);
    }

    private void SetAccessKey(HtmlButtonElement button, ScriptValue2 value)
    {
        button.AccessKey = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetDisabled(HtmlButtonElement button)
    {
        return ToScriptValue(button.Disabled);
    }

    private void SetDisabled(HtmlButtonElement button, ScriptValue2 value)
    {
        button.Disabled = (bool)Convert.ChangeType(value.AsObject(), typeof(bool));
    }

    private ScriptValue2 GetName(HtmlButtonElement button)
    {
        return ToScriptValue(button.Name);
    }

    private void SetName(HtmlButtonElement button, ScriptValue2 value)
    {
        button.Name = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetTabIndex(HtmlButtonElement button)
    {
        return ToScriptValue(button.TabIndex);
    }

    private void SetTabIndex(HtmlButtonElement button, ScriptValue2 value)
    {
        // TabIndex is the only setter in this file that converts to int. A script 4.0 becomes 4,
        // 1.5 rounds to 2 and 2.5 also gives 2 under half-to-even rounding, and null throws
        // InvalidCastException.
        button.TabIndex = (int)Convert.ChangeType(value.AsObject(), typeof(int));
    }

    private ScriptValue2 GetType(HtmlButtonElement button)
    {
        return ToScriptValue(button.Type);
    }

    private void SetType(HtmlButtonElement button, ScriptValue2 value)
    {
        button.Type = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }

    private ScriptValue2 GetValue(HtmlButtonElement button)
    {
        return ToScriptValue(button.Value);
    }

    private void SetValue(HtmlButtonElement button, ScriptValue2 value)
    {
        button.Value = (string)Convert.ChangeType(value.AsObject(), typeof(string));
    }
}

/// <summary>
/// Exposes ErrorInfo with five read-only properties and one script method bound to an empty
/// callback. It also overrides CreateInstance to build new ErrorInfo objects.
/// </summary>
internal sealed class ErrorInfoBinding : ElementBinding<ErrorInfo>
{
    public ErrorInfoBinding(BindingContext context) : base(context)
    {
    }

    public override string ElementName
    {
        get { return StringTable.GetString(-880884950); }
    }

    public override string NamespaceUri
    {
        get { return StringTable.GetString(-880884931); }
    }

    protected override void RegisterMembers(AttributeRegistry<ErrorInfo>.Builder builder)
    {
        // None of these five registrations supplies a setter, so script cannot assign Message,
        // FileName, LineNo, ColNo or Error through this binding.
        builder.AddProperty(StringTable.GetString(-880884983), MemberKind.ReadOnly, new Func<ErrorInfo, ScriptValue2>(GetMessage), (Action<ErrorInfo, ScriptValue2>)null);
        builder.AddProperty(StringTable.GetString(-880884985), MemberKind.ReadOnly, new Func<ErrorInfo, ScriptValue2>(GetFileName), (Action<ErrorInfo, ScriptValue2>)null);
        builder.AddProperty(StringTable.GetString(-880884972), MemberKind.ReadOnly, new Func<ErrorInfo, ScriptValue2>(GetLineNo), (Action<ErrorInfo, ScriptValue2>)null);
        builder.AddProperty(StringTable.GetString(-880884765), MemberKind.ReadOnly, new Func<ErrorInfo, ScriptValue2>(GetColNo), (Action<ErrorInfo, ScriptValue2>)null);
        builder.AddProperty(StringTable.GetString(-880884737), MemberKind.ReadOnly, new Func<ErrorInfo, ScriptValue2>(GetError), (Action<ErrorInfo, ScriptValue2>)null);
        builder.AddMethod(StringTable.GetString(-880884789), new Action<ErrorInfo, ScriptValue2[]>(DoNothing));
    }

    private ScriptValue2 GetMessage(ErrorInfo info)
    {
        return ToScriptValue(info.Message);
    }

    private ScriptValue2 GetFileName(ErrorInfo info)
    {
        return ToScriptValue(info.FileName);
    }

    private ScriptValue2 GetLineNo(ErrorInfo info)
    {
        return ToScriptValue(info.LineNo);
    }

    private ScriptValue2 GetColNo(ErrorInfo info)
    {
        return ToScriptValue(info.ColNo);
    }

    private ScriptValue2 GetError(ErrorInfo info)
    {
        return ToScriptValue(info.Error);
    }

    protected override ScriptValue2 CreateInstance(ScriptValue2[] args)
    {
        if (args.Length != 0)
        {
            string message = (string)args[0].GetValue();
        }
        // Builds the new ErrorInfo from a fresh ErrorInfo.Settings and wraps it with
        // ValueConverter like any other reference, so the caller gets a script value for that new
        // object.
        ElementReference created = new ErrorInfo(new ErrorInfo.Settings());
        return ValueConverter.Create(created, GetContext()).ToScriptValue();
    }

    /// <summary>
    /// The body is empty, so calling this script method changes nothing, and because it is
    /// registered as an Action no value is returned.
    /// </summary>
    private void DoNothing(ErrorInfo info, ScriptValue2[] args)
    {
    }
}

/// <summary>
/// Exposes NamedItemCollection: a read-only Length, an Item method that looks up by index, and get,
/// set and remove methods in plain and namespace-aware forms. InitializeTarget also attaches an
/// indexer.
/// </summary>
internal sealed class CollectionBinding : ElementBinding<NamedItemCollection>
{
    public CollectionBinding(BindingContext context) : base(context)
    {
    }

    public override string ElementName
    {
        get { return StringTable.GetString(-880873631); }
    }

    protected override void RegisterMembers(AttributeRegistry<NamedItemCollection>.Builder builder)
    {
        builder.AddProperty(StringTable.GetString(-881156714), MemberKind.ReadOnly, new Func<NamedItemCollection, ScriptValue2>(GetLength), (Action<NamedItemCollection, ScriptValue2>)null);
        builder.AddMethod(StringTable.GetString(-881073031), new Func<NamedItemCollection, ScriptValue2[], ScriptValue2>(CallItem));
        builder.AddMethod(StringTable.GetString(-880873614), new Func<NamedItemCollection, ScriptValue2[], ScriptValue2>(CallGetNamedItem));
        builder.AddMethod(StringTable.GetString(-880873657), new Func<NamedItemCollection, ScriptValue2[], ScriptValue2>(CallGetNamedItemNS));
        builder.AddMethod(StringTable.GetString(-880873686), new Func<NamedItemCollection, ScriptValue2[], ScriptValue2>(CallSetNamedItem));
        builder.AddMethod(StringTable.GetString(-880873665), new Func<NamedItemCollection, ScriptValue2[], ScriptValue2>(CallSetNamedItemNS));
        builder.AddMethod(StringTable.GetString(-880873726), new Func<NamedItemCollection, ScriptValue2[], ScriptValue2>(CallRemoveNamedItem));
        builder.AddMethod(StringTable.GetString(-880873496), new Func<NamedItemCollection, ScriptValue2[], ScriptValue2>(CallRemoveNamedItemNS));
    }

    private ScriptValue2 GetLength(NamedItemCollection collection)
    {
        return ToScriptValue(collection.Length);
    }

    private ScriptValue2 CallGetNamedItem(NamedItemCollection collection, ScriptValue2[] args)
    {
        // The name is cast directly instead of going through Convert.ChangeType. A non-string
        // argument therefore throws InvalidCastException, while null passes on to GetNamedItem.
        string name = (string)args[0].GetValue();
        ElementReference item = collection.GetNamedItem(name);
        if (item == null)
        {
            return null;
        }
        return ValueConverter.Create(item, GetContext()).ToScriptValue();
    }

    private ScriptValue2 CallGetNamedItemNS(NamedItemCollection collection, ScriptValue2[] args)
    {
        string namespaceUri = (string)args[0].GetValue();
        // The namespace-aware methods read two arguments in order, namespace URI first and then
        // local name. Passing fewer than two throws IndexOutOfRangeException.
        string localName = (string)args[1].GetValue();
        ElementReference item = collection.GetNamedItemNS(namespaceUri, localName);
        if (item == null)
        {
            return null;
        }
        return ValueConverter.Create(item, GetContext()).ToScriptValue();
    }

    private ScriptValue2 CallSetNamedItem(NamedItemCollection collection, ScriptValue2[] args)
    {
        // The first argument must already hold a QualifiedName, because the direct cast throws
        // InvalidCastException for any other type. The reference SetNamedItem returns, if any, is
        // wrapped like the lookup results.
        QualifiedName attribute = (QualifiedName)args[0].GetValue();
        ElementReference item = collection.SetNamedItem(attribute);
        if (item == null)
        {
            return null;
        }
        return ValueConverter.Create(item, GetContext()).ToScriptValue();
    }

    private ScriptValue2 CallSetNamedItemNS(NamedItemCollection collection, ScriptValue2[] args)
    {
        QualifiedName attribute = (QualifiedName)args[0].GetValue();
        ElementReference item = collection.SetNamedItemNS(attribute);
        if (item == null)
        {
            return null;
        }
        return ValueConverter.Create(item, GetContext()).ToScriptValue();
    }

    private ScriptValue2 CallRemoveNamedItem(NamedItemCollection collection, ScriptValue2[] args)
    {
        string name = (string)args[0].GetValue();
        ElementReference item = collection.RemoveNamedItem(name);
        if (item == null)
        {
            return null;
        }
        return ValueConverter.Create(item, GetContext()).ToScriptValue();
    }

    private ScriptValue2 CallRemoveNamedItemNS(NamedItemCollection collection, ScriptValue2[] args)
    {
        string namespaceUri = (string)args[0].GetValue();
        string localName = (string)args[1].GetValue();
        ElementReference item = collection.RemoveNamedItemNS(namespaceUri, localName);
        if (item == null)
        {
            return null;
        }
        return ValueConverter.Create(item, GetContext()).ToScriptValue();
    }

    private ScriptValue2 CallItem(NamedItemCollection collection, ScriptValue2[] args)
    {
        // Unlike the name-based methods, the index goes through Convert.ChangeType, so a numeric
        // argument such as 1.0 becomes 1.
        int index = (int)Convert.ChangeType(args[0].GetValue(), typeof(int));
        ElementReference item = collection[index];
        if (item == null)
        {
            return null;
        }
        return ValueConverter.Create(item, GetContext()).ToScriptValue();
    }

    protected override void InitializeTarget(ScriptValue2 target)
    {
        // Base initialization runs first. Afterwards, an indexer created by the context's
        // MethodBinder service, with type arguments NamedItemCollection and QualifiedName, is set
        // on the target.
        base.InitializeTarget(target);
        target.SetIndexer(GetContext().GetService<MethodBinder>().CreateIndexer<NamedItemCollection, QualifiedName>());
    }
}

/// <summary>
/// Exposes SvgTextContentElement with three numeric constants, read-only TextLength and
/// LengthAdjust references, and two methods that report a character count and a computed length.
/// </summary>
internal sealed class TextContentBinding : ElementBinding<SvgTextContentElement>
{
    public TextContentBinding(BindingContext context) : base(context)
    {
    }

    public override string ElementName
    {
        get { return StringTable.GetString(-880894883); }
    }

    public override string NamespaceUri
    {
        get { return StringTable.GetString(-880874744); }
    }

    protected override void RegisterMembers(AttributeRegistry<SvgTextContentElement>.Builder builder)
    {
        // The three constants are given as the doubles 0, 1 and 2. This binding never relates them
        // to the element's LengthAdjust value.
        builder.AddConstant(StringTable.GetString(-880894919), CreateNumber(0d));
        builder.AddConstant(StringTable.GetString(-880894974), CreateNumber(1d));
        builder.AddConstant(StringTable.GetString(-880894737), CreateNumber(2d));
        builder.AddProperty(StringTable.GetString(-880894781), MemberKind.ReadOnly, new Func<SvgTextContentElement, ScriptValue2>(GetTextLength), (Action<SvgTextContentElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.GetString(-880894766), MemberKind.ReadOnly, new Func<SvgTextContentElement, ScriptValue2>(GetLengthAdjust), (Action<SvgTextContentElement, ScriptValue2>)null);
        builder.AddMethod(StringTable.GetString(-880894809), new Func<SvgTextContentElement, ScriptValue2[], ScriptValue2>(CallGetNumberOfChars));
        builder.AddMethod(StringTable.GetString(-880894836), new Func<SvgTextContentElement, ScriptValue2[], ScriptValue2>(CallGetComputedTextLength));
    }

    private ScriptValue2 GetTextLength(SvgTextContentElement element)
    {
        ElementReference textLength = element.TextLength;
        if (textLength == null)
        {
            return null;
        }
        return ValueConverter.Create(textLength, GetContext()).ToScriptValue();
    }

    private ScriptValue2 GetLengthAdjust(SvgTextContentElement element)
    {
        ElementReference lengthAdjust = element.LengthAdjust;
        if (lengthAdjust == null)
        {
            return null;
        }
        return ValueConverter.Create(lengthAdjust, GetContext()).ToScriptValue();
    }

    private ScriptValue2 CallGetNumberOfChars(SvgTextContentElement element, ScriptValue2[] args)
    {
        // The args array is not read, so any script arguments are ignored. The long count is
        // passed straight to ToScriptValue.
        long count = element.GetNumberOfChars();
        return ToScriptValue(count);
    }

    private ScriptValue2 CallGetComputedTextLength(SvgTextContentElement element, ScriptValue2[] args)
    {
        // This method also ignores its arguments, and the float result goes to ToScriptValue
        // unchanged.
        float length = element.GetComputedTextLength();
        return ToScriptValue(length);
    }
}

/// <summary>
/// Exposes SvgAnimatedValue with a read-write BaseVal and a read-only AnimVal. Both are returned as
/// wrapped references, or null when absent.
/// </summary>
internal sealed class AnimatedValueBinding : ElementBinding<SvgAnimatedValue>
{
    public AnimatedValueBinding(BindingContext context) : base(context)
    {
    }

    public override string ElementName
    {
        get { return StringTable.GetString(-880876270); }
    }

    protected override void RegisterMembers(AttributeRegistry<SvgAnimatedValue>.Builder builder)
    {
        builder.AddProperty(StringTable.GetString(-880876167), MemberKind.ReadWrite, new Func<SvgAnimatedValue, ScriptValue2>(GetBaseVal), new Action<SvgAnimatedValue, ScriptValue2>(SetBaseVal));
        // AnimVal has no setter, so script can write only through BaseVal.
        builder.AddProperty(StringTable.GetString(-880876169), MemberKind.ReadOnly, new Func<SvgAnimatedValue, ScriptValue2>(GetAnimVal), (Action<SvgAnimatedValue, ScriptValue2>)null);
    }

    private ScriptValue2 GetBaseVal(SvgAnimatedValue animated)
    {
        ElementReference baseValue = animated.BaseVal;
        if (baseValue == null)
        {
            return null;
        }
        return ValueConverter.Create(baseValue, GetContext()).ToScriptValue();
    }

    private void SetBaseVal(SvgAnimatedValue animated, ScriptValue2 value)
    {
        // Unlike the other setters, this one casts GetValue() straight to SvgValue instead of
        // using Convert.ChangeType. A value of any other type throws InvalidCastException, and
        // null assigns null.
        animated.BaseVal = (SvgValue)value.GetValue();
    }

    private ScriptValue2 GetAnimVal(SvgAnimatedValue animated)
    {
        ElementReference animValue = animated.AnimVal;
        if (animValue == null)
        {
            return null;
        }
        return ValueConverter.Create(animValue, GetContext()).ToScriptValue();
    }
}
