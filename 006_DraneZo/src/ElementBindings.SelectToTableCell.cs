/*
 * Registers the property and function bindings that expose members of form controls, style
 * elements and table cells through builders. Each Bind method names its entry with a decoded
 * string and picks a value column that matches the member's type (int, string, or
 * MessageSchema.gxty for the bool). It then attaches getter and setter delegates. Most delegates
 * are built on first use and stored in fields, so later calls pass the builder the same delegate
 * objects. BindTableCell builds the table-cell node: it sets the node's type and parent, then
 * passes each cell binder to the node builder in a fixed order.
 */
using System;

internal sealed partial class ElementBindings : IEntryAcceptor {
    private sealed partial class BindingHandlers {
        /// <summary>
        /// Binds TabIndex as an int property. Both accessors are inline lambdas rather than calls
        /// through Instance.
        /// </summary>
        internal void BindTabIndex(PropertyDefinition.Builder2 builder) {
            // The name and the value column are set on the builder before the accessors are
            // attached.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461566)).WithValue(MessageSchema.IntColumn);
            // The ?? assignment creates the lambda only while the ayks field is still null. After
            // that, the stored delegate is reused on every call.
            Func<FormControl, int> getter = ayks ?? (ayks = control => control.TabIndex);
            Action<FormControl, int> setter = TabIndexSetter ?? (TabIndexSetter = (control, value) => control.TabIndex = value);
            property.WithAccessors(getter, setter);
        }

        /// <summary>
        /// Binds a function rather than a property. It is named by a decoded string and takes two
        /// rules before the handler is attached.
        /// </summary>
        internal void BindDualStyle(FunctionBinding.Builder2 builder) {
            // Both rules use SharedKeys.hayw and false and differ only in their decoded names.
            // BindTableCell also uses SharedKeys.hayw, as the parent of the table-cell node.
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580571993))
                                                       .AddRule(StringDecoder2.GetString(1580596839), SharedKeys.hayw, false)
                                                       .AddRule(StringDecoder2.GetString(1580674625), SharedKeys.hayw, false);
            // The handler is a method group on Instance, cached in DualStyleApplier. Its signature
            // takes the control plus two DomElement arguments.
            Action<FormControl, DomElement, DomElement> handler = DualStyleApplier ?? (DualStyleApplier = Instance.ApplyDualStyle);
            function.WithHandler(handler);
        }

        /// <summary>
        /// Passes both elements unchanged and in the order received to the control's fksx. Any
        /// ordering between the two rules and the two arguments rests on that order.
        /// </summary>
        internal void ApplyDualStyle(FormControl control, DomElement first, DomElement second) {
            control.fksx(first, second);
        }

        /// <summary>
        /// Binds a named function with no rules. Its cached handler receives only the control and
        /// calls fksz on it.
        /// </summary>
        internal void BindRefresh(FunctionBinding.Builder2 builder) {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580435360));
            Action<FormControl> handler = RefreshAction ?? (RefreshAction = control => control.fksz());
            function.WithHandler(handler);
        }

        /// <summary>
        /// Forwards directly to fkta on the control and adds nothing else.
        /// </summary>
        internal void Apply(FormControl control) {
            control.fkta();
        }

        /// <summary>
        /// Reads Disabled straight from the style element, with no conversion.
        /// </summary>
        internal bool GetDisabled(StyleElement style) {
            return style.Disabled;
        }

        internal void SetDisabled(StyleElement style, bool value) {
            style.Disabled = value;
        }

        /// <summary>
        /// Binds the style element's Media as a string property. The getter and setter go through
        /// Instance and are cached in MediaGetter and ayli.
        /// </summary>
        internal void BindMedia(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438140)).WithValue(MessageSchema.StringColumn);
            Func<StyleElement, string> getter = MediaGetter ?? (MediaGetter = Instance.GetMedia);
            Action<StyleElement, string> setter = ayli ?? (ayli = Instance.SetMedia);
            property.WithAccessors(getter, setter);
        }

        /// <summary>
        /// Returns Media as stored; a null value is passed through unchanged.
        /// </summary>
        internal string GetMedia(StyleElement style) {
            return style.Media;
        }

        internal void SetMedia(StyleElement style, string value) {
            style.Media = value;
        }

        /// <summary>
        /// Binds Type as a string property. The getter is an inline lambda, while the setter goes
        /// through Instance.SetType; both are cached in their own fields.
        /// </summary>
        internal void BindType(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.StringColumn);
            Func<StyleElement, string> getter = aylk ?? (aylk = style => style.Type);
            Action<StyleElement, string> setter = ayll ?? (ayll = Instance.SetType);
            property.WithAccessors(getter, setter);
        }

        internal void SetType(StyleElement style, string value) {
            style.Type = value;
        }

        /// <summary>
        /// Caption Align accessors read and write the caption's Align member directly.
        /// </summary>
        internal string GetCaptionAlign(TableCaptionElement caption) {
            return caption.Align;
        }

        internal void SetCaptionAlign(TableCaptionElement caption, string value) {
            caption.Align = value;
        }

        /// <summary>
        /// Builds the table-cell node as TableCellElement2 with 10 passed to SetType as given. Its
        /// parent is SharedKeys.hayw, and the cell's property binders are added one by one in the
        /// listed order.
        /// </summary>
        internal void BindTableCell(NodeDefinition.Builder2 builder) {
            builder.SetType<TableCellElement2>(10).WithParent(SharedKeys.hayw)
                   .AddNrqItem(aylt ?? (aylt = Instance.BindCellIndex))
                   .AddNrqItem(AbbrBinder ?? (AbbrBinder = item => {
                       // The Abbr binder is written inline. The getter goes through
                       // Instance.GetAbbr, while the setter is a lambda that assigns Abbr
                       // directly.
                       PropertyDefinition.Builder2 property = item.WithName(StringDecoder2.GetString(1580484672)).WithValue(MessageSchema.StringColumn);
                       Func<TableCellElement2, string> getter = AbbrGetter ?? (AbbrGetter = Instance.GetAbbr);
                       Action<TableCellElement2, string> setter = AbbrSetter ?? (AbbrSetter = (cell, value) => cell.Abbr = value);
                       property.WithAccessors(getter, setter);
                   }))
                   .AddNrqItem(AlignBinder ?? (AlignBinder = Instance.BindAlign))
                   .AddNrqItem(AxisBinder ?? (AxisBinder = Instance.BindAxis))
                   .AddNrqItem(BgColorBinder ?? (BgColorBinder = Instance.BindBgColor))
                   .AddNrqItem(aymi ?? (aymi = Instance.BindCh))
                   .AddNrqItem(ayml ?? (ayml = Instance.BindChOff))
                   .AddNrqItem(aymo ?? (aymo = Instance.BindColSpan))
                   .AddNrqItem(new Action<PropertyDefinition.Builder2>(item => {
                       // Unlike the other items, this Headers binder is wrapped in a new Action on
                       // each BindTableCell call instead of being cached in a field. The getter
                       // and setter inside it are still cached.
                       PropertyDefinition.Builder2 property = item.WithName(StringDecoder2.GetString(1580446431)).WithValue(MessageSchema.StringColumn);
                       Func<TableCellElement2, string> getter = aymp ?? (aymp = Instance.GetHeaders);
                       Action<TableCellElement2, string> setter = HeadersSetter ?? (HeadersSetter = Instance.SetHeaders);
                       property.WithAccessors(getter, setter);
                   }))
                   .AddNrqItem(aymu ?? (aymu = Instance.BindHeight))
                   .AddNrqItem(NoWrapBinder ?? (NoWrapBinder = Instance.BindNoWrap))
                   .AddNrqItem(ayna ?? (ayna = Instance.BindRowSpan))
                   .AddNrqItem(aynd ?? (aynd = Instance.BindScope))
                   .AddNrqItem(ayng ?? (ayng = Instance.BindVAlign))
                   .AddNrqItem(WidthBinder ?? (WidthBinder = Instance.BindWidth));
        }

        /// <summary>
        /// CellIndex is registered with WithGetter only, so this property has no setter. Writes
        /// through the binding have no member to reach.
        /// </summary>
        internal void BindCellIndex(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580460443)).WithValue(MessageSchema.IntColumn);
            Func<TableCellElement2, int> getter = ayls ?? (ayls = Instance.GetCellIndex);
            property.WithGetter(getter);
        }

        /// <summary>
        /// Returns the cell's CellIndex, the one value the CellIndex property exposes.
        /// </summary>
        internal int GetCellIndex(TableCellElement2 cell) {
            return cell.CellIndex;
        }

        internal string GetAbbr(TableCellElement2 cell) {
            return cell.Abbr;
        }

        /// <summary>
        /// Binds the cell's Align as a string property. It uses the cached AlignGetter2 and ayly
        /// delegates, which wrap GetAlign and SetAlign.
        /// </summary>
        internal void BindAlign(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580689161)).WithValue(MessageSchema.StringColumn);
            Func<TableCellElement2, string> getter = AlignGetter2 ?? (AlignGetter2 = Instance.GetAlign);
            Action<TableCellElement2, string> setter = ayly ?? (ayly = Instance.SetAlign);
            property.WithAccessors(getter, setter);
        }

        internal string GetAlign(TableCellElement2 cell) {
            return cell.Align;
        }

        internal void SetAlign(TableCellElement2 cell, string value) {
            cell.Align = value;
        }

        /// <summary>
        /// Binds Axis as a string. The getter and setter are cached in ayma and aymb after first
        /// use.
        /// </summary>
        internal void BindAxis(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580460459)).WithValue(MessageSchema.StringColumn);
            Func<TableCellElement2, string> getter = ayma ?? (ayma = Instance.GetAxis);
            Action<TableCellElement2, string> setter = aymb ?? (aymb = Instance.SetAxis);
            property.WithAccessors(getter, setter);
        }

        internal string GetAxis(TableCellElement2 cell) {
            return cell.Axis;
        }

        internal void SetAxis(TableCellElement2 cell, string value) {
            cell.Axis = value;
        }

        /// <summary>
        /// Binds BgColor as a string. The getter is an inline lambda, and the setter goes through
        /// Instance.SetBgColor.
        /// </summary>
        internal void BindBgColor(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461151)).WithValue(MessageSchema.StringColumn);
            Func<TableCellElement2, string> getter = aymd ?? (aymd = cell => cell.BgColor);
            Action<TableCellElement2, string> setter = ayme ?? (ayme = Instance.SetBgColor);
            property.WithAccessors(getter, setter);
        }

        internal void SetBgColor(TableCellElement2 cell, string value) {
            cell.BgColor = value;
        }

        /// <summary>
        /// Binds Ch as a string. It uses GetCh and SetCh, cached in aymg and ChSetter.
        /// </summary>
        internal void BindCh(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580605910)).WithValue(MessageSchema.StringColumn);
            Func<TableCellElement2, string> getter = aymg ?? (aymg = Instance.GetCh);
            Action<TableCellElement2, string> setter = ChSetter ?? (ChSetter = Instance.SetCh);
            property.WithAccessors(getter, setter);
        }

        internal string GetCh(TableCellElement2 cell) {
            return cell.Ch;
        }

        internal void SetCh(TableCellElement2 cell, string value) {
            cell.Ch = value;
        }

        /// <summary>
        /// Binds ChOff as a string. It uses GetChOff and SetChOff, cached in ChOffGetter and
        /// ChOffSetter.
        /// </summary>
        internal void BindChOff(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580460476)).WithValue(MessageSchema.StringColumn);
            Func<TableCellElement2, string> getter = ChOffGetter ?? (ChOffGetter = Instance.GetChOff);
            Action<TableCellElement2, string> setter = ChOffSetter ?? (ChOffSetter = Instance.SetChOff);
            property.WithAccessors(getter, setter);
        }

        internal string GetChOff(TableCellElement2 cell) {
            return cell.ChOff;
        }

        internal void SetChOff(TableCellElement2 cell, string value) {
            cell.ChOff = value;
        }

        /// <summary>
        /// ColSpan uses the int column, and its getter is an inline lambda. Any integer the setter
        /// receives is assigned to the cell without a range check here.
        /// </summary>
        internal void BindColSpan(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580460464)).WithValue(MessageSchema.IntColumn);
            Func<TableCellElement2, int> getter = aymm ?? (aymm = cell => cell.ColSpan);
            Action<TableCellElement2, int> setter = aymn ?? (aymn = Instance.SetColSpan);
            property.WithAccessors(getter, setter);
        }

        internal void SetColSpan(TableCellElement2 cell, int value) {
            cell.ColSpan = value;
        }

        /// <summary>
        /// Headers accessors are used only by the inline binder inside BindTableCell.
        /// </summary>
        internal string GetHeaders(TableCellElement2 cell) {
            return cell.Headers;
        }

        internal void SetHeaders(TableCellElement2 cell, string value) {
            cell.Headers = value;
        }

        /// <summary>
        /// Height is bound as a string rather than an int, so values pass through as text without
        /// numeric parsing here.
        /// </summary>
        internal void BindHeight(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580725828)).WithValue(MessageSchema.StringColumn);
            Func<TableCellElement2, string> getter = ayms ?? (ayms = Instance.GetHeight);
            Action<TableCellElement2, string> setter = HeightSetter ?? (HeightSetter = Instance.SetHeight);
            property.WithAccessors(getter, setter);
        }

        internal string GetHeight(TableCellElement2 cell) {
            return cell.Height;
        }

        internal void SetHeight(TableCellElement2 cell, string value) {
            cell.Height = value;
        }

        /// <summary>
        /// NoWrap is the only bool property in this builder set, and it uses MessageSchema.gxty as
        /// its value column. Its setter is an inline lambda.
        /// </summary>
        internal void BindNoWrap(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580663535)).WithValue(MessageSchema.gxty);
            Func<TableCellElement2, bool> getter = NoWrapGetter ?? (NoWrapGetter = Instance.GetNoWrap);
            Action<TableCellElement2, bool> setter = NoWrapSetter ?? (NoWrapSetter = (cell, value) => cell.NoWrap = value);
            property.WithAccessors(getter, setter);
        }

        internal bool GetNoWrap(TableCellElement2 cell) {
            return cell.NoWrap;
        }

        /// <summary>
        /// RowSpan uses the int column like ColSpan. The setter assigns the value directly, with no
        /// check of its range here.
        /// </summary>
        internal void BindRowSpan(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580460102)).WithValue(MessageSchema.IntColumn);
            Func<TableCellElement2, int> getter = aymy ?? (aymy = Instance.GetRowSpan);
            Action<TableCellElement2, int> setter = RowSpanSetter ?? (RowSpanSetter = (cell, value) => cell.RowSpan = value);
            property.WithAccessors(getter, setter);
        }

        internal int GetRowSpan(TableCellElement2 cell) {
            return cell.RowSpan;
        }

        /// <summary>
        /// Binds Scope as a string. It uses GetScope and SetScope, cached in ScopeGetter and aync.
        /// </summary>
        internal void BindScope(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580449164)).WithValue(MessageSchema.StringColumn);
            Func<TableCellElement2, string> getter = ScopeGetter ?? (ScopeGetter = Instance.GetScope);
            Action<TableCellElement2, string> setter = aync ?? (aync = Instance.SetScope);
            property.WithAccessors(getter, setter);
        }

        internal string GetScope(TableCellElement2 cell) {
            return cell.Scope;
        }

        internal void SetScope(TableCellElement2 cell, string value) {
            cell.Scope = value;
        }

        /// <summary>
        /// Binds VAlign as a string. It uses GetVAlign and SetVAlign, cached in ayne and aynf.
        /// </summary>
        internal void BindVAlign(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580674922)).WithValue(MessageSchema.StringColumn);
            Func<TableCellElement2, string> getter = ayne ?? (ayne = Instance.GetVAlign);
            Action<TableCellElement2, string> setter = aynf ?? (aynf = Instance.SetVAlign);
            property.WithAccessors(getter, setter);
        }

        internal string GetVAlign(TableCellElement2 cell) {
            return cell.VAlign;
        }

        internal void SetVAlign(TableCellElement2 cell, string value) {
            cell.VAlign = value;
        }

        /// <summary>
        /// Width is bound as a string like Height. WidthBinder is the last item BindTableCell adds
        /// to the node.
        /// </summary>
        internal void BindWidth(PropertyDefinition.Builder2 builder) {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580724628)).WithValue(MessageSchema.StringColumn);
            Func<TableCellElement2, string> getter = WidthGetter ?? (WidthGetter = Instance.GetWidth);
            Action<TableCellElement2, string> setter = ayni ?? (ayni = Instance.SetWidth);
            property.WithAccessors(getter, setter);
        }

        internal string GetWidth(TableCellElement2 cell) {
            return cell.Width;
        }

        internal void SetWidth(TableCellElement2 cell, string value) {
            cell.Width = value;
        }
    }
}
