/*
 * Registers bindings for a document type and several SVG element types by filling in builders it
 * is handed. Each function binding gets a name decoded through StringDecoder2, usually a
 * return-type option, zero or more typed parameter rules, and a handler delegate. The Configure
 * methods set an element type and parent key on a node builder, then chain property items,
 * function items and named ushort values, passing several of this class's bind methods as item
 * callbacks. Handlers and getters either run as inline lambdas or forward through Cache to a
 * one-line method here that calls straight into the document or element, and none of the shown
 * methods keep state of their own.
 */
using System;

internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Declares a bool-returning function with two rules, one for each handler argument after
        /// the document. The PropertyKey30 rule pairs with the SvgElement parameter, and the
        /// PropertyKey109 rule pairs with the SvgRectangle parameter. PropertyKey109 is the same
        /// key used further down as the return option where a rectangle is returned. This handler
        /// tests intersection inline.
        /// </summary>
        internal void BindEnabledFilter(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580345613)).WithOption(MessageSchema.BooleanColumn).AddRule(StringDecoder2.GetString(1580596839), PropertyKeys.PropertyKey30, false).AddRule(StringDecoder2.GetString(1580453923), PropertyKeys.PropertyKey109, false);
            binding.WithHandler(new Func<Document7, SvgElement, SvgRectangle, bool>((document, element, rect) => document.CheckIntersection(element, rect)));
        }

        /// <summary>
        /// Has the same rule list and return option as BindEnabledFilter but a different decoded
        /// name. Its handler goes through EvaluateFilter, so the two entries differ only in name
        /// and in testing enclosure instead of intersection.
        /// </summary>
        internal void BindPredicateFilter(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580345621)).WithOption(MessageSchema.BooleanColumn).AddRule(StringDecoder2.GetString(1580596839), PropertyKeys.PropertyKey30, false).AddRule(StringDecoder2.GetString(1580453923), PropertyKeys.PropertyKey109, false);
            binding.WithHandler(new Func<Document7, SvgElement, SvgRectangle, bool>(Cache.EvaluateFilter));
        }

        /// <summary>
        /// Target of the predicate filter binding; returns the document's enclosure test result
        /// unchanged.
        /// </summary>
        internal bool EvaluateFilter(Document7 document, SvgElement element, SvgRectangle rect)
        {
            return document.CheckEnclosure(element, rect);
        }

        /// <summary>
        /// There is no WithOption and no AddRule call, so the handler is an Action taking only the
        /// document and returning nothing. BindCharacterRange is the only other binding here
        /// without a return option, and it is also an Action.
        /// </summary>
        internal void BindRefreshAction(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580345632));
            binding.WithHandler(new Action<Document7>(Cache.Refresh));
        }

        /// <summary>
        /// Clears the document's selection; nothing is returned to the caller.
        /// </summary>
        internal void Refresh(Document7 document)
        {
            document.DeselectAll();
        }

        /// <summary>
        /// The five selector bindings below share one pattern: no rules, a return option keyed to
        /// the produced type, and a handler that asks the document to create an object. The keys
        /// pair as PropertyKey77 with SvgNumber, PropertyKey68 with LengthValue, PropertyKey2 with
        /// SvgAngle, PropertyKey103 with SvgPoint and PropertyKey74 with SvgMatrix.
        /// </summary>
        internal void BindLayoutSelector(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580345650)).WithOption(PropertyKeys.PropertyKey77);
            binding.WithHandler(new Func<Document7, SvgNumber>(Cache.GetLayout));
        }

        /// <summary>
        /// Forwards to the document's CreateSvgNumber on every call; the result comes back as an
        /// SvgNumber.
        /// </summary>
        internal SvgNumber GetLayout(Document7 document)
        {
            return document.CreateSvgNumber();
        }

        internal void BindStyleSelector(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580345816)).WithOption(PropertyKeys.PropertyKey68);
            binding.WithHandler(new Func<Document7, LengthValue>(Cache.GetStyle));
        }

        /// <summary>
        /// Forwards to CreateSvgLength; the result is typed LengthValue, matching the PropertyKey68
        /// option.
        /// </summary>
        internal LengthValue GetStyle(Document7 document)
        {
            return document.CreateSvgLength();
        }

        internal void BindBrushSelector(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580345830)).WithOption(PropertyKeys.PropertyKey2);
            binding.WithHandler(new Func<Document7, SvgAngle>(Cache.GetBrush));
        }

        /// <summary>
        /// Forwards to CreateSvgAngle; the result matches the PropertyKey2 option set in
        /// BindBrushSelector.
        /// </summary>
        internal SvgAngle GetBrush(Document7 document)
        {
            return document.CreateSvgAngle();
        }

        internal void BindFontSelector(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580345741)).WithOption(PropertyKeys.PropertyKey103);
            binding.WithHandler(new Func<Document7, SvgPoint>(Cache.GetFont));
        }

        /// <summary>
        /// Forwards to CreateSvgPoint; SvgPoint results throughout this class use the
        /// PropertyKey103 key.
        /// </summary>
        internal SvgPoint GetFont(Document7 document)
        {
            return document.CreateSvgPoint();
        }

        internal void BindTextSelector(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580345752)).WithOption(PropertyKeys.PropertyKey74);
            binding.WithHandler(new Func<Document7, SvgMatrix>(Cache.GetText));
        }

        /// <summary>
        /// Forwards to CreateSvgMatrix, returning the SvgMatrix that PropertyKey74 stands for here.
        /// </summary>
        internal SvgMatrix GetText(Document7 document)
        {
            return document.CreateSvgMatrix();
        }

        /// <summary>
        /// Forwards to the document's CreateSvgRect and returns the SvgRectangle as is.
        /// </summary>
        internal SvgRectangle GetValue(Document7 document)
        {
            return document.CreateSvgRect();
        }

        /// <summary>
        /// Forwards to the document's CreateSvgTransform with no arguments, unlike GetOffsetByKey,
        /// which starts from a matrix.
        /// </summary>
        internal SvgTransform GetOffset(Document7 document)
        {
            return document.CreateSvgTransform();
        }

        /// <summary>
        /// Declares one PropertyKey74 rule, the key used for SvgMatrix, so the handler receives the
        /// document plus a matrix and returns a transform under PropertyKey125.
        /// </summary>
        internal void BindOffsetByKey(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580345429)).WithOption(PropertyKeys.PropertyKey125).AddRule(StringDecoder2.GetString(1580396395), PropertyKeys.PropertyKey74, false);
            binding.WithHandler(new Func<Document7, SvgMatrix, SvgTransform>(Cache.GetOffsetByKey));
        }

        /// <summary>
        /// Builds the transform from the supplied matrix through the document; the matrix is passed
        /// on without any check here.
        /// </summary>
        internal SvgTransform GetOffsetByKey(Document7 document, SvgMatrix matrix)
        {
            return document.CreateSvgTransformFromMatrix(matrix);
        }

        /// <summary>
        /// Looks up an element by its id string through the document and returns it typed as
        /// Element6.
        /// </summary>
        internal Element6 GetByName(Document7 document, string id)
        {
            return document.GetElementById(id);
        }

        /// <summary>
        /// The handler creates an event rather than looking anything up. Its single StringColumn
        /// rule supplies the eventType string, and the SchemaSlot032 option covers the DomEvent
        /// result.
        /// </summary>
        internal void BindByName(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580435218)).WithOption(MessageSchema.SchemaSlot032).AddRule(StringDecoder2.GetString(1580435260), MessageSchema.StringColumn, false);
            binding.WithHandler(new Func<Document7, string, DomEvent>((document, eventType) => document.CreateEvent(eventType)));
        }

        /// <summary>
        /// Registers TextNode6 with the same SetType argument and parent key as the symbol and text
        /// content nodes, but adds no properties, functions or named values.
        /// </summary>
        internal void ConfigureRoot(NodeDefinition.Builder2 builder)
        {
            builder.SetType<TextNode6>(10).WithParent(PropertyKeys.PropertyKey65);
        }

        /// <summary>
        /// Adds two property items in chain order: the view box through BindViewBox, keyed
        /// PropertyKey13, then an inline preserve-aspect-ratio getter, keyed PropertyKey12.
        /// </summary>
        internal void ConfigureViewBox(NodeDefinition.Builder2 builder)
        {
            NodeDefinition.Builder2 node = builder.SetType<SymbolElement>(10).WithParent(PropertyKeys.PropertyKey65);
            node.AddNrqItem(Cache.BindViewBox)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580391755)).WithValueDatum(PropertyKeys.PropertyKey12)
                    .WithGetter(new Func<SymbolElement, AnimatedPreserveAspectRatio>(Cache.GetPreserveAspectRatio)));
        }

        /// <summary>
        /// Property items use WithValueDatum instead of a return option, and their getters take the
        /// element as the only argument.
        /// </summary>
        internal void BindViewBox(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580391376)).WithValueDatum(PropertyKeys.PropertyKey13);
            property.WithGetter(new Func<SymbolElement, MappingState>(Cache.GetViewBox));
        }

        /// <summary>
        /// Getter for the view box property; returns the element's ViewBox value as a MappingState.
        /// </summary>
        internal MappingState GetViewBox(SymbolElement element)
        {
            return element.ViewBox;
        }

        /// <summary>
        /// Getter for the inline preserve-aspect-ratio item added in ConfigureViewBox.
        /// </summary>
        internal AnimatedPreserveAspectRatio GetPreserveAspectRatio(SymbolElement element)
        {
            return element.PreserveAspectRatio;
        }

        /// <summary>
        /// Builds the text content node in three stages. First come two property items: text length
        /// inline, then length adjust. Next come nine function items in chain order, and last three
        /// named ushort values 0, 1 and 2. The two inline function items each take one UlongColumn
        /// index rule; the first returns a point under PropertyKey103 and the second a rectangle
        /// under PropertyKey109.
        /// </summary>
        internal void ConfigureTextElement(NodeDefinition.Builder2 builder)
        {
            NodeDefinition.Builder2 node = builder.SetType<SvgTextContentElement>(10).WithParent(PropertyKeys.PropertyKey65);
            node.AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580345560)).WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter(new Func<SvgTextContentElement, LengthBinder>(Cache.GetTextLength)))
                .AddNrqItem(Cache.BindLengthAdjust)
                .AddJgzItem(Cache.BindTextLength)
                .AddJgzItem(Cache.BindFloatValue)
                .AddJgzItem(Cache.BindCharacterExtent)
                .AddJgzItem(Cache.BindCharacterByIndex)
                .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580346224)).WithOption(PropertyKeys.PropertyKey103).AddRule(StringDecoder2.GetString(1580346184), MessageSchema.UlongColumn, false)
                    .WithHandler(new Func<SvgTextContentElement, ulong, SvgPoint>((element, index) => element.GetEndPositionOfChar(index))))
                .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580346133)).WithOption(PropertyKeys.PropertyKey109).AddRule(StringDecoder2.GetString(1580346184), MessageSchema.UlongColumn, false)
                    .WithHandler(new Func<SvgTextContentElement, ulong, SvgRectangle>(Cache.GetCharacterValue)))
                .AddJgzItem(Cache.BindCharacterOffset)
                .AddJgzItem(Cache.BindCharacterCount)
                .AddJgzItem(Cache.BindCharacterRange)
                .AddNamedValue(StringDecoder2.GetString(1580345462), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580345371), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580345404), MessageSchema.UshortColumn, (ushort)2);
        }

        /// <summary>
        /// Getter for the PropertyKey7 property; the text path start offset uses the same key and
        /// also returns a LengthBinder.
        /// </summary>
        internal LengthBinder GetTextLength(SvgTextContentElement element)
        {
            return element.TextLength;
        }

        /// <summary>
        /// The PropertyKey5 datum is shared with the text path method and spacing properties, and
        /// all three getters return BlendMode5.
        /// </summary>
        internal void BindLengthAdjust(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580345579)).WithValueDatum(PropertyKeys.PropertyKey5);
            property.WithGetter(new Func<SvgTextContentElement, BlendMode5>(element => element.LengthAdjust));
        }

        /// <summary>
        /// The handler returns GetNumberOfChars, a character count, as a long under LongColumn,
        /// even though the method name refers to text length.
        /// </summary>
        internal void BindTextLength(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580345588)).WithOption(MessageSchema.LongColumn);
            binding.WithHandler(new Func<SvgTextContentElement, long>(element => element.GetNumberOfChars()));
        }

        /// <summary>
        /// Exposes GetComputedTextLength as a float result under FloatColumn, with no parameters
        /// beyond the element.
        /// </summary>
        internal void BindFloatValue(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580345501)).WithOption(MessageSchema.FloatColumn);
            binding.WithHandler(new Func<SvgTextContentElement, float>(Cache.GetFloatValue));
        }

        internal float GetFloatValue(SvgTextContentElement element)
        {
            return element.GetComputedTextLength();
        }

        /// <summary>
        /// The two UlongColumn rules map in order to the handler's start and count arguments, and
        /// both pass through unchanged. For example, arguments 2 and 3 become GetSubStringLength(2,
        /// 3).
        /// </summary>
        internal void BindCharacterExtent(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580345505)).WithOption(MessageSchema.FloatColumn).AddRule(StringDecoder2.GetString(1580346184), MessageSchema.UlongColumn, false).AddRule(StringDecoder2.GetString(1580346206), MessageSchema.UlongColumn, false);
            binding.WithHandler(new Func<SvgTextContentElement, ulong, ulong, float>((element, start, count) => element.GetSubStringLength(start, count)));
        }

        /// <summary>
        /// One UlongColumn index rule feeds GetCharacterByIndex. This index rule uses the same
        /// decoded-name argument as every other per-character binding in this class.
        /// </summary>
        internal void BindCharacterByIndex(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580346221)).WithOption(PropertyKeys.PropertyKey103).AddRule(StringDecoder2.GetString(1580346184), MessageSchema.UlongColumn, false);
            binding.WithHandler(new Func<SvgTextContentElement, ulong, SvgPoint>(Cache.GetCharacterByIndex));
        }

        /// <summary>
        /// Returns the start position of the character at the index; no range check happens here,
        /// so out-of-range handling is left to the element.
        /// </summary>
        internal SvgPoint GetCharacterByIndex(SvgTextContentElement element, ulong index)
        {
            return element.GetStartPositionOfChar(index);
        }

        /// <summary>
        /// Called by the inline extent function in ConfigureTextElement rather than by a bind
        /// method of its own.
        /// </summary>
        internal SvgRectangle GetCharacterValue(SvgTextContentElement element, ulong index)
        {
            return element.GetExtentOfChar(index);
        }

        /// <summary>
        /// The float result is the character's rotation from GetRotationOfChar, taken for a single
        /// index rule.
        /// </summary>
        internal void BindCharacterOffset(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580346147)).WithOption(MessageSchema.FloatColumn).AddRule(StringDecoder2.GetString(1580346184), MessageSchema.UlongColumn, false);
            binding.WithHandler(new Func<SvgTextContentElement, ulong, float>(Cache.GetCharacterOffset));
        }

        /// <summary>
        /// Passes the index straight to GetRotationOfChar and returns its float unchanged.
        /// </summary>
        internal float GetCharacterOffset(SvgTextContentElement element, ulong index)
        {
            return element.GetRotationOfChar(index);
        }

        /// <summary>
        /// The only rule is a point, keyed PropertyKey103 like the point-returning bindings, and
        /// the result is a character number returned as a long.
        /// </summary>
        internal void BindCharacterCount(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580346315)).WithOption(MessageSchema.LongColumn).AddRule(StringDecoder2.GetString(1580392407), PropertyKeys.PropertyKey103, false);
            binding.WithHandler(new Func<SvgTextContentElement, SvgPoint, long>(Cache.GetCharacterCount));
        }

        /// <summary>
        /// Returns the character number that GetCharNumAtPosition reports for the point.
        /// </summary>
        internal long GetCharacterCount(SvgTextContentElement element, SvgPoint point)
        {
            return element.GetCharNumAtPosition(point);
        }

        /// <summary>
        /// Takes start and count rules like BindCharacterExtent but registers an Action, so no
        /// return option is set. The handler selects the range and returns nothing.
        /// </summary>
        internal void BindCharacterRange(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580346348)).AddRule(StringDecoder2.GetString(1580346184), MessageSchema.UlongColumn, false).AddRule(StringDecoder2.GetString(1580346206), MessageSchema.UlongColumn, false);
            binding.WithHandler(new Action<SvgTextContentElement, ulong, ulong>(Cache.SetCharacterRange));
        }

        /// <summary>
        /// Passes start and count to SelectSubString in the same order the rules were declared.
        /// </summary>
        internal void SetCharacterRange(SvgTextContentElement element, ulong start, ulong count)
        {
            element.SelectSubString(start, count);
        }

        /// <summary>
        /// Builds the text path node under parent key PropertyKey120 and adds four property items
        /// in chain order. It then adds six named ushort values in two groups of 0, 1 and 2. The
        /// values repeat across the groups, so only the decoded names tell the entries apart.
        /// </summary>
        internal void ConfigureTextPath(NodeDefinition.Builder2 builder)
        {
            NodeDefinition.Builder2 node = builder.SetType<SvgTextPath>(10).WithParent(PropertyKeys.PropertyKey120);
            node.AddNrqItem(Cache.BindStartOffset)
                .AddNrqItem(Cache.BindMethod)
                .AddNrqItem(Cache.BindSpacing)
                .AddNrqItem(Cache.BindHref)
                .AddNamedValue(StringDecoder2.GetString(1580346362), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580346260), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580346292), MessageSchema.UshortColumn, (ushort)2)
                .AddNamedValue(StringDecoder2.GetString(1580345942), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580345971), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580345875), MessageSchema.UshortColumn, (ushort)2);
        }

        /// <summary>
        /// Start offset uses the PropertyKey7 datum and the LengthBinder type, the same pair as the
        /// text content text length.
        /// </summary>
        internal void BindStartOffset(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580345906)).WithValueDatum(PropertyKeys.PropertyKey7);
            property.WithGetter(new Func<SvgTextPath, LengthBinder>(Cache.GetStartOffset));
        }

        internal LengthBinder GetStartOffset(SvgTextPath element)
        {
            return element.StartOffset;
        }

        /// <summary>
        /// Inline getter reading the path's Method, typed BlendMode5 like spacing and length
        /// adjust.
        /// </summary>
        internal void BindMethod(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461954)).WithValueDatum(PropertyKeys.PropertyKey5);
            property.WithGetter(new Func<SvgTextPath, BlendMode5>(element => element.Method));
        }

        /// <summary>
        /// Same datum and result type as BindMethod, but it reads Spacing through Cache.
        /// </summary>
        internal void BindSpacing(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580672529)).WithValueDatum(PropertyKeys.PropertyKey5);
            property.WithGetter(new Func<SvgTextPath, BlendMode5>(Cache.GetSpacing));
        }

        internal BlendMode5 GetSpacing(SvgTextPath element)
        {
            return element.Spacing;
        }

        /// <summary>
        /// Href uses PropertyKey14 with an SvgAnimatedString getter.
        /// </summary>
        internal void BindHref(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580670134)).WithValueDatum(PropertyKeys.PropertyKey14);
            property.WithGetter(new Func<SvgTextPath, SvgAnimatedString>(Cache.GetHref));
        }

        internal SvgAnimatedString GetHref(SvgTextPath element)
        {
            return element.Href;
        }

        /// <summary>
        /// Registers five property items in order: X and Y through bind methods, Dx inline, then
        /// BindY2 and BindRotate. X, Y and Dx all use the PropertyKey8 datum with
        /// AnimatedLengthList getters.
        /// </summary>
        internal void ConfigureTextPosition(NodeDefinition.Builder2 builder)
        {
            NodeDefinition.Builder2 node = builder.SetType<PositionedElement4>(10).WithParent(PropertyKeys.PropertyKey120);
            node.AddNrqItem(Cache.BindCoordinateX)
                .AddNrqItem(Cache.BindCoordinateY)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580455652)).WithValueDatum(PropertyKeys.PropertyKey8)
                    .WithGetter(new Func<PositionedElement4, AnimatedLengthList>(element => element.Dx)))
                .AddNrqItem(Cache.BindY2)
                .AddNrqItem(Cache.BindRotate);
        }

        /// <summary>
        /// X binding; its getter is GetX, which returns the element's X list.
        /// </summary>
        internal void BindCoordinateX(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.PropertyKey8);
            property.WithGetter(new Func<PositionedElement4, AnimatedLengthList>(Cache.GetX));
        }

        internal AnimatedLengthList GetX(PositionedElement4 element)
        {
            return element.X;
        }

        /// <summary>
        /// Y binding, shaped like the X binding with the same PropertyKey8 datum but a different
        /// decoded name.
        /// </summary>
        internal void BindCoordinateY(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.PropertyKey8);
            property.WithGetter(new Func<PositionedElement4, AnimatedLengthList>(Cache.ReadY));
        }
    }
}
