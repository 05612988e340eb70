internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Registers a read/write property on AnimatedNumberList3 whose value type is
        /// PropertyKey78. The getter is an inline lambda that reads BaseVal, and the setter is
        /// SetLengthBaseValue. Every base-value binding in this file passes the same name argument,
        /// 1580386435. Every matching anim-value binding passes 1580386449. So each wrapper type
        /// exposes its base and animated values under one shared pair of names.
        /// </summary>
        internal void BindLengthBaseValue(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386435))
                .WithValueDatum(PropertyKeys.PropertyKey78)
                .WithAccessors<AnimatedNumberList3, SvgNumberList>(list => list.BaseVal, SetLengthBaseValue);
        }

        /// <summary>
        /// Setter half of the accessor pair registered in BindLengthBaseValue. It assigns the
        /// incoming SvgNumberList to BaseVal and does no conversion or checking of its own.
        /// </summary>
        internal void SetLengthBaseValue(AnimatedNumberList3 list, SvgNumberList value)
        {
            list.BaseVal = value;
        }

        internal SvgNumberList GetLengthAnimValue(AnimatedNumberList3 list)
        {
            return list.AnimVal;
        }

        /// <summary>
        /// Follows the BindLengthBaseValue pattern for AnimatedPreserveAspectRatio, reading and
        /// writing through GetAngleBaseValue and SetAngleBaseValue. BindAngleAnimValue uses the
        /// same datum key, PropertyKey107. So the base and animated views report one value type and
        /// differ only in whether they can be written.
        /// </summary>
        internal void BindAngleBaseValue(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386435))
                .WithValueDatum(PropertyKeys.PropertyKey107)
                .WithAccessors<AnimatedPreserveAspectRatio, SvgAspectRatio>(GetAngleBaseValue, SetAngleBaseValue);
        }

        internal SvgAspectRatio GetAngleBaseValue(AnimatedPreserveAspectRatio ratio)
        {
            return ratio.BaseVal;
        }

        internal void SetAngleBaseValue(AnimatedPreserveAspectRatio ratio, SvgAspectRatio value)
        {
            ratio.BaseVal = value;
        }

        /// <summary>
        /// Uses WithGetter instead of WithAccessors, so the animated value is registered without a
        /// setter. Through these bindings only BaseVal can be assigned.
        /// </summary>
        internal void BindAngleAnimValue(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386449))
                .WithValueDatum(PropertyKeys.PropertyKey107)
                .WithGetter<AnimatedPreserveAspectRatio, SvgAspectRatio>(GetAngleAnimValue);
        }

        internal SvgAspectRatio GetAngleAnimValue(AnimatedPreserveAspectRatio ratio)
        {
            return ratio.AnimVal;
        }

        /// <summary>
        /// Registers MappingState as a node type and attaches the base/anim property pair defined
        /// next. Both properties are typed by PropertyKey109 as SvgRectangle. Unlike the element
        /// registrations further down, this one makes no WithParent call.
        /// </summary>
        internal void BindStopHandlers(NodeDefinition.Builder2 node)
        {
            node.SetType<MappingState>(10)
                .AddNrqItem(BindNumberBaseValue)
                .AddNrqItem(BindNumberAnimValue);
        }

        /// <summary>
        /// The setter is an inline lambda rather than a named method. It assigns the incoming
        /// SvgRectangle straight to MappingState.BaseVal, which makes this the writable half of the
        /// pair.
        /// </summary>
        internal void BindNumberBaseValue(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386435))
                .WithValueDatum(PropertyKeys.PropertyKey109)
                .WithAccessors<MappingState, SvgRectangle>(GetNumberBaseValue, (state, rectangle) => state.BaseVal = rectangle);
        }

        internal SvgRectangle GetNumberBaseValue(MappingState state)
        {
            return state.BaseVal;
        }

        internal void BindNumberAnimValue(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386449))
                .WithValueDatum(PropertyKeys.PropertyKey109)
                .WithGetter<MappingState, SvgRectangle>(GetNumberAnimValue);
        }

        internal SvgRectangle GetNumberAnimValue(MappingState state)
        {
            return state.AnimVal;
        }

        /// <summary>
        /// Registers SvgAnimatedString in the same shape as BindStopHandlers: a writable base value
        /// and a read-only animated value. Both use MessageSchema.StringColumn as their datum
        /// instead of a PropertyKeys entry.
        /// </summary>
        internal void BindRectHandlers(NodeDefinition.Builder2 node)
        {
            node.SetType<SvgAnimatedString>(10)
                .AddNrqItem(BindStringBaseValue)
                .AddNrqItem(BindStringAnimValue);
        }

        internal void BindStringBaseValue(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386435))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<SvgAnimatedString, string>(GetStringBaseValue, SetStringBaseValue);
        }

        internal string GetStringBaseValue(SvgAnimatedString text)
        {
            return text.BaseVal;
        }

        internal void SetStringBaseValue(SvgAnimatedString text, string value)
        {
            text.BaseVal = value;
        }

        internal void BindStringAnimValue(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386449))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<SvgAnimatedString, string>(GetStringAnimValue);
        }

        internal string GetStringAnimValue(SvgAnimatedString text)
        {
            return text.AnimVal;
        }

        /// <summary>
        /// Read/write binding on CombinedMap, whose BaseVal is a TransformList typed by
        /// PropertyKey126. The getter is inlined and the setter is SetRectBaseValue.
        /// </summary>
        internal void BindRectBaseValue(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386435))
                .WithValueDatum(PropertyKeys.PropertyKey126)
                .WithAccessors<CombinedMap, TransformList>(map => map.BaseVal, SetRectBaseValue);
        }

        internal void SetRectBaseValue(CombinedMap map, TransformList value)
        {
            map.BaseVal = value;
        }

        /// <summary>
        /// Read-only partner of BindRectBaseValue with the same datum, PropertyKey126. Only
        /// GetRectAnimValue is registered, so AnimVal cannot be assigned through this binding.
        /// </summary>
        internal void BindRectAnimValue(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386449))
                .WithValueDatum(PropertyKeys.PropertyKey126)
                .WithGetter<CombinedMap, TransformList>(GetRectAnimValue);
        }

        internal TransformList GetRectAnimValue(CombinedMap map)
        {
            return map.AnimVal;
        }

        /// <summary>
        /// Registers SvgFilterElement as a node type under parent key PropertyKey19. No properties
        /// or functions are attached to it here.
        /// </summary>
        internal void BindFilterHandlers(NodeDefinition.Builder2 node)
        {
            node.SetType<SvgFilterElement>(10).WithParent(PropertyKeys.PropertyKey19);
        }

        /// <summary>
        /// Registers AnimationElement under PropertyKey30, the same parent key ClipPathElement
        /// uses. It gets four getter-only properties through AddNrqItem and seven callable
        /// functions through AddJgzItem. The first function is built inline, takes no arguments,
        /// and is handled by ResetElement.
        /// </summary>
        internal void BindTextHandlers(NodeDefinition.Builder2 node)
        {
            node.SetType<AnimationElement>(10).WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(BindTextLengthHandlers)
                .AddNrqItem(BindRequiredFeatures)
                .AddNrqItem(BindRequiredExtensions)
                .AddNrqItem(BindSystemLanguage)
                .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580387086))
                    .WithHandler<AnimationElement>(ResetElement))
                .AddJgzItem(BindFloatBaseValue)
                .AddJgzItem(ClearElement)
                .AddJgzItem(BindFloatAnimValue)
                .AddJgzItem(BindFloatAnimOnly)
                .AddJgzItem(BindFloatAnimValueGetter)
                .AddJgzItem(BindFloatRange);
        }

        /// <summary>
        /// Exposes AnimationElement.TargetElement as read-only. Its datum, PropertyKey30, is the
        /// same key passed to WithParent for AnimationElement and ClipPathElement.
        /// </summary>
        internal void BindTextLengthHandlers(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386471))
                .WithValueDatum(PropertyKeys.PropertyKey30)
                .WithGetter<AnimationElement, SvgElement>(GetTargetElement);
        }

        internal SvgElement GetTargetElement(AnimationElement element)
        {
            return element.TargetElement;
        }

        /// <summary>
        /// RequiredFeatures, RequiredExtensions and SystemLanguage all use datum PropertyKey115
        /// with SvgStringList values. None of them has a setter, so the properties themselves
        /// cannot be reassigned through these bindings.
        /// </summary>
        internal void BindRequiredFeatures(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386483))
                .WithValueDatum(PropertyKeys.PropertyKey115)
                .WithGetter<AnimationElement, SvgStringList>(GetRequiredFeatures);
        }

        internal SvgStringList GetRequiredFeatures(AnimationElement element)
        {
            return element.RequiredFeatures;
        }

        internal void BindRequiredExtensions(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580387160))
                .WithValueDatum(PropertyKeys.PropertyKey115)
                .WithGetter<AnimationElement, SvgStringList>(GetRequiredExtensions);
        }

        internal SvgStringList GetRequiredExtensions(AnimationElement element)
        {
            return element.RequiredExtensions;
        }

        internal void BindSystemLanguage(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580387171))
                .WithValueDatum(PropertyKeys.PropertyKey115)
                .WithGetter<AnimationElement, SvgStringList>(element => element.SystemLanguage);
        }

        /// <summary>
        /// Handler for the inline no-argument function in BindTextHandlers. It just delegates to
        /// BeginElement on the element.
        /// </summary>
        internal void ResetElement(AnimationElement element)
        {
            element.BeginElement();
        }

        /// <summary>
        /// Declares a function that takes one float argument. AddRule gives the argument a name
        /// (the same name argument BindFloatAnimValue passes), the FloatColumn type, and false as
        /// its third flag. The handler then forwards the value to BeginElementAt.
        /// </summary>
        internal void BindFloatBaseValue(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580387099))
                .AddRule(StringDecoder2.GetString(1580448165), MessageSchema.FloatColumn, false)
                .WithHandler<AnimationElement, float>(SetFloatBaseValue);
        }

        /// <summary>
        /// Passes the float it receives unchanged to BeginElementAt as the offset. No range check
        /// is made here, so negative or non-finite values reach the element as given.
        /// </summary>
        internal void SetFloatBaseValue(AnimationElement element, float offset)
        {
            element.BeginElementAt(offset);
        }

        /// <summary>
        /// Registers a no-argument function whose handler is CommitElement, which calls EndElement
        /// on the element.
        /// </summary>
        internal void ClearElement(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580387110))
                .WithHandler<AnimationElement>(CommitElement);
        }

        internal void CommitElement(AnimationElement element)
        {
            element.EndElement();
        }

        /// <summary>
        /// Counterpart of BindFloatBaseValue with the same single float rule. Its handler calls
        /// EndElementAt instead, so the two functions differ only in name and in which element
        /// method receives the offset.
        /// </summary>
        internal void BindFloatAnimValue(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580387121))
                .AddRule(StringDecoder2.GetString(1580448165), MessageSchema.FloatColumn, false)
                .WithHandler<AnimationElement, float>(SetFloatAnimValue);
        }

        internal void SetFloatAnimValue(AnimationElement element, float offset)
        {
            element.EndElementAt(offset);
        }

        /// <summary>
        /// A function with no argument rules. WithOption(FloatColumn) goes with a handler that
        /// returns a float, here GetStartTime. BindFloatAnimValueGetter and BindFloatRange have the
        /// same shape for GetCurrentTime and GetSimpleDuration.
        /// </summary>
        internal void BindFloatAnimOnly(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580387266))
                .WithOption(MessageSchema.FloatColumn)
                .WithHandler<AnimationElement, float>(GetFloatCurrent);
        }

        /// <summary>
        /// Returns what GetStartTime yields without caching it. Each call of the bound function
        /// therefore reads the element's state at that moment.
        /// </summary>
        internal float GetFloatCurrent(AnimationElement element)
        {
            return element.GetStartTime();
        }

        internal void BindFloatAnimValueGetter(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580387311))
                .WithOption(MessageSchema.FloatColumn)
                .WithHandler<AnimationElement, float>(element => element.GetCurrentTime());
        }

        /// <summary>
        /// Float-returning function backed by GetFloatRange. It reads GetSimpleDuration from the
        /// element each time it is called.
        /// </summary>
        internal void BindFloatRange(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580387322))
                .WithOption(MessageSchema.FloatColumn)
                .WithHandler<AnimationElement, float>(GetFloatRange);
        }

        internal float GetFloatRange(AnimationElement element)
        {
            return element.GetSimpleDuration();
        }

        /// <summary>
        /// Registers SvgCircleElement under PropertyKey63 with three getter-only LengthBinder
        /// properties for Cx, Cy and R, all typed by PropertyKey7. The R property is built inline
        /// rather than through a named binder like the other two.
        /// </summary>
        internal void BindNhqHandlers(NodeDefinition.Builder2 node)
        {
            node.SetType<SvgCircleElement>(10).WithParent(PropertyKeys.PropertyKey63)
                .AddNrqItem(BindCxBase)
                .AddNrqItem(BindCy)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580717644))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<SvgCircleElement, LengthBinder>(GetR));
        }

        internal void BindCxBase(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580377695))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgCircleElement, LengthBinder>(GetCx);
        }

        internal LengthBinder GetCx(SvgCircleElement circle)
        {
            return circle.Cx;
        }

        internal void BindCy(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580630770))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgCircleElement, LengthBinder>(GetCy);
        }

        internal LengthBinder GetCy(SvgCircleElement circle)
        {
            return circle.Cy;
        }

        internal LengthBinder GetR(SvgCircleElement circle)
        {
            return circle.R;
        }

        /// <summary>
        /// ClipPathElement shares parent key PropertyKey30 with AnimationElement and adds two
        /// read-only properties. ClipPathUnits is a BlendMode5 typed by PropertyKey5, and Transform
        /// is a CombinedMap typed by PropertyKey15.
        /// </summary>
        internal void BindClipHandlers(NodeDefinition.Builder2 node)
        {
            node.SetType<ClipPathElement>(10).WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(BindClipPathUnits)
                .AddNrqItem(BindTransform);
        }

        internal void BindClipPathUnits(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580387202))
                .WithValueDatum(PropertyKeys.PropertyKey5)
                .WithGetter<ClipPathElement, BlendMode5>(GetClipPathUnits);
        }

        internal BlendMode5 GetClipPathUnits(ClipPathElement clipPath)
        {
            return clipPath.ClipPathUnits;
        }

        /// <summary>
        /// Transform returns the CombinedMap object itself. The bindings in BindRectBaseValue and
        /// BindRectAnimValue take a CombinedMap, so base and animated TransformList access is
        /// defined there rather than on ClipPathElement.
        /// </summary>
        internal void BindTransform(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580706934))
                .WithValueDatum(PropertyKeys.PropertyKey15)
                .WithGetter<ClipPathElement, CombinedMap>(GetTransform);
        }

        internal CombinedMap GetTransform(ClipPathElement clipPath)
        {
            return clipPath.Transform;
        }

        /// <summary>
        /// Registers SvgColor under MessageSchema.SchemaSlot014. It gets three read-only
        /// properties, one inline string-argument function handled by SetText, two more functions,
        /// and four named ushort constants with values 0 to 3. The constants use UshortColumn, the
        /// same datum as the ColorType property from BindUshortValue. The inline function's
        /// argument rule reuses the name argument that BindHqtmValue gives the RgbColor property.
        /// </summary>
        internal void BindDsaHandlers(NodeDefinition.Builder2 node)
        {
            node.SetType<SvgColor>(10).WithParent(MessageSchema.SchemaSlot014)
                .AddNrqItem(BindUshortValue)
                .AddNrqItem(BindHqtmValue)
                .AddNrqItem(BindHqtn)
                .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580387036))
                    .AddRule(StringDecoder2.GetString(1580386878), MessageSchema.StringColumn, false)
                    .WithHandler<SvgColor, string>(SetText))
                .AddJgzItem(BindAttributeSetter)
                .AddJgzItem(BindPairedAttributeSetter)
                .AddNamedValue(StringDecoder2.GetString(1580387246), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580387250), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580386897), MessageSchema.UshortColumn, (ushort)2)
                .AddNamedValue(StringDecoder2.GetString(1580386831), MessageSchema.UshortColumn, (ushort)3);
        }

        /// <summary>
        /// Exposes ColorType as a read-only ushort. No setter is registered, so changing it is left
        /// to calls such as the SetText function.
        /// </summary>
        internal void BindUshortValue(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386862))
                .WithValueDatum(MessageSchema.UshortColumn)
                .WithGetter<SvgColor, ushort>(GetUshortValue);
        }

        internal ushort GetUshortValue(SvgColor color)
        {
            return color.ColorType;
        }

        /// <summary>
        /// Exposes RgbColor as RgbColor4 with CachedSymbols.RgbColorType as its datum. It is the
        /// one property in this file whose type comes from CachedSymbols rather than PropertyKeys
        /// or MessageSchema.
        /// </summary>
        internal void BindHqtmValue(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386878))
                .WithValueDatum(CachedSymbols.RgbColorType)
                .WithGetter<SvgColor, RgbColor4>(GetHqtm);
        }

        internal RgbColor4 GetHqtm(SvgColor color)
        {
            return color.RgbColor;
        }

        /// <summary>
        /// Read-only IccColor property typed by PropertyKey66, with its getter written inline.
        /// </summary>
        internal void BindHqtn(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580387023))
                .WithValueDatum(PropertyKeys.PropertyKey66)
                .WithGetter<SvgColor, IccColor>(color => color.IccColor);
        }

        /// <summary>
        /// Handler for the string-argument function in BindDsaHandlers. It passes the string
        /// straight to SetRgbColor, so any parsing of the text is left to that method.
        /// </summary>
        internal void SetText(SvgColor color, string value)
        {
            color.SetRgbColor(value);
        }
    }
}
