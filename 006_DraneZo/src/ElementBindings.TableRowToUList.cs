internal sealed partial class ElementBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Describes the vertical-alignment property of a table row as a string value, wiring reads
        /// and writes through GetVerticalAlign and SetVerticalAlign on the shared Instance. The
        /// encoded name id here is the same one BindChildVerticalAlign uses, so rows and sections
        /// expose this property under one name.
        /// </summary>
        internal void BindVerticalAlign(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580674922))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<TableRowElement, string>(Instance.GetVerticalAlign, Instance.SetVerticalAlign);
        }

        /// <summary>
        /// Returns the row's VAlign as stored, with no conversion or default applied.
        /// </summary>
        internal string GetVerticalAlign(TableRowElement row)
        {
            return row.VAlign;
        }

        /// <summary>
        /// Assigns the incoming string straight to VAlign. Any check or normalisation is left to
        /// TableRowElement.
        /// </summary>
        internal void SetVerticalAlign(TableRowElement row, string value)
        {
            row.VAlign = value;
        }

        /// <summary>
        /// Registers a function that takes one int argument and returns a DomElement. The handler
        /// forwards that int to InsertCell, and the element it creates becomes the function's
        /// result. The function is tied to SharedKeys.ElementDefinition. Its argument rule is named
        /// by id 1580710985, which the section insert and delete functions reuse.
        /// </summary>
        internal void BindCellValues(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580460913))
                .WithOption(SharedKeys.ElementDefinition)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.IntColumn, false)
                .WithHandler<TableRowElement, int, DomElement>((row, index) => row.InsertCell(index));
        }

        /// <summary>
        /// Passes the index straight to DeleteCell, so this removes the row's cell at that
        /// position. Range checks on the index are left to TableRowElement.
        /// </summary>
        internal void SetCellIndex(TableRowElement row, int index)
        {
            row.DeleteCell(index);
        }

        /// <summary>
        /// Builds the node definition for TableSectionElement, with SharedKeys.ElementDefinition as
        /// its parent. The AddNrqItem calls take property builders and the AddJgzItem calls take
        /// function builders. Align and ChOff are defined inline, while the other members come from
        /// the Bind methods below. The last item registers a one-int function that deletes a row
        /// through SetCellSpan.
        /// </summary>
        internal void BindCellAlignment(NodeDefinition.Builder2 builder)
        {
            builder.SetType<TableSectionElement>(10)
                .WithParent(SharedKeys.ElementDefinition)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580689161))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<TableSectionElement, string>(Instance.GetAlign, Instance.SetAlign))
                .AddNrqItem(Instance.BindChildText)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580460476))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<TableSectionElement, string>(Instance.GetChOff, Instance.SetChOff))
                .AddNrqItem(Instance.BindChildVerticalAlign)
                .AddNrqItem(Instance.BindRows)
                .AddJgzItem(Instance.BindCellSpans)
                .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580460214))
                    .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.IntColumn, false)
                    .WithHandler<TableSectionElement, int>(Instance.SetCellSpan));
        }

        /// <summary>
        /// Getter paired with SetAlign for the inline Align property of TableSectionElement.
        /// </summary>
        internal string GetAlign(TableSectionElement section)
        {
            return section.Align;
        }

        internal void SetAlign(TableSectionElement section, string value)
        {
            section.Align = value;
        }

        /// <summary>
        /// Exposes the section's ChildCharacter string. Both accessors are lambdas, so no named
        /// getter or setter exists for this property.
        /// </summary>
        internal void BindChildText(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580605910))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<TableSectionElement, string>(
                    section => section.ChildCharacter,
                    (section, value) => section.ChildCharacter = value);
        }

        /// <summary>
        /// ChOff is read and written as a raw string. No numeric parsing happens at this layer.
        /// </summary>
        internal string GetChOff(TableSectionElement section)
        {
            return section.ChOff;
        }

        internal void SetChOff(TableSectionElement section, string value)
        {
            section.ChOff = value;
        }

        /// <summary>
        /// Describes the section-level vertical-alignment property. It uses the same name id and
        /// string datum as BindVerticalAlign but targets TableSectionElement.
        /// </summary>
        internal void BindChildVerticalAlign(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580674922))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<TableSectionElement, string>(Instance.GetChildVerticalAlign, Instance.SetChildVerticalAlign);
        }

        /// <summary>
        /// Returns the section's VAlign unchanged.
        /// </summary>
        internal string GetChildVerticalAlign(TableSectionElement section)
        {
            return section.VAlign;
        }

        internal void SetChildVerticalAlign(TableSectionElement section, string value)
        {
            section.VAlign = value;
        }

        /// <summary>
        /// Only a getter is registered, so scripts can read the section's rows but cannot assign to
        /// this property. The name id matches the one used for the text area's integer Rows, yet
        /// here the datum is MessageSchema.SchemaSlot040 and the value is an HtmlCollection.
        /// </summary>
        internal void BindRows(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580449770))
                .WithValueDatum(MessageSchema.SchemaSlot040)
                .WithGetter<TableSectionElement, HtmlCollection>(Instance.GetRows);
        }

        /// <summary>
        /// Returns section.Rows itself rather than a snapshot. Any later changes seen through it
        /// depend on HtmlCollection.
        /// </summary>
        internal HtmlCollection GetRows(TableSectionElement section)
        {
            return section.Rows;
        }

        /// <summary>
        /// Registers the section's insert function with the same one-int rule as BindCellValues.
        /// The handler returns the DomElement produced by InsertRow.
        /// </summary>
        internal void BindCellSpans(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580460198))
                .WithOption(SharedKeys.ElementDefinition)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.IntColumn, false)
                .WithHandler<TableSectionElement, int, DomElement>((section, index) => section.InsertRow(index));
        }

        /// <summary>
        /// Despite its name, this calls DeleteRow with the given index. It is the handler for the
        /// delete function registered at the end of BindCellAlignment.
        /// </summary>
        internal void SetCellSpan(TableSectionElement section, int index)
        {
            section.DeleteRow(index);
        }

        /// <summary>
        /// Builds the node definition for TextAreaElement under SharedKeys.ElementDefinition. It
        /// mixes inline property builders (AccessKey, Cols, ReadOnly, Rows, Type) with named Bind
        /// methods. The last three items are argument-free functions that call Blur, Focus and
        /// Select.
        /// </summary>
        internal void BindFormControls(NodeDefinition.Builder2 builder)
        {
            builder.SetType<TextAreaElement>(10)
                .WithParent(SharedKeys.ElementDefinition)
                .AddNrqItem(Instance.BindDefaultValue2)
                .AddNrqItem(Instance.BindForm2)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580461374))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<TextAreaElement, string>(
                        textArea => textArea.AccessKey,
                        (textArea, value) => textArea.AccessKey = value))
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580674880))
                    .WithValueDatum(MessageSchema.IntColumn)
                    .WithAccessors<TextAreaElement, int>(textArea => textArea.Cols, Instance.SetCols))
                .AddNrqItem(Instance.BindDisabled3)
                .AddNrqItem(Instance.BindName6)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580461732))
                    .WithValueDatum(MessageSchema.BoolColumn)
                    .WithAccessors<TextAreaElement, bool>(textArea => textArea.ReadOnly, Instance.SetReadOnly))
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580449770))
                    .WithValueDatum(MessageSchema.IntColumn)
                    .WithAccessors<TextAreaElement, int>(textArea => textArea.Rows, Instance.SetRows))
                .AddNrqItem(Instance.BindTabIndex5)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithGetter<TextAreaElement, string>(Instance.GetType))
                .AddNrqItem(Instance.BindValue4)
                .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580435360))
                    .WithHandler<TextAreaElement>(Instance.ActivateItem))
                .AddJgzItem(Instance.BindActivate)
                .AddJgzItem(Instance.BindDrop);
        }

        /// <summary>
        /// Reads DefaultValue through GetDefaultValue and writes it through an inline lambda.
        /// </summary>
        internal void BindDefaultValue2(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580461781))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<TextAreaElement, string>(
                    Instance.GetDefaultValue,
                    (textArea, value) => textArea.DefaultValue = value);
        }

        internal string GetDefaultValue(TextAreaElement textArea)
        {
            return textArea.DefaultValue;
        }

        /// <summary>
        /// Exposes the owning form read-only, with SharedKeys.FormDefinition as the value datum, so
        /// the result is described as a form node rather than a plain column.
        /// </summary>
        internal void BindForm2(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580490032))
                .WithValueDatum(SharedKeys.FormDefinition)
                .WithGetter<TextAreaElement, FormElement2>(Instance.GetForm);
        }

        /// <summary>
        /// Returns textArea.Form as given. Whether it can be null is decided by TextAreaElement.
        /// </summary>
        internal FormElement2 GetForm(TextAreaElement textArea)
        {
            return textArea.Form;
        }

        /// <summary>
        /// Setter for the Cols property built inline in BindFormControls. Its getter is a lambda
        /// there.
        /// </summary>
        internal void SetCols(TextAreaElement textArea, int value)
        {
            textArea.Cols = value;
        }

        /// <summary>
        /// Boolean Disabled property with named getter and setter methods.
        /// </summary>
        internal void BindDisabled3(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580461153))
                .WithValueDatum(MessageSchema.BoolColumn)
                .WithAccessors<TextAreaElement, bool>(Instance.GetDisabled, Instance.SetDisabled);
        }

        internal bool GetDisabled(TextAreaElement textArea)
        {
            return textArea.Disabled;
        }

        internal void SetDisabled(TextAreaElement textArea, bool value)
        {
            textArea.Disabled = value;
        }

        /// <summary>
        /// The Name property pairs the named GetName with an inline setter lambda.
        /// </summary>
        internal void BindName6(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580696750))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<TextAreaElement, string>(
                    Instance.GetName,
                    (textArea, value) => textArea.Name = value);
        }

        internal string GetName(TextAreaElement textArea)
        {
            return textArea.Name;
        }

        /// <summary>
        /// Setter for the inline ReadOnly property. The value is assigned as given.
        /// </summary>
        internal void SetReadOnly(TextAreaElement textArea, bool value)
        {
            textArea.ReadOnly = value;
        }

        /// <summary>
        /// Setter for the integer Rows of the text area. Limits on the number, if any, are left to
        /// TextAreaElement.
        /// </summary>
        internal void SetRows(TextAreaElement textArea, int value)
        {
            textArea.Rows = value;
        }

        /// <summary>
        /// Integer TabIndex property with named accessors.
        /// </summary>
        internal void BindTabIndex5(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580461566))
                .WithValueDatum(MessageSchema.IntColumn)
                .WithAccessors<TextAreaElement, int>(Instance.GetTabIndex, Instance.SetTabIndex);
        }

        internal int GetTabIndex(TextAreaElement textArea)
        {
            return textArea.TabIndex;
        }

        internal void SetTabIndex(TextAreaElement textArea, int value)
        {
            textArea.TabIndex = value;
        }

        /// <summary>
        /// Takes a TextAreaElement parameter, so it is a separate overload and does not replace
        /// object.GetType(). It backs the read-only Type property, which has no setter.
        /// </summary>
        internal string GetType(TextAreaElement textArea)
        {
            return textArea.Type;
        }

        /// <summary>
        /// The Value property uses an inline getter and the named SetValue.
        /// </summary>
        internal void BindValue4(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580704460))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<TextAreaElement, string>(
                    textArea => textArea.Value,
                    Instance.SetValue);
        }

        internal void SetValue(TextAreaElement textArea, string value)
        {
            textArea.Value = value;
        }

        /// <summary>
        /// Handler for the function added inline in BindFormControls. It calls Blur on the element.
        /// </summary>
        internal void ActivateItem(TextAreaElement textArea)
        {
            textArea.Blur();
        }

        /// <summary>
        /// Registers an argument-free function whose handler focuses the text area.
        /// </summary>
        internal void BindActivate(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435138))
                .WithHandler<TextAreaElement>(Instance.ActivateItemDefault);
        }

        internal void ActivateItemDefault(TextAreaElement textArea)
        {
            textArea.Focus();
        }

        /// <summary>
        /// Registers an argument-free function that calls Select on the text area.
        /// </summary>
        internal void BindDrop(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580487058))
                .WithHandler<TextAreaElement>(textArea => textArea.Select());
        }

        /// <summary>
        /// Builds the node definition for HtmlUListElement under SharedKeys.ElementDefinition with
        /// exactly two property items, the compact flag and BindTypeName.
        /// </summary>
        internal void BindCompact(NodeDefinition.Builder2 builder)
        {
            builder.SetType<HtmlUListElement>(10)
                .WithParent(SharedKeys.ElementDefinition)
                .AddNrqItem(Instance.BindCompactFlag)
                .AddNrqItem(Instance.BindTypeName);
        }

        /// <summary>
        /// Boolean Compact property, with a lambda getter and SetCompact as the setter.
        /// </summary>
        internal void BindCompactFlag(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580461310))
                .WithValueDatum(MessageSchema.BoolColumn)
                .WithAccessors<HtmlUListElement, bool>(list => list.Compact, Instance.SetCompact);
        }

        internal void SetCompact(HtmlUListElement list, bool value)
        {
            list.Compact = value;
        }
    }
}
