/*
 * Fills a set of fluent builders that describe SVG DOM types to a binding registry: each Build or
 * Configure method registers a node type with a parent datum, a list of properties and, in some
 * cases, callable functions or ushort named constants. Node pipelines pass the Bind methods as
 * delegates to AddNrqItem or AddJgzItem, and the builder invokes them with a fresh property or
 * function builder. Each Bind method sets a name taken from StringDecoder2 by integer key, a value
 * datum from MessageSchema or PropertyKeys, and a getter (one also gets a setter) that reads
 * straight from the element. No state is kept between calls, so the methods can run in any order.
 */
using System;

internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Passes the caller's event type straight to the document's CreateEvent with no checking
        /// or caching, so any handling of an unrecognized type is whatever CreateEvent does.
        /// </summary>
        internal DomEvent LookupEntry(SvgDocument document, string eventType)
        {
            return document.CreateEvent(eventType);
        }

        /// <summary>
        /// Declares a callable function. The option datum SchemaSlot012 is the same datum BindStyle
        /// uses for ICssStyleDeclaration values. The two rules are added in the same order as the
        /// handler's element and string parameters, each with the flag false. In the handler's four
        /// type arguments the last, ICssStyleDeclaration, is the return type, which is why the
        /// lambda takes only three arguments.
        /// </summary>
        internal void RegisterRouteHandler(FunctionBinding.Builder2 builder)
        {
            builder
                .WithName(StringDecoder2.GetString(1580461926))
                .WithOption(MessageSchema.SchemaSlot012)
                .AddRule(StringDecoder2.GetString(1580461839), MessageSchema.SchemaSlot028, false)
                .AddRule(StringDecoder2.GetString(1580461825), MessageSchema.StringColumn, false)
                .WithHandler<SvgDocument, Element6, string, ICssStyleDeclaration>(
                    (SvgDocument document, Element6 element, string pseudoElement) => document.GetOverrideStyle(element, pseudoElement));
        }

        /// <summary>
        /// Registers SvgElement under parent SchemaSlot028, the same datum the route handler's
        /// element rule uses. It then adds six properties in a fixed sequence: id, owner, viewport,
        /// the inline class-name property, the long-valued entry and style. After those come two
        /// parameterless functions that focus and blur the element.
        /// </summary>
        internal void BuildElementPipeline(NodeDefinition.Builder2 builder)
        {
            builder
                .SetType<SvgElement>(10)
                .WithParent(MessageSchema.SchemaSlot028)
                .AddNrqItem(BindElementId)
                .AddNrqItem(BindOwnerElement)
                .AddNrqItem(BindViewportElement)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580436876))
                    .WithValueDatum(PropertyKeys.PropertyKey14)
                    .WithGetter<SvgElement, SvgAnimatedString>(GetClassName))
                .AddNrqItem(BindOffsetValue)
                .AddNrqItem(BindStyle)
                .AddJgzItem(RegisterElementAction)
                .AddJgzItem(RegisterSecondaryAction);
        }

        /// <summary>
        /// The only binding in this file given both a getter and a setter through WithAccessors.
        /// Writes assign the element's Id directly, so any value the caller supplies, null
        /// included, reaches the Id property unchanged.
        /// </summary>
        internal void BindElementId(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580718051))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<SvgElement, string>(GetElementId, (element, value) => element.Id = value);
        }

        internal string GetElementId(SvgElement element)
        {
            return element.Id;
        }

        /// <summary>
        /// The getter is typed to return Document7 even though it reads OwnerSVGElement, and it
        /// pairs that with datum PropertyKey117.
        /// </summary>
        internal void BindOwnerElement(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580389500))
                .WithValueDatum(PropertyKeys.PropertyKey117)
                .WithGetter<SvgElement, Document7>(element => element.OwnerSVGElement);
        }

        /// <summary>
        /// Uses datum PropertyKey30, which the blend-filter and component-transfer pipelines also
        /// pass to WithParent.
        /// </summary>
        internal void BindViewportElement(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580389386))
                .WithValueDatum(PropertyKeys.PropertyKey30)
                .WithGetter<SvgElement, SvgElement>(GetViewportElement);
        }

        internal SvgElement GetViewportElement(SvgElement element)
        {
            return element.ViewportElement;
        }

        internal SvgAnimatedString GetClassName(SvgElement element)
        {
            return element.ClassName;
        }

        /// <summary>
        /// Publishes the element's TabIndex under MessageSchema.LongColumn through GetOffsetValue.
        /// </summary>
        internal void BindOffsetValue(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580461566))
                .WithValueDatum(MessageSchema.LongColumn)
                .WithGetter<SvgElement, long>(GetOffsetValue);
        }

        internal long GetOffsetValue(SvgElement element)
        {
            return element.TabIndex;
        }

        /// <summary>
        /// Style values carry datum SchemaSlot012, matching the option set on the function in
        /// RegisterRouteHandler.
        /// </summary>
        internal void BindStyle(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580698838))
                .WithValueDatum(MessageSchema.SchemaSlot012)
                .WithGetter<SvgElement, ICssStyleDeclaration>(GetStyle);
        }

        internal ICssStyleDeclaration GetStyle(SvgElement element)
        {
            return element.Style;
        }

        /// <summary>
        /// Registers a function whose handler takes only the element and returns nothing. Calling
        /// it runs RunElementAction, which focuses the element.
        /// </summary>
        internal void RegisterElementAction(FunctionBinding.Builder2 builder)
        {
            builder
                .WithName(StringDecoder2.GetString(1580435138))
                .WithHandler<SvgElement>(RunElementAction);
        }

        internal void RunElementAction(SvgElement element)
        {
            element.Focus();
        }

        /// <summary>
        /// Counterpart of RegisterElementAction: same shape, but the handler blurs the element
        /// instead of focusing it.
        /// </summary>
        internal void RegisterSecondaryAction(FunctionBinding.Builder2 builder)
        {
            builder
                .WithName(StringDecoder2.GetString(1580435360))
                .WithHandler<SvgElement>(RunSecondaryAction);
        }

        internal void RunSecondaryAction(SvgElement element)
        {
            element.Blur();
        }

        /// <summary>
        /// Registers AnimationElement3 under parent SchemaSlot076 and adds nothing else, so the
        /// node gets no properties, functions or constants from this method.
        /// </summary>
        internal void ConfigureAnimationQuery(NodeDefinition.Builder2 builder)
        {
            builder
                .SetType<AnimationElement3>(10)
                .WithParent(MessageSchema.SchemaSlot076);
        }

        /// <summary>
        /// Registers SvgEllipseElement under parent PropertyKey63 with four LengthBinder
        /// properties, all using datum PropertyKey7. The first is defined inline and the remaining
        /// three go through Bind methods, and they are registered in that order.
        /// </summary>
        internal void BuildEllipsePipeline(NodeDefinition.Builder2 builder)
        {
            builder
                .SetType<SvgEllipseElement>(10)
                .WithParent(PropertyKeys.PropertyKey63)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580377695))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<SvgEllipseElement, LengthBinder>(ellipse => ellipse.Cx))
                .AddNrqItem(BindEllipseCx)
                .AddNrqItem(BindEllipseRx)
                .AddNrqItem(BindEllipseRy);
        }

        /// <summary>
        /// Second ellipse property. Its value comes from GetEllipseCx, and like the others it uses
        /// PropertyKey7.
        /// </summary>
        internal void BindEllipseCx(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580630770))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgEllipseElement, LengthBinder>(GetEllipseCx);
        }

        internal LengthBinder GetEllipseCx(SvgEllipseElement ellipse)
        {
            return ellipse.Cy;
        }

        /// <summary>
        /// Third ellipse property, reading Rx through GetEllipseRx.
        /// </summary>
        internal void BindEllipseRx(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580378945))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgEllipseElement, LengthBinder>(GetEllipseRx);
        }

        internal LengthBinder GetEllipseRx(SvgEllipseElement ellipse)
        {
            return ellipse.Rx;
        }

        /// <summary>
        /// Fourth ellipse property. The getter is an inline lambda rather than a named method.
        /// </summary>
        internal void BindEllipseRy(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580378968))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgEllipseElement, LengthBinder>(ellipse => ellipse.Ry);
        }

        /// <summary>
        /// Registers SvgException with no WithParent call, unlike the element pipelines. It adds
        /// one ushort property and three named ushort constants with the values 0, 1 and 2, in that
        /// order, each named by its own decoder key.
        /// </summary>
        internal void BuildCounterPipeline(NodeDefinition.Builder2 builder)
        {
            builder
                .SetType<SvgException>(10)
                .AddNrqItem(BindCounterValue)
                .AddNamedValue(StringDecoder2.GetString(1580389392), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580389435), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580389599), MessageSchema.UshortColumn, (ushort)2);
        }

        /// <summary>
        /// Uses UshortColumn, the same column as the named constants in BuildCounterPipeline, so
        /// the error code and those constants share one value datum.
        /// </summary>
        internal void BindCounterValue(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580671431))
                .WithValueDatum(MessageSchema.UshortColumn)
                .WithGetter<SvgException, ushort>(GetCounterValue);
        }

        internal ushort GetCounterValue(SvgException exception)
        {
            return exception.ErrorCode;
        }

        /// <summary>
        /// Registers BlendFilterElement under parent PropertyKey30 and adds eight properties: two
        /// string inputs, the mode, x, y, width, height and result. It then adds seventeen ushort
        /// constants numbered 0 through 16 in ascending order, each with its own decoder key. Each
        /// length property uses PropertyKey7 and each string property uses PropertyKey14.
        /// </summary>
        internal void BuildFilterPipeline(NodeDefinition.Builder2 builder)
        {
            builder
                .SetType<BlendFilterElement>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580390044))
                    .WithValueDatum(PropertyKeys.PropertyKey14)
                    .WithGetter<BlendFilterElement, SvgAnimatedString>(GetFilterIn1))
                .AddNrqItem(BindFilterIn1)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580437470))
                    .WithValueDatum(PropertyKeys.PropertyKey5)
                    .WithGetter<BlendFilterElement, BlendMode5>(GetFilterMode))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580719855))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<BlendFilterElement, LengthBinder>(GetFilterX))
                .AddNrqItem(BindFilterY)
                .AddNrqItem(BindFilterWidth)
                .AddNrqItem(BindFilterHeight)
                .AddNrqItem(BindFilterResult)
                .AddNamedValue(StringDecoder2.GetString(1580389631), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580389532), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580389538), MessageSchema.UshortColumn, (ushort)2)
                .AddNamedValue(StringDecoder2.GetString(1580390210), MessageSchema.UshortColumn, (ushort)3)
                .AddNamedValue(StringDecoder2.GetString(1580390240), MessageSchema.UshortColumn, (ushort)4)
                .AddNamedValue(StringDecoder2.GetString(1580390150), MessageSchema.UshortColumn, (ushort)5)
                .AddNamedValue(StringDecoder2.GetString(1580390183), MessageSchema.UshortColumn, (ushort)6)
                .AddNamedValue(StringDecoder2.GetString(1580390340), MessageSchema.UshortColumn, (ushort)7)
                .AddNamedValue(StringDecoder2.GetString(1580390369), MessageSchema.UshortColumn, (ushort)8)
                .AddNamedValue(StringDecoder2.GetString(1580390275), MessageSchema.UshortColumn, (ushort)9)
                .AddNamedValue(StringDecoder2.GetString(1580390333), MessageSchema.UshortColumn, (ushort)10)
                .AddNamedValue(StringDecoder2.GetString(1580389983), MessageSchema.UshortColumn, (ushort)11)
                .AddNamedValue(StringDecoder2.GetString(1580390009), MessageSchema.UshortColumn, (ushort)12)
                .AddNamedValue(StringDecoder2.GetString(1580389912), MessageSchema.UshortColumn, (ushort)13)
                .AddNamedValue(StringDecoder2.GetString(1580389949), MessageSchema.UshortColumn, (ushort)14)
                .AddNamedValue(StringDecoder2.GetString(1580390111), MessageSchema.UshortColumn, (ushort)15)
                .AddNamedValue(StringDecoder2.GetString(1580390114), MessageSchema.UshortColumn, (ushort)16);
        }

        internal SvgAnimatedString GetFilterIn1(BlendFilterElement filter)
        {
            return filter.FirstInput;
        }

        /// <summary>
        /// Second string-input property of the blend filter, registered with its own name key and
        /// read through GetFilterIn2.
        /// </summary>
        internal void BindFilterIn1(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580390038))
                .WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<BlendFilterElement, SvgAnimatedString>(GetFilterIn2);
        }

        internal SvgAnimatedString GetFilterIn2(BlendFilterElement filter)
        {
            return filter.SecondInput;
        }

        internal BlendMode5 GetFilterMode(BlendFilterElement filter)
        {
            return filter.Mode;
        }

        internal LengthBinder GetFilterX(BlendFilterElement filter)
        {
            return filter.XPosition;
        }

        /// <summary>
        /// The name key 1580719866 is shared with BindNodeY.
        /// </summary>
        internal void BindFilterY(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580719866))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<BlendFilterElement, LengthBinder>(GetFilterY);
        }

        internal LengthBinder GetFilterY(BlendFilterElement filter)
        {
            return filter.YPosition;
        }

        /// <summary>
        /// The name key 1580724628 is shared with BindNodeWidth.
        /// </summary>
        internal void BindFilterWidth(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580724628))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<BlendFilterElement, LengthBinder>(GetFilterWidth);
        }

        internal LengthBinder GetFilterWidth(BlendFilterElement filter)
        {
            return filter.Width;
        }

        /// <summary>
        /// Height of the blend-filter region, using PropertyKey7 like the other lengths.
        /// </summary>
        internal void BindFilterHeight(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580725828))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<BlendFilterElement, LengthBinder>(GetFilterHeight);
        }

        internal LengthBinder GetFilterHeight(BlendFilterElement filter)
        {
            return filter.Height;
        }

        /// <summary>
        /// Result string, using PropertyKey14. It is the last property added before the named
        /// constants.
        /// </summary>
        internal void BindFilterResult(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580435231))
                .WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<BlendFilterElement, SvgAnimatedString>(GetFilterResult);
        }

        internal SvgAnimatedString GetFilterResult(BlendFilterElement filter)
        {
            return filter.Result;
        }

        /// <summary>
        /// Binds FilterEffect's In1 with the same name key and PropertyKey14 datum as the
        /// first-input properties of the blend and component-transfer pipelines.
        /// </summary>
        internal void BindEffectIn1(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580390044))
                .WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<FilterEffect, SvgAnimatedString>(GetEffectIn1);
        }

        internal SvgAnimatedString GetEffectIn1(FilterEffect effect)
        {
            return effect.In1;
        }

        /// <summary>
        /// Exposes Type as a BlendMode5 under PropertyKey5.
        /// </summary>
        internal void BindEffectType(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580698809))
                .WithValueDatum(PropertyKeys.PropertyKey5)
                .WithGetter<FilterEffect, BlendMode5>(GetEffectType);
        }

        internal BlendMode5 GetEffectType(FilterEffect effect)
        {
            return effect.Type;
        }

        /// <summary>
        /// Returns the Values list as AnimatedNumberList3. No Bind method in this file wraps it.
        /// </summary>
        internal AnimatedNumberList3 GetEffectValues(FilterEffect effect)
        {
            return effect.Values;
        }

        /// <summary>
        /// Binds FilterEffect's X with the name key and PropertyKey7 datum shared by the other
        /// x-position properties.
        /// </summary>
        internal void BindEffectX(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580719855))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<FilterEffect, LengthBinder>(GetEffectX);
        }

        internal LengthBinder GetEffectX(FilterEffect effect)
        {
            return effect.X;
        }

        /// <summary>
        /// Plain getter for the effect's Width. No Bind method in this file wraps it.
        /// </summary>
        internal LengthBinder GetEffectWidth(FilterEffect effect)
        {
            return effect.Width;
        }

        /// <summary>
        /// Plain getter for the effect's Result string. No Bind method in this file wraps it.
        /// </summary>
        internal SvgAnimatedString GetEffectResult(FilterEffect effect)
        {
            return effect.Result;
        }

        /// <summary>
        /// Registers ComponentTransferElement under parent PropertyKey30 with six properties:
        /// input, x, y, width, height and result. Their names and data match the blend filter's
        /// counterparts, but this pipeline adds no named constants.
        /// </summary>
        internal void BuildNodePipeline(NodeDefinition.Builder2 builder)
        {
            builder
                .SetType<ComponentTransferElement>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(BindNodeIn1)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580719855))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<ComponentTransferElement, LengthBinder>(GetNodeX))
                .AddNrqItem(BindNodeY)
                .AddNrqItem(BindNodeWidth)
                .AddNrqItem(BindNodeHeight)
                .AddNrqItem(BindNodeResult);
        }

        /// <summary>
        /// Input string for the component-transfer node, with the same name key and PropertyKey14
        /// datum as BindEffectIn1.
        /// </summary>
        internal void BindNodeIn1(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580390044))
                .WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<ComponentTransferElement, SvgAnimatedString>(GetNodeIn1);
        }

        internal SvgAnimatedString GetNodeIn1(ComponentTransferElement node)
        {
            return node.In1;
        }

        internal LengthBinder GetNodeX(ComponentTransferElement node)
        {
            return node.X;
        }

        /// <summary>
        /// Shares name key 1580719866 with BindFilterY.
        /// </summary>
        internal void BindNodeY(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580719866))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<ComponentTransferElement, LengthBinder>(GetNodeY);
        }

        internal LengthBinder GetNodeY(ComponentTransferElement node)
        {
            return node.Y;
        }

        /// <summary>
        /// Width uses the same name key and PropertyKey7 datum as BindFilterWidth.
        /// </summary>
        internal void BindNodeWidth(PropertyDefinition.Builder2 property)
        {
            property
                .WithName(StringDecoder2.GetString(1580724628))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<ComponentTransferElement, LengthBinder>(GetNodeWidth);
        }

        internal LengthBinder GetNodeWidth(ComponentTransferElement node)
        {
            return node.Width;
        }
    }
}
