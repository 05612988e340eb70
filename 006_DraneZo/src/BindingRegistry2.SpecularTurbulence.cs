/*
 * Registers named, typed property getters for filter-related element types. Each property-level
 * Bind method gives a PropertyDefinition builder a name decoded by StringDecoder2 from an integer
 * ID, a value datum from PropertyKeys, and a getter that reads one member of the element. The
 * three node-level methods (BindLightSources, BindFilterPrimitives, BindFilterContainer) set the
 * element type and parent key, then attach per-property actions through AddNrqItem, and several of
 * those actions are property-level Bind methods of this class. Every getter delegate is created
 * lazily with the `field ?? (field = …)` pattern and stored in a DelegateCache field, so repeated
 * registrations pass the same delegate instances.
 */
using System;

internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Binds FilterRegion.Y as an AnimatedNumber. Throughout this file the datum follows the
        /// getter's value type: PropertyKey9 goes with AnimatedNumber, PropertyKey7 with
        /// LengthBinder, PropertyKey14 with SvgAnimatedString and PropertyKey5 with BlendMode5. A
        /// new binding follows the same pairing to match the existing ones.
        /// </summary>
        internal void BindFilterY2(PropertyDefinition.Builder2 builder)
        {
            // The lambda is built only while filterYSelector is null, so two calls hand the
            // builder the same delegate object. Name ID 1580719866 is also used by the Y bindings
            // of SpotLightElement, FeTileElement, FeTurbulenceElement and SvgFilterElement, so all
            // of them receive the same decoded name.
            builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.PropertyKey9)
                .WithGetter<FilterRegion, AnimatedNumber>(filterYSelector ?? (filterYSelector = region => region.Y));
        }

        /// <summary>
        /// Same shape as BindFilterY2, except the getter is the method group Cache.GetFilterZ
        /// rather than an inline lambda; both forms are cached identically.
        /// </summary>
        internal void BindFilterZ(PropertyDefinition.Builder2 builder)
        {
            // Name ID 1580565699 is shared with the spot light's Z binding in BindLightSources.
            builder.WithName(StringDecoder2.GetString(1580565699)).WithValueDatum(PropertyKeys.PropertyKey9)
                .WithGetter<FilterRegion, AnimatedNumber>(filterZSelector ?? (filterZSelector = Cache.GetFilterZ));
        }

        internal AnimatedNumber GetFilterZ(FilterRegion region)
        {
            return region.Z;
        }

        /// <summary>
        /// Name ID 1580390044 and datum PropertyKey14 are reused by BindPrimitiveIn1, so the input
        /// references of both element types are exposed under the same name and datum.
        /// </summary>
        internal void BindLightingIn1(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580390044)).WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<SpecularLightingFilter, SvgAnimatedString>(lightingIn1Selector ?? (lightingIn1Selector = filter => filter.FirstInput));
        }

        internal void BindSpecularConstant(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580391874)).WithValueDatum(PropertyKeys.PropertyKey9)
                .WithGetter<SpecularLightingFilter, AnimatedNumber>(specularConstantSelector ?? (specularConstantSelector = Cache.GetSpecularConstant));
        }

        internal AnimatedNumber GetSpecularConstant(SpecularLightingFilter filter)
        {
            return filter.SpecularConstant;
        }

        /// <summary>
        /// The X and Y kernel bindings differ only in name ID and selector field. Each property
        /// needs its own cache field: sharing one would hand the first cached delegate back for the
        /// other property.
        /// </summary>
        internal void BindKernelUnitLengthX(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580389262)).WithValueDatum(PropertyKeys.PropertyKey9)
                .WithGetter<SpecularLightingFilter, AnimatedNumber>(kernelUnitLengthXSelector ?? (kernelUnitLengthXSelector = Cache.GetKernelUnitLengthX));
        }

        internal AnimatedNumber GetKernelUnitLengthX(SpecularLightingFilter filter)
        {
            return filter.KernelUnitLengthX;
        }

        internal void BindKernelUnitLengthY(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580389270)).WithValueDatum(PropertyKeys.PropertyKey9)
                .WithGetter<SpecularLightingFilter, AnimatedNumber>(kernelUnitLengthYSelector ?? (kernelUnitLengthYSelector = filter => filter.KernelUnitLengthY));
        }

        /// <summary>
        /// Binds the filter's XPosition as a LengthBinder. Name ID 1580719855 is the X name shared
        /// with the spot light, tile, turbulence and filter-container X bindings.
        /// </summary>
        internal void BindLightingX(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SpecularLightingFilter, LengthBinder>(lightingXSelector ?? (lightingXSelector = Cache.GetLightingX));
        }

        internal LengthBinder GetLightingX(SpecularLightingFilter filter)
        {
            return filter.XPosition;
        }

        /// <summary>
        /// Reads YPosition, mirroring GetLightingX.
        /// </summary>
        internal LengthBinder GetLightingY(SpecularLightingFilter filter)
        {
            return filter.YPosition;
        }

        /// <summary>
        /// Name ID 1580724628 is also used for the width bindings of FeTileElement and
        /// SvgFilterElement.
        /// </summary>
        internal void BindLightingWidth(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SpecularLightingFilter, LengthBinder>(lightingWidthSelector ?? (lightingWidthSelector = Cache.GetLightingWidth));
        }

        internal LengthBinder GetLightingWidth(SpecularLightingFilter filter)
        {
            return filter.Width;
        }

        /// <summary>
        /// Configures the SpotLightElement node: SetType with argument 10 and parent key
        /// PropertyKey30, the same pair the other two node methods use, followed by eight property
        /// items (X, Y, Z, points-at X, Y and Z, specular exponent, limiting cone angle).
        /// </summary>
        internal void BindLightSources(NodeDefinition.Builder2 builder)
        {
            // Items come in two forms. Cached actions (X, Y, Z, points-at Z, specular exponent)
            // are built once and reused. The inline lambdas for points-at X, points-at Y and
            // limiting cone angle are created anew on every call, but their inner selectors are
            // still cached, so each getter is built at most once.
            builder.SetType<SpotLightElement>(10).WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(lightSourceXAction ?? (lightSourceXAction = property =>
                    property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.PropertyKey9)
                        .WithGetter<SpotLightElement, AnimatedNumber>(lightSourceXSelector ?? (lightSourceXSelector = Cache.GetLightSourceX))))
                .AddNrqItem(lightSourceYAction ?? (lightSourceYAction = Cache.BindLightSourceY))
                .AddNrqItem(lightSourceZAction ?? (lightSourceZAction = property =>
                    property.WithName(StringDecoder2.GetString(1580565699)).WithValueDatum(PropertyKeys.PropertyKey9)
                        .WithGetter<SpotLightElement, AnimatedNumber>(lightSourceZSelector ?? (lightSourceZSelector = light => light.Z))))
                .AddNrqItem(property =>
                    property.WithName(StringDecoder2.GetString(1580391920)).WithValueDatum(PropertyKeys.PropertyKey9)
                        .WithGetter<SpotLightElement, AnimatedNumber>(pointsAtXSelector ?? (pointsAtXSelector = Cache.GetPointsAtX)))
                .AddNrqItem(property =>
                    property.WithName(StringDecoder2.GetString(1580391808)).WithValueDatum(PropertyKeys.PropertyKey9)
                        .WithGetter<SpotLightElement, AnimatedNumber>(pointsAtYSelector ?? (pointsAtYSelector = Cache.GetPointsAtY)))
                .AddNrqItem(pointsAtZAction ?? (pointsAtZAction = Cache.BindPointsAtZ))
                .AddNrqItem(specularExponentAction ?? (specularExponentAction = Cache.BindSpecularExponent))
                .AddNrqItem(property =>
                    property.WithName(StringDecoder2.GetString(1580391840)).WithValueDatum(PropertyKeys.PropertyKey9)
                        .WithGetter<SpotLightElement, AnimatedNumber>(limitingConeAngleSelector ?? (limitingConeAngleSelector = Cache.GetLimitingConeAngle)));
        }

        /// <summary>
        /// Target of lightSourceXSelector inside the cached X action of BindLightSources.
        /// </summary>
        internal AnimatedNumber GetLightSourceX(SpotLightElement light)
        {
            return light.X;
        }

        /// <summary>
        /// Passed as a method-group action from BindLightSources. Its own selector cache means
        /// every spot-light node built there receives the same Y getter.
        /// </summary>
        internal void BindLightSourceY(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.PropertyKey9)
                .WithGetter<SpotLightElement, AnimatedNumber>(lightSourceYSelector ?? (lightSourceYSelector = Cache.GetLightSourceY));
        }

        internal AnimatedNumber GetLightSourceY(SpotLightElement light)
        {
            return light.Y;
        }

        /// <summary>
        /// Read through pointsAtXSelector, which is created inside a per-call lambda in
        /// BindLightSources.
        /// </summary>
        internal AnimatedNumber GetPointsAtX(SpotLightElement light)
        {
            return light.PointsAtX;
        }

        internal AnimatedNumber GetPointsAtY(SpotLightElement light)
        {
            return light.PointsAtY;
        }

        /// <summary>
        /// Unlike points-at X and Y, the Z item is a separate method cached in pointsAtZAction; the
        /// resulting property has the same name-datum-getter shape.
        /// </summary>
        internal void BindPointsAtZ(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580391824)).WithValueDatum(PropertyKeys.PropertyKey9)
                .WithGetter<SpotLightElement, AnimatedNumber>(pointsAtZSelector ?? (pointsAtZSelector = Cache.GetPointsAtZ));
        }

        internal AnimatedNumber GetPointsAtZ(SpotLightElement light)
        {
            return light.PointsAtZ;
        }

        /// <summary>
        /// Binds the exponent on SpotLightElement, apart from the SpecularLightingFilter constant
        /// bound by BindSpecularConstant.
        /// </summary>
        internal void BindSpecularExponent(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580391915)).WithValueDatum(PropertyKeys.PropertyKey9)
                .WithGetter<SpotLightElement, AnimatedNumber>(specularExponentSelector ?? (specularExponentSelector = Cache.GetSpecularExponent));
        }

        internal AnimatedNumber GetSpecularExponent(SpotLightElement light)
        {
            return light.SpecularExponent;
        }

        /// <summary>
        /// Reached through limitingConeAngleSelector, the last item added in BindLightSources.
        /// </summary>
        internal AnimatedNumber GetLimitingConeAngle(SpotLightElement light)
        {
            return light.LimitingConeAngle;
        }

        /// <summary>
        /// Configures the FeTileElement node with the same type argument and parent key as the
        /// other node methods, plus six items: In1, X, Y, Width, Height and Result. Each item is a
        /// cached action. X and Y wrap inline lambdas, and the others point at the property-level
        /// Bind methods.
        /// </summary>
        internal void BindFilterPrimitives(NodeDefinition.Builder2 builder)
        {
            builder.SetType<FeTileElement>(10).WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(primitiveIn1Action ?? (primitiveIn1Action = Cache.BindPrimitiveIn1))
                .AddNrqItem(primitiveXAction ?? (primitiveXAction = property =>
                    property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.PropertyKey7)
                        .WithGetter<FeTileElement, LengthBinder>(primitiveXSelector ?? (primitiveXSelector = tile => tile.X))))
                .AddNrqItem(primitiveYAction ?? (primitiveYAction = property =>
                    property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.PropertyKey7)
                        .WithGetter<FeTileElement, LengthBinder>(primitiveYSelector ?? (primitiveYSelector = tile => tile.Y))))
                .AddNrqItem(primitiveWidthAction ?? (primitiveWidthAction = Cache.BindPrimitiveWidth))
                .AddNrqItem(primitiveHeightAction ?? (primitiveHeightAction = Cache.BindPrimitiveHeight2))
                .AddNrqItem(primitiveResultAction ?? (primitiveResultAction = Cache.BindPrimitiveResult2));
        }

        /// <summary>
        /// Uses the same name ID and PropertyKey14 datum as BindLightingIn1, with the tile's In1 as
        /// getter.
        /// </summary>
        internal void BindPrimitiveIn1(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580390044)).WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<FeTileElement, SvgAnimatedString>(primitiveIn1Selector ?? (primitiveIn1Selector = Cache.GetPrimitiveIn1));
        }

        internal SvgAnimatedString GetPrimitiveIn1(FeTileElement tile)
        {
            return tile.In1;
        }

        /// <summary>
        /// Width is a LengthBinder, hence PropertyKey7. Name ID 1580724628 matches the other width
        /// bindings.
        /// </summary>
        internal void BindPrimitiveWidth(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<FeTileElement, LengthBinder>(primitiveWidthSelector ?? (primitiveWidthSelector = Cache.GetPrimitiveWidth));
        }

        internal LengthBinder GetPrimitiveWidth(FeTileElement tile)
        {
            return tile.Width;
        }

        /// <summary>
        /// Name ID 1580725828 is shared by all three height bindings in this file (tile,
        /// turbulence, filter container).
        /// </summary>
        internal void BindPrimitiveHeight2(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<FeTileElement, LengthBinder>(primitiveHeightSelector ?? (primitiveHeightSelector = tile => tile.Height));
        }

        /// <summary>
        /// Name ID 1580435231 and datum PropertyKey14 are shared with BindTurbulenceResult, so
        /// result names of both primitives bind identically.
        /// </summary>
        internal void BindPrimitiveResult2(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435231)).WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<FeTileElement, SvgAnimatedString>(primitiveResultSelector ?? (primitiveResultSelector = Cache.GetPrimitiveResult));
        }

        internal SvgAnimatedString GetPrimitiveResult(FeTileElement tile)
        {
            return tile.Result;
        }

        /// <summary>
        /// The base frequency is exposed as two separate AnimatedNumber properties with distinct
        /// name IDs, one per axis.
        /// </summary>
        internal void BindBaseFrequencyX(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580391559)).WithValueDatum(PropertyKeys.PropertyKey9)
                .WithGetter<FeTurbulenceElement, AnimatedNumber>(baseFrequencyXSelector ?? (baseFrequencyXSelector = Cache.GetBaseFrequencyX));
        }

        internal AnimatedNumber GetBaseFrequencyX(FeTurbulenceElement turbulence)
        {
            return turbulence.BaseFrequencyX;
        }

        internal void BindBaseFrequencyY(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580391570)).WithValueDatum(PropertyKeys.PropertyKey9)
                .WithGetter<FeTurbulenceElement, AnimatedNumber>(baseFrequencyYSelector ?? (baseFrequencyYSelector = Cache.GetBaseFrequencyY));
        }

        internal AnimatedNumber GetBaseFrequencyY(FeTurbulenceElement turbulence)
        {
            return turbulence.BaseFrequencyY;
        }

        /// <summary>
        /// Returns AnimatedInteger, the only integer-valued getter in this file. The PropertyKey
        /// pairings seen here cover no AnimatedInteger type.
        /// </summary>
        internal AnimatedInteger GetNumOctaves(FeTurbulenceElement turbulence)
        {
            return turbulence.NumOctaves;
        }

        /// <summary>
        /// The seed is read as an AnimatedNumber, so it takes PropertyKey9 like the other numeric
        /// turbulence properties.
        /// </summary>
        internal void BindTurbulenceSeed(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580392264)).WithValueDatum(PropertyKeys.PropertyKey9)
                .WithGetter<FeTurbulenceElement, AnimatedNumber>(seedSelector ?? (seedSelector = turbulence => turbulence.Seed));
        }

        /// <summary>
        /// StitchTiles is typed BlendMode5 and therefore bound with PropertyKey5, as is the
        /// turbulence Type below.
        /// </summary>
        internal void BindStitchTiles(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580392285)).WithValueDatum(PropertyKeys.PropertyKey5)
                .WithGetter<FeTurbulenceElement, BlendMode5>(stitchTilesSelector ?? (stitchTilesSelector = Cache.GetStitchTiles));
        }

        internal BlendMode5 GetStitchTiles(FeTurbulenceElement turbulence)
        {
            return turbulence.StitchTiles;
        }

        /// <summary>
        /// Uses the same value type and datum as BindStitchTiles. Only the name ID and the cached
        /// selector field distinguish the two.
        /// </summary>
        internal void BindTurbulenceType(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580698809)).WithValueDatum(PropertyKeys.PropertyKey5)
                .WithGetter<FeTurbulenceElement, BlendMode5>(turbulenceTypeSelector ?? (turbulenceTypeSelector = Cache.GetTurbulenceType));
        }

        internal BlendMode5 GetTurbulenceType(FeTurbulenceElement turbulence)
        {
            return turbulence.Type;
        }

        /// <summary>
        /// Reads XCoordinate rather than an X member. The name ID is still the shared X name.
        /// </summary>
        internal void BindTurbulenceX(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<FeTurbulenceElement, LengthBinder>(turbulenceXSelector ?? (turbulenceXSelector = Cache.GetTurbulenceX));
        }

        internal LengthBinder GetTurbulenceX(FeTurbulenceElement turbulence)
        {
            return turbulence.XCoordinate;
        }

        /// <summary>
        /// Inline lambda over YCoordinate, cached in turbulenceYSelector.
        /// </summary>
        internal void BindTurbulenceY(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<FeTurbulenceElement, LengthBinder>(turbulenceYSelector ?? (turbulenceYSelector = turbulence => turbulence.YCoordinate));
        }

        /// <summary>
        /// Reads the turbulence Width as a LengthBinder, in the same shape as the tile and
        /// container width getters.
        /// </summary>
        internal LengthBinder GetTurbulenceWidth(FeTurbulenceElement turbulence)
        {
            return turbulence.Width;
        }

        /// <summary>
        /// Shares name ID 1580725828 and PropertyKey7 with the other height bindings.
        /// </summary>
        internal void BindTurbulenceHeight(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<FeTurbulenceElement, LengthBinder>(turbulenceHeightSelector ?? (turbulenceHeightSelector = turbulence => turbulence.Height));
        }

        /// <summary>
        /// Counterpart of BindPrimitiveResult2 for FeTurbulenceElement, with an inline lambda
        /// instead of a Get method.
        /// </summary>
        internal void BindTurbulenceResult(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435231)).WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<FeTurbulenceElement, SvgAnimatedString>(turbulenceResultSelector ?? (turbulenceResultSelector = turbulence => turbulence.Result));
        }

        /// <summary>
        /// Configures the SvgFilterElement node with type argument 10 and parent PropertyKey30,
        /// plus seven items: filter units, primitive units, X, Y, width, height and
        /// containerExtraAction. Width and height are inline lambdas created per call with cached
        /// selectors, while the others are cached actions.
        /// </summary>
        internal void BindFilterContainer(NodeDefinition.Builder2 builder)
        {
            builder.SetType<SvgFilterElement>(10).WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(filterUnitsAction ?? (filterUnitsAction = Cache.BindFilterUnits))
                .AddNrqItem(primitiveUnitsAction ?? (primitiveUnitsAction = Cache.BindPrimitiveUnits))
                .AddNrqItem(containerXAction ?? (containerXAction = property =>
                    property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.PropertyKey7)
                        .WithGetter<SvgFilterElement, LengthBinder>(containerXSelector ?? (containerXSelector = Cache.GetContainerX))))
                .AddNrqItem(containerYAction ?? (containerYAction = Cache.BindContainerY))
                .AddNrqItem(property =>
                    property.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(PropertyKeys.PropertyKey7)
                        .WithGetter<SvgFilterElement, LengthBinder>(containerWidthSelector ?? (containerWidthSelector = Cache.GetContainerWidth)))
                .AddNrqItem(property =>
                    property.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(PropertyKeys.PropertyKey7)
                        .WithGetter<SvgFilterElement, LengthBinder>(containerHeightSelector ?? (containerHeightSelector = Cache.GetContainerHeight)))
                .AddNrqItem(containerExtraAction ?? (containerExtraAction = Cache.BindContainerExtra));
        }

        /// <summary>
        /// FilterUnits is a BlendMode5, so it uses PropertyKey5.
        /// </summary>
        internal void BindFilterUnits(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580392303)).WithValueDatum(PropertyKeys.PropertyKey5)
                .WithGetter<SvgFilterElement, BlendMode5>(filterUnitsSelector ?? (filterUnitsSelector = Cache.GetFilterUnits));
        }

        internal BlendMode5 GetFilterUnits(SvgFilterElement filter)
        {
            return filter.FilterUnits;
        }

        /// <summary>
        /// Same pattern as BindFilterUnits, over PrimitiveUnits and with its own name ID and
        /// selector field.
        /// </summary>
        internal void BindPrimitiveUnits(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580392313)).WithValueDatum(PropertyKeys.PropertyKey5)
                .WithGetter<SvgFilterElement, BlendMode5>(primitiveUnitsSelector ?? (primitiveUnitsSelector = Cache.GetPrimitiveUnits));
        }

        internal BlendMode5 GetPrimitiveUnits(SvgFilterElement filter)
        {
            return filter.PrimitiveUnits;
        }

        /// <summary>
        /// Target of containerXSelector inside the cached containerXAction lambda.
        /// </summary>
        internal LengthBinder GetContainerX(SvgFilterElement filter)
        {
            return filter.X;
        }

        /// <summary>
        /// Called through containerYAction. It uses an inline lambda over filter.Y rather than a
        /// Get method.
        /// </summary>
        internal void BindContainerY(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgFilterElement, LengthBinder>(containerYSelector ?? (containerYSelector = filter => filter.Y));
        }

        /// <summary>
        /// Read through containerWidthSelector from the per-call width lambda in
        /// BindFilterContainer.
        /// </summary>
        internal LengthBinder GetContainerWidth(SvgFilterElement filter)
        {
            return filter.Width;
        }
    }
}
