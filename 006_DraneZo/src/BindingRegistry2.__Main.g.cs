using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;

#pragma warning disable CS1591
#pragma warning disable CS0105
#pragma warning disable CS1573
#pragma warning disable CS0612
#pragma warning disable CS0618
#pragma warning disable CA1031
#pragma warning disable CS8669

internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
    public void Accept(Host host)
    {
        host.Register(StringDecoder2.GetString(1580348594), DelegateCache.Cache.ConfigureDefaultEntry);
        host.Register(StringDecoder2.GetString(1580349268), DelegateCache.Cache.ConfigureSecondaryEntry);
        host.Register(StringDecoder2.GetString(1580349193),
            static builder =>
                builder.SetType<SvgAnchorElement>(10)
                .WithParent(PropertyKeys.PropertyKey65)
                .AddNrqItem(DelegateCache.Cache.BindAnchorTarget)
                .AddNrqItem(DelegateCache.Cache.BindAnchorDownload));
        host.Register(StringDecoder2.GetString(1580349211),
            static builder =>
                builder.SetType<SvgAngle>(10)
                .AddNrqItem(DelegateCache.Cache.BindAngleUnitType)
                .AddNrqItem(DelegateCache.Cache.BindAngleValue)
                .AddNrqItem(DelegateCache.Cache.BindAngleValueInUnits)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580386336))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<SvgAngle, string>(static angle => angle.ValueAsString, static (angle, value) => angle.ValueAsString = value))
                .AddJgzItem(DelegateCache.Cache.BindAngleConversion)
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580386557))
                    .AddRule(StringDecoder2.GetString(1580457254), MessageSchema.UshortColumn, false)
                    .WithHandler<SvgAngle, ushort>(DelegateCache.Cache.ApplyAngleUnits))
                .AddNamedValue(StringDecoder2.GetString(1580386689), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580386725), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580386373), MessageSchema.UshortColumn, (ushort)2)
                .AddNamedValue(StringDecoder2.GetString(1580386413), MessageSchema.UshortColumn, (ushort)3)
                .AddNamedValue(StringDecoder2.GetString(1580386421), MessageSchema.UshortColumn, (ushort)4));
        host.Register(StringDecoder2.GetString(1580349224), DelegateCache.Cache.ConfigureAnimatedAngle);
        host.Register(StringDecoder2.GetString(1580349233), DelegateCache.Cache.ConfigureAnimatedBoolean);
        host.Register(StringDecoder2.GetString(1580349400), DelegateCache.Cache.ConfigureAnimatedEnumeration);
        host.Register(StringDecoder2.GetString(1580349439),
            static builder =>
                builder.SetType<AnimatedInteger>(10)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580386435))
                    .WithValueDatum(MessageSchema.LongColumn)
                    .WithAccessors<AnimatedInteger, long>(DelegateCache.Cache.GetIntegerBaseValue, DelegateCache.Cache.SetIntegerBaseValue))
                .AddNrqItem(DelegateCache.Cache.BindIntegerAnimValue));
        host.Register(StringDecoder2.GetString(1580349318),
            static builder =>
                builder.SetType<LengthBinder>(10)
                .AddNrqItem(DelegateCache.Cache.BindLengthBase)
                .AddNrqItem(DelegateCache.Cache.BindLengthAnim));
        host.Register(StringDecoder2.GetString(1580349358), DelegateCache.Cache.ConfigureAnimatedLengthList);
        host.Register(StringDecoder2.GetString(1580349362), DelegateCache.Cache.ConfigureAnimatedNumberEntry);
        host.Register(StringDecoder2.GetString(1580349018),
            static builder =>
                builder.SetType<AnimatedNumberList3>(10)
                .AddNrqItem(DelegateCache.Cache.BindLengthBaseValue)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580386449))
                    .WithValueDatum(PropertyKeys.PropertyKey78)
                    .WithGetter<AnimatedNumberList3, SvgNumberList>(DelegateCache.Cache.GetLengthAnimValue)));
        host.Register(StringDecoder2.GetString(1580349054),
            static builder =>
                builder.SetType<AnimatedPreserveAspectRatio>(10)
                .AddNrqItem(DelegateCache.Cache.BindAngleBaseValue)
                .AddNrqItem(DelegateCache.Cache.BindAngleAnimValue));
        host.Register(StringDecoder2.GetString(1580348949), DelegateCache.Cache.BindStopHandlers);
        host.Register(StringDecoder2.GetString(1580348963), DelegateCache.Cache.BindRectHandlers);
        host.Register(StringDecoder2.GetString(1580349131),
            static builder =>
                builder.SetType<CombinedMap>(10)
                .AddNrqItem(DelegateCache.Cache.BindRectBaseValue)
                .AddNrqItem(DelegateCache.Cache.BindRectAnimValue));
        host.Register(StringDecoder2.GetString(1580349160),
            static builder =>
                builder.SetType<RowElement>(10)
                .WithParent(PropertyKeys.PropertyKey19));
        host.Register(StringDecoder2.GetString(1580349168),
            static builder =>
                builder.SetType<ColumnElement>(10)
                .WithParent(PropertyKeys.PropertyKey19));
        host.Register(StringDecoder2.GetString(1580349078), DelegateCache.Cache.BindFilterHandlers);
        host.Register(StringDecoder2.GetString(1580349105), DelegateCache.Cache.BindTextHandlers);
        host.Register(StringDecoder2.GetString(1580347739), DelegateCache.Cache.BindNhqHandlers);
        host.Register(StringDecoder2.GetString(1580347744), DelegateCache.Cache.BindClipHandlers);
        host.Register(StringDecoder2.GetString(1580347659), DelegateCache.Cache.BindDsaHandlers);
        host.Register(StringDecoder2.GetString(1580347672), DelegateCache.Cache.BindStyleProperties);
        host.Register(StringDecoder2.GetString(1580347682), DelegateCache.Cache.BindTransferFunctions);
        host.Register(StringDecoder2.GetString(1580347860), DelegateCache.Cache.BindCssStyleBindings);
        host.Register(StringDecoder2.GetString(1580347879), DelegateCache.Cache.BindLinkBindings);
        host.Register(StringDecoder2.GetString(1580347788), DelegateCache.Cache.BindDocumentRoot);
        host.Register(StringDecoder2.GetString(1580347803), DelegateCache.Cache.BindDocumentLinks);
        host.Register(StringDecoder2.GetString(1580347814), DelegateCache.Cache.BindDocumentInfo);
        host.Register(StringDecoder2.GetString(1580347824), DelegateCache.Cache.BuildElementPipeline);
        host.Register(StringDecoder2.GetString(1580347459), DelegateCache.Cache.ConfigureAnimationQuery);
        host.Register(StringDecoder2.GetString(1580347498), DelegateCache.Cache.BuildEllipsePipeline);
        host.Register(StringDecoder2.GetString(1580347506), DelegateCache.Cache.BuildCounterPipeline);
        host.Register(StringDecoder2.GetString(1580347423), DelegateCache.Cache.BuildFilterPipeline);
        host.Register(StringDecoder2.GetString(1580347431),
            static builder =>
                builder.SetType<FilterEffect>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(DelegateCache.Cache.BindEffectIn1)
                .AddNrqItem(DelegateCache.Cache.BindEffectType)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580388836))
                    .WithValueDatum(PropertyKeys.PropertyKey10)
                    .WithGetter<FilterEffect, AnimatedNumberList3>(DelegateCache.Cache.GetEffectValues))
                .AddNrqItem(DelegateCache.Cache.BindEffectX)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580719866))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<FilterEffect, LengthBinder>(static effect => effect.Y))
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580724628))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<FilterEffect, LengthBinder>(DelegateCache.Cache.GetEffectWidth))
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580725828))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<FilterEffect, LengthBinder>(static effect => effect.Height))
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580435231))
                    .WithValueDatum(PropertyKeys.PropertyKey14)
                    .WithGetter<FilterEffect, SvgAnimatedString>(DelegateCache.Cache.GetEffectResult))
                .AddNamedValue(StringDecoder2.GetString(1580390056), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580388679), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580388707), MessageSchema.UshortColumn, (ushort)2)
                .AddNamedValue(StringDecoder2.GetString(1580388633), MessageSchema.UshortColumn, (ushort)3)
                .AddNamedValue(StringDecoder2.GetString(1580388662), MessageSchema.UshortColumn, (ushort)4));
        host.Register(StringDecoder2.GetString(1580347589), DelegateCache.Cache.BuildNodePipeline);
        host.Register(StringDecoder2.GetString(1580347617),
            static builder =>
                builder.SetType<SVGFECompositeElement>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(DelegateCache.Cache.BindCompositeIn1)
                .AddNrqItem(DelegateCache.Cache.BindCompositeIn2)
                .AddNrqItem(DelegateCache.Cache.BindCompositeOperator)
                .AddNrqItem(DelegateCache.Cache.BindCompositeK1)
                .AddNrqItem(DelegateCache.Cache.BindCompositeK2)
                .AddNrqItem(DelegateCache.Cache.BindCompositeK3)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580388524))
                    .WithValueDatum(PropertyKeys.PropertyKey9)
                    .WithGetter<SVGFECompositeElement, AnimatedNumber>(static composite => composite.K4))
                .AddNrqItem(DelegateCache.Cache.BindCompositeX)
                .AddNrqItem(DelegateCache.Cache.BindCompositeY)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580724628))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<SVGFECompositeElement, LengthBinder>(DelegateCache.Cache.GetCompositeWidth))
                .AddNrqItem(DelegateCache.Cache.BindCompositeHeight)
                .AddNrqItem(DelegateCache.Cache.BindCompositeResult)
                .AddNamedValue(StringDecoder2.GetString(1580388859), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580388752), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580388428), MessageSchema.UshortColumn, (ushort)2)
                .AddNamedValue(StringDecoder2.GetString(1580388462), MessageSchema.UshortColumn, (ushort)3)
                .AddNamedValue(StringDecoder2.GetString(1580388363), MessageSchema.UshortColumn, (ushort)4)
                .AddNamedValue(StringDecoder2.GetString(1580388391), MessageSchema.UshortColumn, (ushort)5)
                .AddNamedValue(StringDecoder2.GetString(1580388544), MessageSchema.UshortColumn, (ushort)6));
        host.Register(StringDecoder2.GetString(1580347525), DelegateCache.Cache.ConfigureComponentTransfer);
        host.Register(StringDecoder2.GetString(1580347556),
            static builder =>
                builder.SetType<DiffuseLightingElement>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(DelegateCache.Cache.BindDiffuseIn1)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580388938))
                    .WithValueDatum(PropertyKeys.PropertyKey9)
                    .WithGetter<DiffuseLightingElement, AnimatedNumber>(DelegateCache.Cache.GetDiffuseSurfaceScale))
                .AddNrqItem(DelegateCache.Cache.BindDiffuseConstant)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580389262))
                    .WithValueDatum(PropertyKeys.PropertyKey9)
                    .WithGetter<DiffuseLightingElement, AnimatedNumber>(DelegateCache.Cache.GetDiffuseScaleValue))
                .AddNrqItem(DelegateCache.Cache.BindDiffuseKernelUnitLengthX)
                .AddNrqItem(DelegateCache.Cache.BindDiffuseKernelUnitLengthY)
                .AddNrqItem(DelegateCache.Cache.BindDiffuseX)
                .AddNrqItem(DelegateCache.Cache.BindDiffuseY)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580725828))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<DiffuseLightingElement, LengthBinder>(DelegateCache.Cache.GetDiffuseHeight))
                .AddNrqItem(DelegateCache.Cache.BindDiffuseResult));
        host.Register(StringDecoder2.GetString(1580348230), DelegateCache.Cache.BindFilterPrimitiveInputs);
        host.Register(StringDecoder2.GetString(1580348256), DelegateCache.Cache.BindLightElevation);
        host.Register(StringDecoder2.GetString(1580348161), DelegateCache.Cache.BindDropShadowEffect);
        host.Register(StringDecoder2.GetString(1580348196), DelegateCache.Cache.ConfigureFloodEffect);
        host.Register(StringDecoder2.GetString(1580348364),
            static builder =>
                builder.SetType<ContainerElement2>(10)
                .WithParent(PropertyKeys.PropertyKey24));
        host.Register(StringDecoder2.GetString(1580348372),
            static builder =>
                builder.SetType<ItemElement>(10)
                .WithParent(PropertyKeys.PropertyKey24));
        host.Register(StringDecoder2.GetString(1580348412), DelegateCache.Cache.ConfigureShjBindings);
        host.Register(StringDecoder2.GetString(1580348292), DelegateCache.Cache.ConfigurePwaBindings);
        host.Register(StringDecoder2.GetString(1580348332), DelegateCache.Cache.ConfigureGaussianBlur);
        host.Register(StringDecoder2.GetString(1580347981), DelegateCache.Cache.BindShapeChain);
        host.Register(StringDecoder2.GetString(1580347989),
            static builder =>
                builder.SetType<BindingSet>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(DelegateCache.Cache.BindRectX)
                .AddNrqItem(DelegateCache.Cache.BindRectY)
                .AddNrqItem(DelegateCache.Cache.BindRectWidth)
                .AddNrqItem(DelegateCache.Cache.BindRectHeight)
                .AddNrqItem(DelegateCache.Cache.BindRectResult));
        host.Register(StringDecoder2.GetString(1580348029),
            static builder =>
                builder.SetType<FeMergeNodeElement>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(DelegateCache.Cache.BindInput));
        host.Register(StringDecoder2.GetString(1580347905), DelegateCache.Cache.BindEllipse);
        host.Register(StringDecoder2.GetString(1580347940), DelegateCache.Cache.BindRectangle);
        host.Register(StringDecoder2.GetString(1580348111),
            static builder =>
                builder.SetType<FilterRegion>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(DelegateCache.Cache.BindPointX)
                .AddNrqItem(DelegateCache.Cache.BindFilterY2)
                .AddNrqItem(DelegateCache.Cache.BindFilterZ));
        host.Register(StringDecoder2.GetString(1580348114),
            static builder =>
                builder.SetType<SpecularLightingFilter>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(DelegateCache.Cache.BindLightingIn1)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580388938))
                    .WithValueDatum(PropertyKeys.PropertyKey9)
                    .WithGetter<SpecularLightingFilter, AnimatedNumber>(static lighting => lighting.SurfaceScale))
                .AddNrqItem(DelegateCache.Cache.BindSpecularConstant)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580391915))
                    .WithValueDatum(PropertyKeys.PropertyKey9)
                    .WithGetter<SpecularLightingFilter, AnimatedNumber>(static lighting => lighting.SpecularExponent))
                .AddNrqItem(DelegateCache.Cache.BindKernelUnitLengthX)
                .AddNrqItem(DelegateCache.Cache.BindKernelUnitLengthY)
                .AddNrqItem(DelegateCache.Cache.BindLightingX)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580719866))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<SpecularLightingFilter, LengthBinder>(DelegateCache.Cache.GetLightingY))
                .AddNrqItem(DelegateCache.Cache.BindLightingWidth)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580725828))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<SpecularLightingFilter, LengthBinder>(static lighting => lighting.Height))
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580435231))
                    .WithValueDatum(PropertyKeys.PropertyKey14)
                    .WithGetter<SpecularLightingFilter, SvgAnimatedString>(static lighting => lighting.Result)));
        host.Register(StringDecoder2.GetString(1580348047), DelegateCache.Cache.BindLightSources);
        host.Register(StringDecoder2.GetString(1580348051), DelegateCache.Cache.BindFilterPrimitives);
        host.Register(StringDecoder2.GetString(1580348088),
            static builder =>
                builder.SetType<FeTurbulenceElement>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(DelegateCache.Cache.BindBaseFrequencyX)
                .AddNrqItem(DelegateCache.Cache.BindBaseFrequencyY)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580391609))
                    .WithValueDatum(PropertyKeys.PropertyKey6)
                    .WithGetter<FeTurbulenceElement, AnimatedInteger>(DelegateCache.Cache.GetNumOctaves))
                .AddNrqItem(DelegateCache.Cache.BindTurbulenceSeed)
                .AddNrqItem(DelegateCache.Cache.BindStitchTiles)
                .AddNrqItem(DelegateCache.Cache.BindTurbulenceType)
                .AddNrqItem(DelegateCache.Cache.BindTurbulenceX)
                .AddNrqItem(DelegateCache.Cache.BindTurbulenceY)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580724628))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<FeTurbulenceElement, LengthBinder>(DelegateCache.Cache.GetTurbulenceWidth))
                .AddNrqItem(DelegateCache.Cache.BindTurbulenceHeight)
                .AddNrqItem(DelegateCache.Cache.BindTurbulenceResult)
                .AddNamedValue(StringDecoder2.GetString(1580391496), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580391530), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580391427), MessageSchema.UshortColumn, (ushort)2)
                .AddNamedValue(StringDecoder2.GetString(1580391486), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580391645), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580391649), MessageSchema.UshortColumn, (ushort)2));
        host.Register(StringDecoder2.GetString(1580350815), DelegateCache.Cache.BindFilterContainer);
        host.Register(StringDecoder2.GetString(1580350820), DelegateCache.Cache.ConfigureFilterChildren);
        host.Register(StringDecoder2.GetString(1580350730),
            static builder =>
                builder.SetType<Comment2>(10)
                .WithParent(PropertyKeys.PropertyKey65));
        host.Register(StringDecoder2.GetString(1580350740), DelegateCache.Cache.ConfigureCommentNode);
        host.Register(StringDecoder2.GetString(1580350783), DelegateCache.Cache.ConfigureTextNode);
        host.Register(StringDecoder2.GetString(1580350918), DelegateCache.Cache.ConfigureGroupNode);
        host.Register(StringDecoder2.GetString(1580350953), DelegateCache.Cache.ConfigureUseNode);
        host.Register(StringDecoder2.GetString(1580350971), DelegateCache.Cache.ConfigureSymbolNode);
        host.Register(StringDecoder2.GetString(1580350849), DelegateCache.Cache.BindElementProperties);
        host.Register(StringDecoder2.GetString(1580350865), DelegateCache.Cache.BindItems);
        host.Register(StringDecoder2.GetString(1580350909), DelegateCache.Cache.BindPoints);
        host.Register(StringDecoder2.GetString(1580350530), DelegateCache.Cache.BindSecondaryPoints);
        host.Register(StringDecoder2.GetString(1580350569),
            static builder =>
                builder.SetType<SvgMarkerElement>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(DelegateCache.Cache.BindReferenceX)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580391285))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<SvgMarkerElement, LengthBinder>(DelegateCache.Cache.GetReferenceY))
                .AddNrqItem(DelegateCache.Cache.BindMarkerUnits)
                .AddNrqItem(DelegateCache.Cache.BindMarkerWidth)
                .AddNrqItem(DelegateCache.Cache.BindMarkerHeight)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580391223))
                    .WithValueDatum(PropertyKeys.PropertyKey5)
                    .WithGetter<SvgMarkerElement, BlendMode5>(static marker => marker.OrientType))
                .AddNrqItem(DelegateCache.Cache.BindOrientAngle)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580391376))
                    .WithValueDatum(PropertyKeys.PropertyKey13)
                    .WithGetter<SvgMarkerElement, MappingState>(DelegateCache.Cache.GetViewBox))
                .AddNrqItem(DelegateCache.Cache.BindPreserveAspectRatio)
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580391398))
                    .WithHandler<SvgMarkerElement>(DelegateCache.Cache.ResetMarker))
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580391308))
                    .AddRule(StringDecoder2.GetString(1580596740), PropertyKeys.PropertyKey2, false)
                    .WithHandler<SvgMarkerElement, SvgAngle>(static (marker, angle) => marker.SetOrientToAngle(angle)))
                .AddNamedValue(StringDecoder2.GetString(1580390432), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580390598), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580390653), MessageSchema.UshortColumn, (ushort)2)
                .AddNamedValue(StringDecoder2.GetString(1580390559), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580390591), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580391234), MessageSchema.UshortColumn, (ushort)2));
        host.Register(StringDecoder2.GetString(1580350582), DelegateCache.Cache.BindMaskChildren);
        host.Register(StringDecoder2.GetString(1580350493), DelegateCache.Cache.BindMatrixTransform);
        host.Register(StringDecoder2.GetString(1580350509),
            static builder =>
                builder.SetType<AnimationElement2>(10)
                .WithParent(PropertyKeys.PropertyKey30));
        host.Register(StringDecoder2.GetString(1580350516),
            static builder =>
                builder.SetType<SvgMPathElement>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(DelegateCache.Cache.BindHrefs));
        host.Register(StringDecoder2.GetString(1580350658), DelegateCache.Cache.BindNumericValues);
        host.Register(StringDecoder2.GetString(1580350674), DelegateCache.Cache.BindListOperations);
        host.Register(StringDecoder2.GetString(1580350718), DelegateCache.Cache.BindAttributes);
        host.Register(StringDecoder2.GetString(1580350607), DelegateCache.Cache.BindPathElements);
        host.Register(StringDecoder2.GetString(1580350618), DelegateCache.Cache.BindSegmentTypes);
        host.Register(StringDecoder2.GetString(1580350629), DelegateCache.Cache.BindEllipseProperties);
        host.Register(StringDecoder2.GetString(1580350642), DelegateCache.Cache.BindArcSegmentAnimations);
        host.Register(StringDecoder2.GetString(1580351323), DelegateCache.Cache.BindLineSegments);
        host.Register(StringDecoder2.GetString(1580351357), DelegateCache.Cache.BindCubicSegments);
        host.Register(StringDecoder2.GetString(1580351261), DelegateCache.Cache.BindSmoothSegments);
        host.Register(StringDecoder2.GetString(1580351293), DelegateCache.Cache.BindTriplePoint);
        host.Register(StringDecoder2.GetString(1580351451), DelegateCache.Cache.BindDoublePointA);
        host.Register(StringDecoder2.GetString(1580351473), DelegateCache.Cache.BindDoublePointB);
        host.Register(StringDecoder2.GetString(1580351405), DelegateCache.Cache.BindDoublePointC);
        host.Register(StringDecoder2.GetString(1580351049), DelegateCache.Cache.BindSinglePoint);
        host.Register(StringDecoder2.GetString(1580351075), DelegateCache.Cache.BindAxisValue);
        host.Register(StringDecoder2.GetString(1580350997), DelegateCache.Cache.BindPlacementX);
        host.Register(StringDecoder2.GetString(1580351039), DelegateCache.Cache.BindAnchorX);
        host.Register(StringDecoder2.GetString(1580351195), DelegateCache.Cache.BindMarkerX);
        host.Register(StringDecoder2.GetString(1580351223), DelegateCache.Cache.BindCursorX);
        host.Register(StringDecoder2.GetString(1580351129), DelegateCache.Cache.BindHandleY);
        host.Register(StringDecoder2.GetString(1580351163), DelegateCache.Cache.BindPivot);
        host.Register(StringDecoder2.GetString(1580349781), DelegateCache.Cache.BindItemTable);
        host.Register(StringDecoder2.GetString(1580349792), DelegateCache.Cache.BindBounds);
        host.Register(StringDecoder2.GetString(1580349706), DelegateCache.Cache.RegisterPointBindings);
        host.Register(StringDecoder2.GetString(1580349740), DelegateCache.Cache.RegisterViewBoxBindings);
        host.Register(StringDecoder2.GetString(1580349748), DelegateCache.Cache.RegisterShapeBindings);
        host.Register(StringDecoder2.GetString(1580349893), DelegateCache.Cache.RegisterListBindings);
        host.Register(StringDecoder2.GetString(1580349910), DelegateCache.Cache.BindPolylinePoints);
        host.Register(StringDecoder2.GetString(1580349950), DelegateCache.Cache.BindPolygonPoints);
        host.Register(StringDecoder2.GetString(1580349825), DelegateCache.Cache.BindAspectRatio);
        host.Register(StringDecoder2.GetString(1580349860), DelegateCache.Cache.BindRadialGradient);
        host.Register(StringDecoder2.GetString(1580349509), DelegateCache.Cache.BindImageBounds);
        host.Register(StringDecoder2.GetString(1580349531), DelegateCache.Cache.BindRectBounds);
        host.Register(StringDecoder2.GetString(1580349542), DelegateCache.Cache.BindRenderingIntents);
        host.Register(StringDecoder2.GetString(1580349449), DelegateCache.Cache.BindAnchorAttributes);
        host.Register(StringDecoder2.GetString(1580349462), DelegateCache.Cache.BindAnchorEvents);
        host.Register(StringDecoder2.GetString(1580349474), DelegateCache.Cache.BindAnchorTargets);
        host.Register(StringDecoder2.GetString(1580349641),
            static builder =>
                builder.SetType<SvgStringList>(10)
                .AddNrqItem(DelegateCache.Cache.BindListLength)
                .AddNrqItem(DelegateCache.Cache.BindListItemCount)
                .AddNrqItem(DelegateCache.Cache.BindListEntries)
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580719223))
                    .WithHandler<SvgStringList>(DelegateCache.Cache.ClearList))
                .AddJgzItem(DelegateCache.Cache.BindListInitialize)
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580437711))
                    .WithOption(MessageSchema.StringColumn)
                    .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                    .WithHandler<SvgStringList, ulong, string>(DelegateCache.Cache.GetListItem))
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580390526))
                    .WithOption(MessageSchema.StringColumn)
                    .AddRule(StringDecoder2.GetString(1580390504), MessageSchema.StringColumn, false)
                    .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                    .WithHandler<SvgStringList, string, ulong, string>(DelegateCache.Cache.InsertListItem))
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580390407))
                    .WithOption(MessageSchema.StringColumn)
                    .AddRule(StringDecoder2.GetString(1580390504), MessageSchema.StringColumn, false)
                    .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                    .WithHandler<SvgStringList, string, ulong, string>(DelegateCache.Cache.ReplaceListItem))
                .AddJgzItem(DelegateCache.Cache.BindListRemove)
                .AddJgzItem(DelegateCache.Cache.BindListAppend));
        host.Register(StringDecoder2.GetString(1580349653), DelegateCache.Cache.ConfigureStringList);
        host.Register(StringDecoder2.GetString(1580349667),
            static builder =>
                builder.SetType<Document7>(10)
                .WithParent(PropertyKeys.PropertyKey65)
                .AddNrqItem(DelegateCache.Cache.BindDocumentX)
                .AddNrqItem(DelegateCache.Cache.BindDocumentY)
                .AddNrqItem(DelegateCache.Cache.BindDocumentWidth)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580725828))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<Document7, LengthBinder>(static document => document.Height))
                .AddNrqItem(DelegateCache.Cache.BindContentScriptType)
                .AddNrqItem(DelegateCache.Cache.BindContentStyleType)
                .AddNrqItem(DelegateCache.Cache.BindDocumentViewport)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580347343))
                    .WithValueDatum(MessageSchema.FloatColumn)
                    .WithGetter<Document7, float>(static document => document.CurrentScale))
                .AddNrqItem(DelegateCache.Cache.BindPixelUnitToMillimeterX)
                .AddNrqItem(DelegateCache.Cache.BindPixelUnitToMillimeterY)
                .AddNrqItem(DelegateCache.Cache.BindScreenPixelToMillimeterX)
                .AddNrqItem(DelegateCache.Cache.BindScreenPixelToMillimeterY)
                .AddNrqItem(static property =>
                    property.WithName(StringDecoder2.GetString(1580391755))
                    .WithValueDatum(PropertyKeys.PropertyKey12)
                    .WithGetter<Document7, AnimatedPreserveAspectRatio>(DelegateCache.Cache.GetDocumentAspectRatio))
                .AddNrqItem(DelegateCache.Cache.BindDocumentTransform)
                .AddJgzItem(DelegateCache.Cache.BindSuspendRedraw)
                .AddJgzItem(DelegateCache.Cache.BindUnsuspendRedraw)
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580346920))
                    .WithHandler<Document7>(DelegateCache.Cache.UnsuspendAll))
                .AddJgzItem(DelegateCache.Cache.BindForceRedraw)
                .AddJgzItem(DelegateCache.Cache.BindPauseAnimations)
                .AddJgzItem(DelegateCache.Cache.BindUnpauseAnimations)
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580347123))
                    .WithOption(MessageSchema.BoolColumn)
                    .WithHandler<Document7, bool>(DelegateCache.Cache.GetAnimationsPaused))
                .AddJgzItem(DelegateCache.Cache.BindCurrentTime)
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580347032))
                    .AddRule(StringDecoder2.GetString(1580347047), MessageSchema.FloatColumn, false)
                    .WithHandler<Document7, float>(DelegateCache.Cache.SetCurrentTime))
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580347061))
                    .WithOption(MessageSchema.SchemaSlot070)
                    .AddRule(StringDecoder2.GetString(1580453923), PropertyKeys.PropertyKey109, false)
                    .AddRule(StringDecoder2.GetString(1580345695), PropertyKeys.PropertyKey30, false)
                    .WithHandler<Document7, SvgRectangle, SvgElement, NodeList4>(DelegateCache.Cache.GetIntersectionList))
                .AddJgzItem(DelegateCache.Cache.BindEnclosureList)
                .AddJgzItem(DelegateCache.Cache.BindEnabledFilter)
                .AddJgzItem(DelegateCache.Cache.BindPredicateFilter)
                .AddJgzItem(DelegateCache.Cache.BindRefreshAction)
                .AddJgzItem(DelegateCache.Cache.BindLayoutSelector)
                .AddJgzItem(DelegateCache.Cache.BindStyleSelector)
                .AddJgzItem(DelegateCache.Cache.BindBrushSelector)
                .AddJgzItem(DelegateCache.Cache.BindFontSelector)
                .AddJgzItem(DelegateCache.Cache.BindTextSelector)
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580345766))
                    .WithOption(PropertyKeys.PropertyKey109)
                    .WithHandler<Document7, SvgRectangle>(DelegateCache.Cache.GetValue))
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580345778))
                    .WithOption(PropertyKeys.PropertyKey125)
                    .WithHandler<Document7, SvgTransform>(DelegateCache.Cache.GetOffset))
                .AddJgzItem(DelegateCache.Cache.BindOffsetByKey)
                .AddJgzItem(static function =>
                    function.WithName(StringDecoder2.GetString(1580435441))
                    .WithOption(MessageSchema.SchemaSlot028)
                    .AddRule(StringDecoder2.GetString(1580435356), MessageSchema.StringColumn, false)
                    .WithHandler<Document7, string, Element6>(DelegateCache.Cache.GetByName))
                .AddJgzItem(DelegateCache.Cache.BindByName));
        host.Register(StringDecoder2.GetString(1580349583), DelegateCache.Cache.ConfigureRoot);
        host.Register(StringDecoder2.GetString(1580349588), DelegateCache.Cache.ConfigureViewBox);
        host.Register(StringDecoder2.GetString(1580349629), DelegateCache.Cache.ConfigureTextElement);
        host.Register(StringDecoder2.GetString(1580350273),
            static builder =>
                builder.SetType<ClipElement>(10)
                .WithParent(PropertyKeys.PropertyKey123));
        host.Register(StringDecoder2.GetString(1580350316), DelegateCache.Cache.ConfigureTextPath);
        host.Register(StringDecoder2.GetString(1580350327), DelegateCache.Cache.ConfigureTextPosition);
        host.Register(StringDecoder2.GetString(1580350231), DelegateCache.Cache.ApplyContentDefaults);
        host.Register(StringDecoder2.GetString(1580350269),
            static builder =>
                builder.SetType<SvgTransform>(10)
                .AddNrqItem(DelegateCache.Cache.BindType)
                .AddNrqItem(DelegateCache.Cache.BindMatrix)
                .AddNrqItem(DelegateCache.Cache.BindAngle)
                .AddJgzItem(DelegateCache.Cache.ApplyMatrix)
                .AddJgzItem(DelegateCache.Cache.ApplyTranslate)
                .AddJgzItem(DelegateCache.Cache.ApplyScale)
                .AddJgzItem(DelegateCache.Cache.ApplyTransform)
                .AddJgzItem(DelegateCache.Cache.ApplyAngle)
                .AddJgzItem(DelegateCache.Cache.ApplyOffset)
                .AddNamedValue(StringDecoder2.GetString(1580346076), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580346080), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580345989), MessageSchema.UshortColumn, (ushort)2)
                .AddNamedValue(StringDecoder2.GetString(1580346027), MessageSchema.UshortColumn, (ushort)3)
                .AddNamedValue(StringDecoder2.GetString(1580348749), MessageSchema.UshortColumn, (ushort)4)
                .AddNamedValue(StringDecoder2.GetString(1580348758), MessageSchema.UshortColumn, (ushort)5)
                .AddNamedValue(StringDecoder2.GetString(1580348792), MessageSchema.UshortColumn, (ushort)6));
        host.Register(StringDecoder2.GetString(1580350414), DelegateCache.Cache.ConfigureItemList);
        host.Register(StringDecoder2.GetString(1580350423),
            static builder =>
                builder.SetType<DocumentType2>(10)
                .WithParent(PropertyKeys.PropertyKey123));
        host.Register(StringDecoder2.GetString(1580350461), DelegateCache.Cache.ApplyUnitTypes);
        host.Register(StringDecoder2.GetString(1580350350), DelegateCache.Cache.ConfigureRectangle);
        host.Register(StringDecoder2.GetString(1580350362), DelegateCache.Cache.ConfigureViewport);
        host.Register(StringDecoder2.GetString(1580350369), DelegateCache.Cache.BindZoomChanges);
        host.Register(StringDecoder2.GetString(1580350386), DelegateCache.Cache.BindViewEvents);
    }
}
