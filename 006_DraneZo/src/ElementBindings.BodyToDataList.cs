internal sealed partial class ElementBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Registers schema bindings that expose properties and methods of several HTML element
        /// types (body, line break, button, canvas, data list, directory, div) by filling in
        /// builders. Each property binder sets a name decoded by StringDecoder2, picks the
        /// MessageSchema column whose type matches the CLR value (string, bool, int, ulong,
        /// object), and attaches delegates: WithAccessors for a getter plus setter, WithGetter for
        /// a read-only value, or WithHandler for a callable function. Node-level binders
        /// (BindFormElements, BindImageSize, BindListItems) set the element type and parent
        /// definition, then pass property and function binders as method groups to AddNrqItem and
        /// AddJgzItem. The Read and Write methods are plain pass-throughs, so any conversion,
        /// validation or null handling happens in the element or the builder, not here.
        /// </summary>
        internal void BindALink(PropertyDefinition.Builder2 builder)
        {
            // The StringColumn datum has to agree with the string type argument of WithAccessors,
            // because the reader and writer hand back and take the raw element value with no
            // conversion.
            builder.WithName(StringDecoder2.GetString(1580461131))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlBodyElement, string>(ReadALink, WriteALink);
        }

        /// <summary>
        /// Returns the element's value unchanged, so whatever the element holds, null included,
        /// reaches the binding as it is.
        /// </summary>
        internal string ReadALink(HtmlBodyElement body)
        {
            return body.ALink;
        }

        internal void WriteALink(HtmlBodyElement body, string value)
        {
            body.ALink = value;
        }

        internal void BindBackground(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580655000))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlBodyElement, string>(ReadBackground, WriteBackground);
        }

        internal string ReadBackground(HtmlBodyElement body)
        {
            return body.Background;
        }

        internal void WriteBackground(HtmlBodyElement body, string value)
        {
            body.Background = value;
        }

        internal void BindBgColor(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580461151))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlBodyElement, string>(ReadBgColor, WriteBgColor);
        }

        internal string ReadBgColor(HtmlBodyElement body)
        {
            return body.BgColor;
        }

        internal void WriteBgColor(HtmlBodyElement body, string value)
        {
            body.BgColor = value;
        }

        internal void BindLink(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580664554))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlBodyElement, string>(ReadLink, WriteLink);
        }

        internal string ReadLink(HtmlBodyElement body)
        {
            return body.Link;
        }

        internal void WriteLink(HtmlBodyElement body, string value)
        {
            body.Link = value;
        }

        internal void BindText(PropertyDefinition.Builder2 builder)
        {
            // The getter is an inline lambda rather than a named reader, but it behaves the same
            // way as the Read methods: a direct property read.
            builder.WithName(StringDecoder2.GetString(1580669769))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlBodyElement, string>(body => body.Text, WriteText);
        }

        internal void WriteText(HtmlBodyElement body, string value)
        {
            body.Text = value;
        }

        internal string ReadVLink(HtmlBodyElement body)
        {
            return body.VLink;
        }

        internal void WriteVLink(HtmlBodyElement body, string value)
        {
            body.VLink = value;
        }

        internal void BindClear(PropertyDefinition.Builder2 builder)
        {
            // The builder is the same as the one used for body properties, and only the generic
            // argument changes, so this binding applies to HtmlBreakElement values instead.
            builder.WithName(StringDecoder2.GetString(1580719223))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlBreakElement, string>(ReadClear, WriteClear);
        }

        internal string ReadClear(HtmlBreakElement lineBreak)
        {
            return lineBreak.Clear;
        }

        internal void WriteClear(HtmlBreakElement lineBreak, string value)
        {
            lineBreak.Clear = value;
        }

        internal void BindFormElements(NodeDefinition.Builder2 builder)
        {
            // The generic type fixes which element the chained property binders receive, and
            // inheriting from the shared HTML element definition means only button-specific
            // members are added here.
            builder.SetType<ButtonElement>(10)
                .WithParent(SharedKeys.HtmlElementDefinition)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580490032))
                    .WithValueDatum(SharedKeys.FormElementDefinition)
                    .WithGetter<ButtonElement, FormElement2>(ReadForm))
                .AddNrqItem(BindAccessKey2)
                .AddNrqItem(BindDisabled)
                .AddNrqItem(BindName3)
                .AddNrqItem(BindTabIndex2)
                .AddNrqItem(BindType)
                .AddNrqItem(BindValue);
        }

        internal FormElement2 ReadForm(ButtonElement button)
        {
            return button.Form;
        }

        internal void BindAccessKey2(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580461374))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<ButtonElement, string>(ReadAccessKey, WriteAccessKey);
        }

        internal string ReadAccessKey(ButtonElement button)
        {
            return button.AccessKey;
        }

        internal void WriteAccessKey(ButtonElement button, string value)
        {
            button.AccessKey = value;
        }

        internal void BindDisabled(PropertyDefinition.Builder2 builder)
        {
            // BoolColumn matches the bool type argument. A column for a different type would no
            // longer agree with the delegates' signature.
            builder.WithName(StringDecoder2.GetString(1580461153))
                .WithValueDatum(MessageSchema.BoolColumn)
                .WithAccessors<ButtonElement, bool>(button => button.Disabled, WriteDisabled);
        }

        internal void WriteDisabled(ButtonElement button, bool value)
        {
            button.Disabled = value;
        }

        internal void BindName3(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580696750))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<ButtonElement, string>(ReadName, WriteName);
        }

        internal string ReadName(ButtonElement button)
        {
            return button.Name;
        }

        internal void WriteName(ButtonElement button, string value)
        {
            button.Name = value;
        }

        internal void BindTabIndex2(PropertyDefinition.Builder2 builder)
        {
            // IntColumn is paired with the int accessors, unlike the canvas sizes further down,
            // which use UlongColumn for ulong values.
            builder.WithName(StringDecoder2.GetString(1580461566))
                .WithValueDatum(MessageSchema.IntColumn)
                .WithAccessors<ButtonElement, int>(ReadTabIndex, WriteTabIndex);
        }

        internal int ReadTabIndex(ButtonElement button)
        {
            return button.TabIndex;
        }

        internal void WriteTabIndex(ButtonElement button, int value)
        {
            button.TabIndex = value;
        }

        internal void BindType(PropertyDefinition.Builder2 builder)
        {
            // The same encoded name id is passed again as the first rule name in several canvas
            // function bindings below.
            builder.WithName(StringDecoder2.GetString(1580698809))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<ButtonElement, string>(button => button.Type, WriteType);
        }

        internal void WriteType(ButtonElement button, string value)
        {
            button.Type = value;
        }

        internal void BindValue(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580704460))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<ButtonElement, string>(ReadValue, WriteValue);
        }

        internal string ReadValue(ButtonElement button)
        {
            return button.Value;
        }

        internal void WriteValue(ButtonElement button, string value)
        {
            button.Value = value;
        }

        internal void BindImageSize(NodeDefinition.Builder2 builder)
        {
            // Two properties (width and height) are added through AddNrqItem, and seven function
            // bindings follow through AddJgzItem.
            builder.SetType<CanvasElement2>(10)
                .WithParent(SharedKeys.HtmlElementDefinition)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580724628))
                    .WithValueDatum(MessageSchema.UlongColumn)
                    .WithAccessors<CanvasElement2, ulong>(ReadWidth, WriteWidth))
                .AddNrqItem(BindHeight2)
                .AddJgzItem(BindCaption)
                .AddJgzItem(BindFormattedCaption)
                .AddJgzItem(BindScaledCaption)
                .AddJgzItem(BindActivation)
                .AddJgzItem(BindCaptionWrite)
                .AddJgzItem(BindScaledWrite)
                .AddJgzItem(BindEvaluated);
        }

        internal ulong ReadWidth(CanvasElement2 canvas)
        {
            return canvas.Width;
        }

        internal void WriteWidth(CanvasElement2 canvas, ulong value)
        {
            canvas.Width = value;
        }

        internal void BindHeight2(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580725828))
                .WithValueDatum(MessageSchema.UlongColumn)
                .WithAccessors<CanvasElement2, ulong>(canvas => canvas.Height, WriteHeight);
        }

        internal void WriteHeight(CanvasElement2 canvas, ulong value)
        {
            canvas.Height = value;
        }

        internal void BindCaption(FunctionBinding.Builder2 builder)
        {
            // BindCaption, BindFormattedCaption and BindScaledCaption pass the same name id. They
            // differ only in how many rules they add (zero, one and two), so a single name carries
            // handlers that take different numbers of parameters.
            builder.WithName(StringDecoder2.GetString(1580461174))
                .WithOption(MessageSchema.StringColumn)
                .WithHandler<CanvasElement2, string>(ReadCaption);
        }

        internal string ReadCaption(CanvasElement2 canvas)
        {
            return canvas.ToDataUrl();
        }

        internal void BindFormattedCaption(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580461174))
                .WithOption(MessageSchema.StringColumn)
                .AddRule(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
                .WithHandler<CanvasElement2, string, string>(ReadFormattedCaption);
        }

        internal string ReadFormattedCaption(CanvasElement2 canvas, string type)
        {
            return canvas.ToDataUrl(type);
        }

        internal void BindScaledCaption(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580461174))
                .WithOption(MessageSchema.StringColumn)
                .AddRule(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580461062), MessageSchema.DoubleColumn, false)
                .WithHandler<CanvasElement2, string, double, string>(ReadScaledCaption);
        }

        internal string ReadScaledCaption(CanvasElement2 canvas, string type, double quality)
        {
            return canvas.ToDataUrl(type, quality);
        }

        internal void BindActivation(FunctionBinding.Builder2 builder)
        {
            // There is no WithOption and there are no rules, so the handler receives only the
            // canvas. Among the functions shown, WithOption appears only on the bindings whose
            // handler returns a value.
            builder.WithName(StringDecoder2.GetString(1580461101))
                .WithHandler<CanvasElement2>((CanvasElement2 canvas) => canvas.ToBlob());
        }

        internal void BindCaptionWrite(FunctionBinding.Builder2 builder)
        {
            // This shares its name id with BindActivation and BindScaledWrite, and the three
            // differ by rule count, just as the ToDataUrl-based bindings do.
            builder.WithName(StringDecoder2.GetString(1580461101))
                .AddRule(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
                .WithHandler<CanvasElement2, string>(WriteCaption);
        }

        internal void WriteCaption(CanvasElement2 canvas, string type)
        {
            canvas.ToBlob(type);
        }

        internal void BindScaledWrite(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580461101))
                .AddRule(StringDecoder2.GetString(1580461088), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580461105), MessageSchema.DoubleColumn, false)
                .WithHandler<CanvasElement2, string, double>(WriteScaledCaption);
        }

        internal void WriteScaledCaption(CanvasElement2 canvas, string type, double quality)
        {
            canvas.ToBlob(type, quality);
        }

        internal void BindEvaluated(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580461279))
                .WithOption(MessageSchema.ObjectColumn)
                .AddRule(StringDecoder2.GetString(1580461294), MessageSchema.StringColumn, false)
                .WithHandler<CanvasElement2, string, object>(ReadEvaluated);
        }

        internal object ReadEvaluated(CanvasElement2 canvas, string contextId)
        {
            // The context id is passed straight to GetContext, and whatever it returns, null
            // included, goes back unchanged.
            return canvas.GetContext(contextId);
        }

        internal void BindOptions(PropertyDefinition.Builder2 builder)
        {
            // Options is bound through WithGetter only, so the collection is read-only through
            // this binding. Its datum is SchemaSlot040 rather than one of the primitive columns.
            builder.WithName(StringDecoder2.GetString(1580438261))
                .WithValueDatum(MessageSchema.SchemaSlot040)
                .WithGetter<HtmlDataListElement, HtmlCollection>(ReadOptions);
        }

        internal HtmlCollection ReadOptions(HtmlDataListElement dataList)
        {
            return dataList.Options;
        }

        internal void BindCompact(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580461310))
                .WithValueDatum(MessageSchema.BoolColumn)
                .WithAccessors<DirectoryElement, bool>(
                    directory => directory.Compact,
                    (directory, value) => directory.Compact = value);
        }

        internal void BindListItems(NodeDefinition.Builder2 builder)
        {
            // The div node inherits from the shared HTML element definition and adds one property
            // through BindCellAlign.
            builder.SetType<DivElement2>(10)
                .WithParent(SharedKeys.HtmlElementDefinition)
                .AddNrqItem(BindCellAlign);
        }
    }
}
