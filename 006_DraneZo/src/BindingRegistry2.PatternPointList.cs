internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Registers X and Y on RelativeMoveToSegment as float properties with both a getter and a
        /// setter, so writes go straight to the segment. Each delegate field is filled on the first
        /// call and then reused, because `??` skips the assignment once the field is non-null.
        /// </summary>
        internal void RegisterPointBindings(NodeDefinition.Builder2 builder)
        {
            // X is built by an inline lambda and Y by BindPointY, but both end up the same: name,
            // float column, then the get/set pair. The X name id 1580719855 is also used for the
            // pattern's X and SvgPoint's X, and the Y id 1580719866 likewise, so all three types
            // expose matching member names.
            builder.SetType<RelativeMoveToSegment>(10)
                .WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(cachedPointXBinding ?? (cachedPointXBinding = property => property
                    .WithName(StringDecoder2.GetString(1580719855))
                    .WithValueDatum(MessageSchema.FloatColumn)
                    .WithAccessors<RelativeMoveToSegment, float>(
                        cachedPointXGetter ?? (cachedPointXGetter = Cache.GetPointX),
                        cachedPointXSetter ?? (cachedPointXSetter = Cache.SetPointX))))
                .AddNrqItem(cachedPointYBinding ?? (cachedPointYBinding = Cache.BindPointY));
        }

        /// <summary>
        /// This getter and the setter below read and write the segment's X field directly. No
        /// conversion or range check is done here, so any float passed in is stored as given.
        /// </summary>
        internal float GetPointX(RelativeMoveToSegment segment) => segment.X;

        internal void SetPointX(RelativeMoveToSegment segment, float value) => segment.X = value;

        /// <summary>
        /// Property callback for Y, stored in cachedPointYBinding by RegisterPointBindings. Its
        /// getter and setter delegates are cached on first use, just like X's.
        /// </summary>
        internal void BindPointY(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719866))
                .WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<RelativeMoveToSegment, float>(
                    cachedPointYGetter ?? (cachedPointYGetter = Cache.GetPointY),
                    cachedPointYSetter ?? (cachedPointYSetter = Cache.SetPointY));
        }

        internal float GetPointY(RelativeMoveToSegment segment) => segment.Y;

        internal void SetPointY(RelativeMoveToSegment segment, float value) => segment.Y = value;

        /// <summary>
        /// Registers thirteen properties on SvgPatternElement2, all read-only: each item uses
        /// WithGetter and never WithAccessors, so none of them can be assigned through these
        /// bindings. The element is registered under the parent key PropertyKeys.PropertyKey30.
        /// </summary>
        internal void RegisterViewBoxBindings(NodeDefinition.Builder2 builder)
        {
            // Two items, the required extensions and the view box, are built by lambdas passed
            // straight to AddNrqItem rather than kept in a cached binding field. Only their inner
            // getters are cached.
            builder.SetType<SvgPatternElement2>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(cachedPatternUnitsBinding ?? (cachedPatternUnitsBinding = Cache.BindPatternUnits))
                .AddNrqItem(cachedPatternContentUnitsBinding ?? (cachedPatternContentUnitsBinding = Cache.BindPatternContentUnits))
                .AddNrqItem(cachedPatternTransformBinding ?? (cachedPatternTransformBinding = Cache.BindPatternTransform))
                .AddNrqItem(cachedElementXBinding ?? (cachedElementXBinding = Cache.BindElementX))
                .AddNrqItem(cachedElementYBinding ?? (cachedElementYBinding = Cache.BindElementY))
                .AddNrqItem(cachedElementWidthBinding ?? (cachedElementWidthBinding = Cache.BindElementWidth))
                .AddNrqItem(cachedElementHeightBinding ?? (cachedElementHeightBinding = Cache.BindElementHeight))
                .AddNrqItem(cachedElementHrefBinding ?? (cachedElementHrefBinding = Cache.BindElementHref))
                .AddNrqItem(cachedRequiredFeaturesBinding ?? (cachedRequiredFeaturesBinding = Cache.BindRequiredFeatures3))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580387160))
                    .WithValueDatum(PropertyKeys.PropertyKey115)
                    .WithGetter<SvgPatternElement2, SvgStringList>(
                        cachedRequiredExtensionsGetter ?? (cachedRequiredExtensionsGetter = Cache.GetRequiredExtensions)))
                .AddNrqItem(cachedSystemLanguageBinding ?? (cachedSystemLanguageBinding = Cache.BindSystemLanguage3))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580391376))
                    .WithValueDatum(PropertyKeys.PropertyKey13)
                    .WithGetter<SvgPatternElement2, MappingState>(
                        cachedViewBoxGetter ?? (cachedViewBoxGetter = pattern => pattern.ViewBox)))
                .AddNrqItem(cachedPreserveAspectRatioBinding ?? (cachedPreserveAspectRatioBinding = Cache.BindPreserveAspectRatio2));
        }

        /// <summary>
        /// Pattern units and pattern content units both use the PropertyKey5 datum and read a
        /// BlendMode5 value. They differ only in name id and in which element property the getter
        /// reads.
        /// </summary>
        internal void BindPatternUnits(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580344201))
                .WithValueDatum(PropertyKeys.PropertyKey5)
                .WithGetter<SvgPatternElement2, BlendMode5>(
                    cachedPatternUnitsGetter ?? (cachedPatternUnitsGetter = Cache.GetPatternUnits));
        }

        /// <summary>
        /// Returns the element's PatternUnits unchanged; cached as the getter in BindPatternUnits.
        /// </summary>
        internal BlendMode5 GetPatternUnits(SvgPatternElement2 pattern) => pattern.PatternUnits;

        /// <summary>
        /// Same shape as BindPatternUnits but reads PatternContentUnits through
        /// GetPatternContentUnits.
        /// </summary>
        internal void BindPatternContentUnits(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580344218))
                .WithValueDatum(PropertyKeys.PropertyKey5)
                .WithGetter<SvgPatternElement2, BlendMode5>(
                    cachedPatternContentUnitsGetter ?? (cachedPatternContentUnitsGetter = Cache.GetPatternContentUnits));
        }

        internal BlendMode5 GetPatternContentUnits(SvgPatternElement2 pattern) => pattern.PatternContentUnits;

        /// <summary>
        /// The transform is exposed as a CombinedMap under the PropertyKey15 datum. Only a getter
        /// is bound, so the returned object is the only way to get at the transform from this
        /// binding.
        /// </summary>
        internal void BindPatternTransform(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580344252))
                .WithValueDatum(PropertyKeys.PropertyKey15)
                .WithGetter<SvgPatternElement2, CombinedMap>(
                    cachedPatternTransformGetter ?? (cachedPatternTransformGetter = Cache.GetPatternTransform));
        }

        internal CombinedMap GetPatternTransform(SvgPatternElement2 pattern) => pattern.PatternTransform;

        /// <summary>
        /// X, Y, Width and Height all expose a LengthBinder under PropertyKey7. X and Y reuse the
        /// name ids of the float X and Y properties on points and move segments.
        /// </summary>
        internal void BindElementX(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719855))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgPatternElement2, LengthBinder>(
                    cachedElementXGetter ?? (cachedElementXGetter = Cache.GetElementX));
        }

        /// <summary>
        /// Hands back the element's own X LengthBinder; the binding supplies no setter.
        /// </summary>
        internal LengthBinder GetElementX(SvgPatternElement2 pattern) => pattern.X;

        /// <summary>
        /// Y counterpart of BindElementX, cached through cachedElementYGetter.
        /// </summary>
        internal void BindElementY(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719866))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgPatternElement2, LengthBinder>(
                    cachedElementYGetter ?? (cachedElementYGetter = Cache.GetElementY));
        }

        internal LengthBinder GetElementY(SvgPatternElement2 pattern) => pattern.Y;

        /// <summary>
        /// Width binding; it follows the same LengthBinder/PropertyKey7 pattern as X and Y.
        /// </summary>
        internal void BindElementWidth(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580724628))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgPatternElement2, LengthBinder>(
                    cachedElementWidthGetter ?? (cachedElementWidthGetter = Cache.GetElementWidth));
        }

        internal LengthBinder GetElementWidth(SvgPatternElement2 pattern) => pattern.Width;

        /// <summary>
        /// Height and Href use inline lambdas as getters instead of named Cache methods. The lambda
        /// is still stored in its cached field on first use.
        /// </summary>
        internal void BindElementHeight(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580725828))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgPatternElement2, LengthBinder>(
                    cachedElementHeightGetter ?? (cachedElementHeightGetter = pattern => pattern.Height));
        }

        /// <summary>
        /// Href is exposed as an SvgAnimatedString under PropertyKey14, read-only like the rest of
        /// the pattern members.
        /// </summary>
        internal void BindElementHref(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580670134))
                .WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<SvgPatternElement2, SvgAnimatedString>(
                    cachedElementHrefGetter ?? (cachedElementHrefGetter = pattern => pattern.Href));
        }

        /// <summary>
        /// Required features, required extensions and system language are all SvgStringList values
        /// under PropertyKey115. This one and system language go through named bind methods, while
        /// extensions is bound inline in RegisterViewBoxBindings.
        /// </summary>
        internal void BindRequiredFeatures3(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580386483))
                .WithValueDatum(PropertyKeys.PropertyKey115)
                .WithGetter<SvgPatternElement2, SvgStringList>(
                    cachedRequiredFeaturesGetter ?? (cachedRequiredFeaturesGetter = Cache.GetRequiredFeatures));
        }

        /// <summary>
        /// Shared by BindRequiredFeatures3 only.
        /// </summary>
        internal SvgStringList GetRequiredFeatures(SvgPatternElement2 pattern) => pattern.RequiredFeatures;

        /// <summary>
        /// Getter used by the inline required-extensions item in RegisterViewBoxBindings, which has
        /// no Bind method of its own.
        /// </summary>
        internal SvgStringList GetRequiredExtensions(SvgPatternElement2 pattern) => pattern.RequiredExtensions;

        /// <summary>
        /// System language binding, the third string-list property on the pattern.
        /// </summary>
        internal void BindSystemLanguage3(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580387171))
                .WithValueDatum(PropertyKeys.PropertyKey115)
                .WithGetter<SvgPatternElement2, SvgStringList>(
                    cachedSystemLanguageGetter ?? (cachedSystemLanguageGetter = Cache.GetSystemLanguage));
        }

        internal SvgStringList GetSystemLanguage(SvgPatternElement2 pattern) => pattern.SystemLanguage;

        /// <summary>
        /// Preserve-aspect-ratio is exposed as an AnimatedPreserveAspectRatio under PropertyKey12.
        /// </summary>
        internal void BindPreserveAspectRatio2(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580391755))
                .WithValueDatum(PropertyKeys.PropertyKey12)
                .WithGetter<SvgPatternElement2, AnimatedPreserveAspectRatio>(
                    cachedPreserveAspectRatioGetter ?? (cachedPreserveAspectRatioGetter = Cache.GetPreserveAspectRatio));
        }

        internal AnimatedPreserveAspectRatio GetPreserveAspectRatio(SvgPatternElement2 pattern) => pattern.PreserveAspectRatio;

        /// <summary>
        /// Registers SvgPoint with two read-write float properties and one function. Unlike the
        /// segment and pattern registrations, this chain calls no WithParent.
        /// </summary>
        internal void RegisterShapeBindings(NodeDefinition.Builder2 builder)
        {
            // The X property's binding and delegates live in the fields named cachedValsaVo*, and
            // Y's in cachedShapeY*. The function is added with AddJgzItem, which takes a
            // FunctionBinding builder rather than a property builder.
            builder.SetType<SvgPoint>(10)
                .AddNrqItem(cachedValsaVoBinding ?? (cachedValsaVoBinding = Cache.BindShapePosition))
                .AddNrqItem(cachedShapeYBinding ?? (cachedShapeYBinding = Cache.BindShapeY))
                .AddJgzItem(cachedShapeTransformBinding ?? (cachedShapeTransformBinding = Cache.BindShapeTransform));
        }

        /// <summary>
        /// X property of a point, with the same name id and float column as the segment's X. The
        /// getter and setter are GetValsaVo and SetValsaVo.
        /// </summary>
        internal void BindShapePosition(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719855))
                .WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<SvgPoint, float>(
                    cachedValsaVoGetter ?? (cachedValsaVoGetter = Cache.GetValsaVo),
                    cachedValsaVoSetter ?? (cachedValsaVoSetter = Cache.SetValsaVo));
        }

        /// <summary>
        /// Getter and setter for SvgPoint.X, stored in the cachedValsaVo getter and setter fields.
        /// </summary>
        internal float GetValsaVo(SvgPoint point) => point.X;

        internal void SetValsaVo(SvgPoint point, float value) => point.X = value;

        /// <summary>
        /// Y property of a point, mirroring BindShapePosition with the Y name id.
        /// </summary>
        internal void BindShapeY(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719866))
                .WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<SvgPoint, float>(
                    cachedShapeYGetter ?? (cachedShapeYGetter = Cache.GetShapeY),
                    cachedShapeYSetter ?? (cachedShapeYSetter = Cache.SetShapeY));
        }

        /// <summary>
        /// Read and write SvgPoint.Y directly.
        /// </summary>
        internal float GetShapeY(SvgPoint point) => point.Y;

        internal void SetShapeY(SvgPoint point, float value) => point.Y = value;

        /// <summary>
        /// The function takes one parameter, added with AddRule and the PropertyKey74 datum, and
        /// its handler maps (point, matrix) to a new SvgPoint. Every function in this file whose
        /// handler returns an SvgPoint passes PropertyKey103 to WithOption, and that key is also
        /// the datum for point-valued parameters and the list item property.
        /// </summary>
        internal void BindShapeTransform(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580343877))
                .WithOption(PropertyKeys.PropertyKey103)
                .AddRule(StringDecoder2.GetString(1580396395), PropertyKeys.PropertyKey74, false)
                .WithHandler<SvgPoint, SvgMatrix, SvgPoint>(
                    cachedShapeTransformHandler ?? (cachedShapeTransformHandler = Cache.ApplyShapeTransform));
        }

        /// <summary>
        /// Returns whatever point.MatrixTransform produces for the matrix argument. The receiver
        /// point arrives as the handler's first type argument.
        /// </summary>
        internal SvgPoint ApplyShapeTransform(SvgPoint point, SvgMatrix matrix) => point.MatrixTransform(matrix);

        /// <summary>
        /// Registers PathList with three properties (indexed item, length, number of items) and
        /// seven functions. The seventh function, a remove-by-index call, is built inline and not
        /// kept in a cached binding field; only its handler delegate is cached.
        /// </summary>
        internal void RegisterListBindings(NodeDefinition.Builder2 builder)
        {
            // The item property is indexed: WithInitialValueDatum declares a ulong index, and the
            // three-type-argument WithAccessors pairs (list, index) reads with (list, index,
            // point) writes. The inline remove function later in this chain takes a single ulong
            // rule and calls list.RemoveItem(index).
            builder.SetType<PathList>(10)
                .AddNrqItem(cachedListItemBinding ?? (cachedListItemBinding = property => property
                    .WithName(StringDecoder2.GetString(1580670141))
                    .WithValueDatum(PropertyKeys.PropertyKey103)
                    .WithInitialValueDatum(MessageSchema.UlongColumn)
                    .WithAccessors<PathList, ulong, SvgPoint>(
                        cachedListItemGetter ?? (cachedListItemGetter = Cache.GetListItem),
                        cachedListItemSetter ?? (cachedListItemSetter = Cache.SetListItem))))
                .AddNrqItem(cachedListLengthBinding ?? (cachedListLengthBinding = Cache.BindListLength))
                .AddNrqItem(cachedListItemCountBinding ?? (cachedListItemCountBinding = Cache.BindListItemCount))
                .AddJgzItem(cachedListClearBinding ?? (cachedListClearBinding = Cache.BindListClear))
                .AddJgzItem(cachedListAppendBinding ?? (cachedListAppendBinding = Cache.BindListAppend))
                .AddJgzItem(cachedListItemAtBinding ?? (cachedListItemAtBinding = Cache.BindListItemAt))
                .AddJgzItem(cachedListInsertAtBinding ?? (cachedListInsertAtBinding = Cache.BindListInsertAt))
                .AddJgzItem(cachedListInsertBeforeBinding ?? (cachedListInsertBeforeBinding = Cache.BindListInsertBefore))
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580437715))
                    .WithOption(PropertyKeys.PropertyKey103)
                    .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                    .WithHandler<PathList, ulong, SvgPoint>(
                        cachedListRemoveItemHandler ?? (cachedListRemoveItemHandler = (list, index) => list.RemoveItem(index))))
                .AddJgzItem(cachedListRemoveBinding ?? (cachedListRemoveBinding = Cache.BindListRemove));
        }

        /// <summary>
        /// Indexed read and write through the PathList indexer with a ulong index. What happens for
        /// an index at or beyond the end is left to PathList.
        /// </summary>
        internal SvgPoint GetListItem(PathList list, ulong index) => list[index];

        internal void SetListItem(PathList list, ulong index, SvgPoint point) => list[index] = point;

        /// <summary>
        /// Length and NumberOfItems are exposed as two separately named ulong properties, read from
        /// list.Length and list.NumberOfItems respectively.
        /// </summary>
        internal void BindListLength(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580726757))
                .WithValueDatum(MessageSchema.UlongColumn)
                .WithGetter<PathList, ulong>(
                    cachedListLengthGetter ?? (cachedListLengthGetter = Cache.GetListLength));
        }

        internal ulong GetListLength(PathList list) => list.Length;

        /// <summary>
        /// The number-of-items getter is an inline lambda cached in cachedListItemCountGetter.
        /// </summary>
        internal void BindListItemCount(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580390477))
                .WithValueDatum(MessageSchema.UlongColumn)
                .WithGetter<PathList, ulong>(
                    cachedListItemCountGetter ?? (cachedListItemCountGetter = list => list.NumberOfItems));
        }

        /// <summary>
        /// The only list function with no WithOption and no AddRule; its handler takes just the
        /// list and returns nothing.
        /// </summary>
        internal void BindListClear(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580719223))
                .WithHandler<PathList>(
                    cachedListClearHandler ?? (cachedListClearHandler = Cache.ClearList));
        }

        /// <summary>
        /// Delegates entirely to PathList.Clear.
        /// </summary>
        internal void ClearList(PathList list) => list.Clear();

        /// <summary>
        /// One point parameter, declared with the name id 1580390504 and PropertyKey103; the
        /// handler type arguments are (list, point) and the result is an SvgPoint.
        /// </summary>
        internal void BindListAppend(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580390489))
                .WithOption(PropertyKeys.PropertyKey103)
                .AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.PropertyKey103, false)
                .WithHandler<PathList, SvgPoint, SvgPoint>(
                    cachedListAppendHandler ?? (cachedListAppendHandler = Cache.AppendListItem));
        }

        /// <summary>
        /// Calls list.Initialize with the given point and returns its result.
        /// </summary>
        internal SvgPoint AppendListItem(PathList list, SvgPoint point) => list.Initialize(point);

        /// <summary>
        /// One ulong parameter under name id 1580710985, the same parameter name the insert
        /// functions use for their index. The handler returns list.GetItem(index).
        /// </summary>
        internal void BindListItemAt(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580437711))
                .WithOption(PropertyKeys.PropertyKey103)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                .WithHandler<PathList, ulong, SvgPoint>(
                    cachedListItemAtHandler ?? (cachedListItemAtHandler = (list, index) => list.GetItem(index)));
        }

        /// <summary>
        /// Rules are added point first and index second, matching the handler's type arguments
        /// &lt;PathList, SvgPoint, ulong, SvgPoint&gt;.
        /// </summary>
        internal void BindListInsertAt(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580390526))
                .WithOption(PropertyKeys.PropertyKey103)
                .AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.PropertyKey103, false)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                .WithHandler<PathList, SvgPoint, ulong, SvgPoint>(
                    cachedListInsertAtHandler ?? (cachedListInsertAtHandler = Cache.InsertListItemAt));
        }

        /// <summary>
        /// Forwards the point and index to list.InsertItemBefore and returns its result.
        /// </summary>
        internal SvgPoint InsertListItemAt(PathList list, SvgPoint point, ulong index) => list.InsertItemBefore(point, index);

        /// <summary>
        /// Same parameter list and order as BindListInsertAt (point, then ulong index), registered
        /// under a different name id.
        /// </summary>
        internal void BindListInsertBefore(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580390407))
                .WithOption(PropertyKeys.PropertyKey103)
                .AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.PropertyKey103, false)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                .WithHandler<PathList, SvgPoint, ulong, SvgPoint>(
                    cachedListInsertBeforeHandler ?? (cachedListInsertBeforeHandler = Cache.InsertListItemBefore));
        }

        /// <summary>
        /// Forwards the point and index to list.ReplaceItem and returns its result.
        /// </summary>
        internal SvgPoint InsertListItemBefore(PathList list, SvgPoint point, ulong index) => list.ReplaceItem(point, index);

        /// <summary>
        /// One point parameter under name id 1580390504, with the same handler shape as
        /// BindListAppend.
        /// </summary>
        internal void BindListRemove(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580390417))
                .WithOption(PropertyKeys.PropertyKey103)
                .AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.PropertyKey103, false)
                .WithHandler<PathList, SvgPoint, SvgPoint>(
                    cachedListRemoveHandler ?? (cachedListRemoveHandler = Cache.RemoveListItem));
        }

        /// <summary>
        /// Calls list.AppendItem with the given point and returns its result.
        /// </summary>
        internal SvgPoint RemoveListItem(PathList list, SvgPoint point) => list.AppendItem(point);
    }
}
