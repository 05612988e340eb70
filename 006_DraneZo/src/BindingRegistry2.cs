internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
    private sealed partial class DelegateCache
    {
        public static readonly DelegateCache Instance = new DelegateCache();

        /// <summary>
        /// Registers two read-only properties on the ISvgPathData node type, both typed
        /// SvgPathSegList under the PropertyKey99 datum: one reads pathSegList and the other
        /// animatedPathSegList. Each builder lambda and getter lambda is stored through ??=, which
        /// assigns only while the field is null. The first call therefore creates the delegates,
        /// and later calls pass the same instances.
        /// </summary>
        internal void RegisterPathData(NodeDefinition.Builder2 source)
        {
            // SetType returns the builder that the following AddNrqItem calls chain on; every
            // Register method in this class passes 10 here.
            NodeDefinition.Builder2 infoSource = source.SetType<ISvgPathData>(10);

            infoSource
                .AddNrqItem(cvex ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580386797))
                    .WithValueDatum(PropertyKeys.PropertyKey99)
                    .WithGetter<ISvgPathData, SvgPathSegList>(cvew ??= info => info.pathSegList))
                .AddNrqItem(CachedImageHrefBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580386815))
                    .WithValueDatum(PropertyKeys.PropertyKey99)
                    .WithGetter<ISvgPathData, SvgPathSegList>(cvey ??= info => info.animatedPathSegList));
        }

        /// <summary>
        /// Registers five read-only entries for filter primitives. The first four are the
        /// LengthBinder values x, y, width and height, sharing the egiv datum. The fifth is result,
        /// an SvgAnimatedString under PropertyKey14. No setters are supplied, so these entries
        /// expose reads only.
        /// </summary>
        internal void RegisterFilterPrimitive(NodeDefinition.Builder2 source)
        {
            NodeDefinition.Builder2 infoSource = source.SetType<ISvgFilterPrimitive>(10);

            infoSource
                .AddNrqItem(CachedLinkPrimaryBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580719855))
                    .WithValueDatum(PropertyKeys.egiv)
                    .WithGetter<ISvgFilterPrimitive, LengthBinder>(CachedLinkPrimaryGetter ??= info => info.x))
                .AddNrqItem(CachedLinkFirstBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580719866))
                    .WithValueDatum(PropertyKeys.egiv)
                    .WithGetter<ISvgFilterPrimitive, LengthBinder>(CachedLinkFirstGetter ??= info => info.y))
                .AddNrqItem(CachedLinkSecondBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580724628))
                    .WithValueDatum(PropertyKeys.egiv)
                    .WithGetter<ISvgFilterPrimitive, LengthBinder>(CachedLinkSecondGetter ??= info => info.width))
                .AddNrqItem(CachedLinkThirdBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580725828))
                    .WithValueDatum(PropertyKeys.egiv)
                    .WithGetter<ISvgFilterPrimitive, LengthBinder>(CachedLinkThirdGetter ??= info => info.height))
                .AddNrqItem(CachedLinkFourthBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580435231))
                    .WithValueDatum(PropertyKeys.PropertyKey14)
                    .WithGetter<ISvgFilterPrimitive, SvgAnimatedString>(CachedLinkFourthGetter ??= info => info.result));
        }

        /// <summary>
        /// Configures a single property builder rather than a node type, binding
        /// SvgAnchorElement.Target as a read-only SvgAnimatedString whose getter is created on the
        /// first call and reused afterwards.
        /// </summary>
        internal void BindAnchorTarget(PropertyDefinition.Builder2 manipulator)
        {
            manipulator
                .WithName(StringDecoder2.GetString(1580434782))
                .WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<SvgAnchorElement, SvgAnimatedString>(CachedHyperlinkTargetGetter ??= info => info.Target);
        }

        /// <summary>
        /// Same shape as the target binding but for Href; both use PropertyKey14, the datum that
        /// also carries the filter primitive's result string.
        /// </summary>
        internal void BindAnchorHref(PropertyDefinition.Builder2 manipulator)
        {
            manipulator
                .WithName(StringDecoder2.GetString(1580670134))
                .WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<SvgAnchorElement, SvgAnimatedString>(CachedHyperlinkHrefGetter ??= info => info.Href);
        }

        /// <summary>
        /// UnitType is exposed read-only as a ushort column; in this class the unit changes only
        /// through NewValueSpecifiedUnits or ConvertAngleToSpecifiedUnits.
        /// </summary>
        internal void BindAngleUnitType(PropertyDefinition.Builder2 manipulator)
        {
            manipulator
                .WithName(StringDecoder2.GetString(1580457254))
                .WithValueDatum(MessageSchema.UshortColumn)
                .WithGetter<SvgAngle, ushort>(CachedLengthUnitTypeGetter ??= info => info.UnitType);
        }

        /// <summary>
        /// Value is read/write: WithAccessors takes the getter first and the setter second, and
        /// both are cached with ??= so repeated binding does not allocate.
        /// </summary>
        internal void BindAngleValue(PropertyDefinition.Builder2 manipulator)
        {
            manipulator
                .WithName(StringDecoder2.GetString(1580704460))
                .WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<SvgAngle, float>(
                    CachedLengthValueGetter ??= info => info.Value,
                    CachedLengthValueSetter ??= (info, value) => info.Value = value);
        }

        /// <summary>
        /// Uses the same name id, 1580386332, that BindNewValueSpecifiedUnits uses for its float
        /// argument rule, so this property and that argument carry the same name.
        /// </summary>
        internal void BindAngleValueInSpecifiedUnits(PropertyDefinition.Builder2 manipulator)
        {
            manipulator
                .WithName(StringDecoder2.GetString(1580386332))
                .WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<SvgAngle, float>(
                    CachedLengthSpecifiedValueGetter ??= info => info.ValueInSpecifiedUnits,
                    CachedLengthSpecifiedValueSetter ??= (info, value) => info.ValueInSpecifiedUnits = value);
        }

        /// <summary>
        /// Binds a callable function on SvgAngle with two arguments. The AddRule calls follow the
        /// order of the handler's type parameters: the first rule (ushort column) feeds unitType
        /// and the second (float column) feeds value. Reordering either list would mismatch the
        /// column types. Each rule passes false as its third argument.
        /// </summary>
        internal void BindNewValueSpecifiedUnits(FunctionBinding.Builder2 manipulator)
        {
            manipulator
                .WithName(StringDecoder2.GetString(1580386508))
                .AddRule(StringDecoder2.GetString(1580386515), MessageSchema.UshortColumn, false)
                .AddRule(StringDecoder2.GetString(1580386332), MessageSchema.FloatColumn, false)
                .WithHandler<SvgAngle, ushort, float>(
                    CachedLengthNewValueSetter ??= (info, unitType, value) => info.NewValueSpecifiedUnits(unitType, value));
        }

        /// <summary>
        /// Forwards directly to SvgAngle.ConvertToSpecifiedUnits with the given unit type; unlike
        /// the binders, it builds and caches no delegate.
        /// </summary>
        internal void ConvertAngleToSpecifiedUnits(SvgAngle info, ushort unitType)
        {
            info.ConvertToSpecifiedUnits(unitType);
        }

        /// <summary>
        /// SVGAnimatedAngle gets a read/write BaseVal and a read-only AnimVal, both carrying
        /// SvgAngle values under PropertyKey2.
        /// </summary>
        internal void RegisterAnimatedAngle(NodeDefinition.Builder2 source)
        {
            NodeDefinition.Builder2 infoSource = source.SetType<SVGAnimatedAngle>(10);

            // The base and animated entries use the same name ids, 1580386435 and 1580386449, as
            // every other animated type registered in this class, so each animated wrapper exposes
            // the same pair of member names.
            infoSource
                .AddNrqItem(CachedAnimatedLengthBaseBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580386435))
                    .WithValueDatum(PropertyKeys.PropertyKey2)
                    .WithAccessors<SVGAnimatedAngle, SvgAngle>(
                        CachedAnimatedLengthBaseGetter ??= info => info.BaseVal,
                        CachedAnimatedLengthBaseSetter ??= (info, value) => info.BaseVal = value))
                .AddNrqItem(CachedAnimatedLengthAnimBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580386449))
                    .WithValueDatum(PropertyKeys.PropertyKey2)
                    .WithGetter<SVGAnimatedAngle, SvgAngle>(CachedAnimatedLengthAnimGetter ??= info => info.AnimVal));
        }

        /// <summary>
        /// Boolean counterpart: BoolPredicate's BaseVal is settable and its AnimVal is read-only,
        /// both under the gxty datum.
        /// </summary>
        internal void RegisterAnimatedBoolean(NodeDefinition.Builder2 source)
        {
            NodeDefinition.Builder2 infoSource = source.SetType<BoolPredicate>(10);

            infoSource
                .AddNrqItem(CachedAnimatedBoolBaseBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580386435))
                    .WithValueDatum(MessageSchema.gxty)
                    .WithAccessors<BoolPredicate, bool>(
                        CachedAnimatedBoolBaseGetter ??= info => info.BaseVal,
                        CachedAnimatedBoolBaseSetter ??= (info, value) => info.BaseVal = value))
                .AddNrqItem(CachedAnimatedBoolAnimBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580386449))
                    .WithValueDatum(MessageSchema.gxty)
                    .WithGetter<BoolPredicate, bool>(CachedAnimatedBoolAnimGetter ??= info => info.AnimVal));
        }

        /// <summary>
        /// Enumeration values are carried as ushort, matching the UshortColumn datum used by both
        /// entries; only BaseVal accepts writes.
        /// </summary>
        internal void RegisterAnimatedEnumeration(NodeDefinition.Builder2 source)
        {
            NodeDefinition.Builder2 infoSource = source.SetType<BlendMode5>(10);

            infoSource
                .AddNrqItem(CachedEnumBaseBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580386435))
                    .WithValueDatum(MessageSchema.UshortColumn)
                    .WithAccessors<BlendMode5, ushort>(
                        CachedEnumBaseGetter ??= info => info.BaseVal,
                        CachedEnumBaseSetter ??= (info, value) => info.BaseVal = value))
                .AddNrqItem(CachedEnumAnimBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580386449))
                    .WithValueDatum(MessageSchema.UshortColumn)
                    .WithGetter<BlendMode5, ushort>(CachedEnumAnimGetter ??= info => info.AnimVal));
        }

        /// <summary>
        /// Returns the integer base value directly as a long; in this class the integer base value
        /// is reached through this method and the setter below, not through a cached getter and
        /// setter lambda pair.
        /// </summary>
        internal long GetIntegerBaseVal(AnimatedInteger info)
        {
            return info.BaseVal;
        }

        /// <summary>
        /// Writes the long straight through to AnimatedInteger.BaseVal, with no conversion or check
        /// in this method.
        /// </summary>
        internal void SetIntegerBaseVal(AnimatedInteger info, long value)
        {
            info.BaseVal = value;
        }

        /// <summary>
        /// The integer AnimVal is read-only and uses LongColumn, matching the long type taken and
        /// returned by the two methods above.
        /// </summary>
        internal void BindIntegerAnimVal(PropertyDefinition.Builder2 manipulator)
        {
            manipulator
                .WithName(StringDecoder2.GetString(1580386449))
                .WithValueDatum(MessageSchema.LongColumn)
                .WithGetter<AnimatedInteger, long>(CachedLongAnimGetter ??= info => info.AnimVal);
        }

        /// <summary>
        /// LengthBinder is the type of the filter primitive's x, y, width and height; its BaseVal
        /// is bound here as a read/write LengthValue under the egle datum.
        /// </summary>
        internal void BindLengthBaseVal(PropertyDefinition.Builder2 manipulator)
        {
            manipulator
                .WithName(StringDecoder2.GetString(1580386435))
                .WithValueDatum(PropertyKeys.egle)
                .WithAccessors<LengthBinder, LengthValue>(
                    CachedNumberBaseGetter ??= info => info.BaseVal,
                    CachedNumberBaseSetter ??= (info, value) => info.BaseVal = value);
        }

        /// <summary>
        /// Animated counterpart of the length base value: it shares the egle datum but has no
        /// setter.
        /// </summary>
        internal void BindLengthAnimVal(PropertyDefinition.Builder2 manipulator)
        {
            manipulator
                .WithName(StringDecoder2.GetString(1580386449))
                .WithValueDatum(PropertyKeys.egle)
                .WithGetter<LengthBinder, LengthValue>(CachedNumberAnimGetter ??= info => info.AnimVal);
        }

        /// <summary>
        /// Length lists follow the same base/anim pattern with LengthList values under
        /// PropertyKey69, and only the base list can be replaced through a setter.
        /// </summary>
        internal void RegisterAnimatedLengthList(NodeDefinition.Builder2 source)
        {
            NodeDefinition.Builder2 infoSource = source.SetType<AnimatedLengthList>(10);

            infoSource
                .AddNrqItem(CachedAspectBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580386435))
                    .WithValueDatum(PropertyKeys.PropertyKey69)
                    .WithAccessors<AnimatedLengthList, LengthList>(
                        CachedAspectBaseGetter ??= info => info.BaseVal,
                        CachedAspectBaseSetter ??= (info, value) => info.BaseVal = value))
                .AddNrqItem(CachedAspectAnimBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580386449))
                    .WithValueDatum(PropertyKeys.PropertyKey69)
                    .WithGetter<AnimatedLengthList, LengthList>(CachedAspectAnimGetter ??= info => info.AnimVal));
        }

        /// <summary>
        /// Numbers map to FloatColumn, like the angle's Value, with a settable BaseVal and a
        /// read-only AnimVal.
        /// </summary>
        internal void RegisterAnimatedNumber(NodeDefinition.Builder2 source)
        {
            NodeDefinition.Builder2 infoSource = source.SetType<AnimatedNumber>(10);

            // As in each Register method, the builder lambdas passed to AddNrqItem are cached
            // along with their getters and setters, so calling this method again for another
            // builder reuses the same delegate instances.
            infoSource
                .AddNrqItem(CachedFloatBaseBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580386435))
                    .WithValueDatum(MessageSchema.FloatColumn)
                    .WithAccessors<AnimatedNumber, float>(
                        CachedFloatBaseGetter ??= info => info.BaseVal,
                        CachedFloatBaseSetter ??= (info, value) => info.BaseVal = value))
                .AddNrqItem(CachedFloatAnimBinding ??= manipulator => manipulator
                    .WithName(StringDecoder2.GetString(1580386449))
                    .WithValueDatum(MessageSchema.FloatColumn)
                    .WithGetter<AnimatedNumber, float>(CachedFloatAnimGetter ??= info => info.AnimVal));
        }
    }
}
