/*
 * Registers binding metadata for six element types: foreign object, path, gradient, graphics, ICC
 * color and image. Each Define method for a node sets the node type and parent key, then adds
 * property definitions through AddNrqItem and function bindings through AddJgzItem. Each property
 * gets a decoded name, a value key and a getter delegate that reads one member of the element.
 * Every delegate is built with the `field ?? (field = new ...)` idiom, so the first call allocates
 * it and later calls reuse the stored instance. The small Get methods serve as targets for those
 * delegates, bound through Cache.
 */
using System;

internal sealed partial class BindingRegistry2 : IEntryAcceptor {

    private sealed partial class DelegateCache {
        /// <summary>
        /// Returns filter.Height as it is. A null filter throws NullReferenceException here instead
        /// of returning null.
        /// </summary>
        internal LengthBinder GetFilterHeight(SvgFilterElement filter) {
            return filter.Height;
        }

        /// <summary>
        /// Configures the filter href property with a name, value key PropertyKey14 and a getter.
        /// The getter is created on the first call and kept in filterHrefGetter, so every later
        /// call passes the same delegate instance.
        /// </summary>
        internal void DefineFilterHref(PropertyDefinition.Builder2 property) {
            // The same name id and PropertyKey14 are used for the gradient and image href
            // properties, so all three href properties register under one name and value key.
            property.WithName(StringDecoder2.GetString(1580670134)).WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<SvgFilterElement, SvgAnimatedString>(filterHrefGetter ?? (filterHrefGetter = new Func<SvgFilterElement, SvgAnimatedString>(Cache.GetFilterHref)));
        }

        /// <summary>
        /// Target of filterHrefGetter. It reads Href directly and does no null handling of its own.
        /// </summary>
        internal SvgAnimatedString GetFilterHref(SvgFilterElement filter) {
            return filter.Href;
        }

        /// <summary>
        /// Registers SvgForeignObjectElement under parent key PropertyKey65, the same parent key
        /// the path and image nodes use. It adds four properties whose getters read X, Y, Width and
        /// Height, in that order.
        /// </summary>
        internal void DefineForeignObject(NodeDefinition.Builder2 node) {
            // X is defined by an inline lambda, while Y, Width and Height go through named Define
            // methods. All four Actions are cached in definition fields, so repeated registration
            // hands the builder identical instances.
            node.SetType<SvgForeignObjectElement>(10).WithParent(PropertyKeys.PropertyKey65)
                .AddNrqItem(foreignObjectXDefinition ?? (foreignObjectXDefinition = new Action<PropertyDefinition.Builder2>(
                    property => property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.PropertyKey7)
                        .WithGetter<SvgForeignObjectElement, LengthBinder>(foreignObjectXGetter ?? (foreignObjectXGetter = new Func<SvgForeignObjectElement, LengthBinder>(Cache.GetForeignObjectX))))))
                .AddNrqItem(foreignObjectYDefinition ?? (foreignObjectYDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineForeignObjectY)))
                .AddNrqItem(foreignObjectWidthDefinition ?? (foreignObjectWidthDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineForeignObjectWidth)))
                .AddNrqItem(foreignObjectHeightDefinition ?? (foreignObjectHeightDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineForeignObjectHeight)));
        }

        /// <summary>
        /// Target of foreignObjectXGetter, which the inline X definition above builds.
        /// </summary>
        internal LengthBinder GetForeignObjectX(SvgForeignObjectElement element) {
            return element.X;
        }

        /// <summary>
        /// The Y getter is a lambda that captures nothing rather than a Cache method, but it is
        /// still cached in foreignObjectYGetter.
        /// </summary>
        internal void DefineForeignObjectY(PropertyDefinition.Builder2 property) {
            // Same name id as the image Y property. Value key PropertyKey7 is used by every
            // LengthBinder property in this file.
            property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgForeignObjectElement, LengthBinder>(foreignObjectYGetter ?? (foreignObjectYGetter = new Func<SvgForeignObjectElement, LengthBinder>(element => element.Y)));
        }

        /// <summary>
        /// Width property. Its name id matches the image Width property.
        /// </summary>
        internal void DefineForeignObjectWidth(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgForeignObjectElement, LengthBinder>(foreignObjectWidthGetter ?? (foreignObjectWidthGetter = new Func<SvgForeignObjectElement, LengthBinder>(Cache.GetForeignObjectWidth)));
        }

        /// <summary>
        /// Target of foreignObjectWidthGetter.
        /// </summary>
        internal LengthBinder GetForeignObjectWidth(SvgForeignObjectElement element) {
            return element.Width;
        }

        /// <summary>
        /// Height property. Its name id matches the image Height property.
        /// </summary>
        internal void DefineForeignObjectHeight(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgForeignObjectElement, LengthBinder>(foreignObjectHeightGetter ?? (foreignObjectHeightGetter = new Func<SvgForeignObjectElement, LengthBinder>(Cache.GetForeignObjectHeight)));
        }

        /// <summary>
        /// Target of foreignObjectHeightGetter.
        /// </summary>
        internal LengthBinder GetForeignObjectHeight(SvgForeignObjectElement element) {
            return element.Height;
        }

        /// <summary>
        /// Registers SvgPathElement2 with one property, read from PathLength, and four function
        /// bindings: total length, point at length, fill test and stroke test, added in that order.
        /// </summary>
        internal void DefinePathElement(NodeDefinition.Builder2 node) {
            // Only the total-length function and the stroke test are written inline. The
            // total-length Action is cached in totalLengthDefinition. The stroke-test Action is
            // created anew on every call here, though its handler is still cached in
            // isPointInStrokeFunc.
            node.SetType<SvgPathElement2>(10).WithParent(PropertyKeys.PropertyKey65)
                .AddNrqItem(pathLengthDefinition ?? (pathLengthDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefinePathLength)))
                .AddJgzItem(totalLengthDefinition ?? (totalLengthDefinition = new Action<FunctionBinding.Builder2>(
                    function => function.WithName(StringDecoder2.GetString(1580392215)).WithOption(MessageSchema.FloatColumn)
                        .WithHandler<SvgPathElement2, float>(totalLengthFunc ?? (totalLengthFunc = new Func<SvgPathElement2, float>(Cache.GetTotalLength))))))
                .AddJgzItem(pointAtLengthDefinition ?? (pointAtLengthDefinition = new Action<FunctionBinding.Builder2>(Cache.DefineGetPointAtLength)))
                .AddJgzItem(isPointInFillDefinition ?? (isPointInFillDefinition = new Action<FunctionBinding.Builder2>(Cache.DefineIsPointInFill)))
                .AddJgzItem(new Action<FunctionBinding.Builder2>(
                    function => function.WithName(StringDecoder2.GetString(1580455452)).WithOption(MessageSchema.BooleanColumn)
                        .AddRule(StringDecoder2.GetString(1580392407), PropertyKeys.PropertyKey103, false)
                        .WithHandler<SvgPathElement2, SvgPoint, bool>(isPointInStrokeFunc ?? (isPointInStrokeFunc = new Func<SvgPathElement2, SvgPoint, bool>(Cache.IsPointInStroke)))));
        }

        /// <summary>
        /// Path length property with value key PropertyKey9, the only AnimatedNumber property in
        /// this file.
        /// </summary>
        internal void DefinePathLength(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580392196)).WithValueDatum(PropertyKeys.PropertyKey9)
                .WithGetter<SvgPathElement2, AnimatedNumber>(pathLengthGetter ?? (pathLengthGetter = new Func<SvgPathElement2, AnimatedNumber>(Cache.GetPathLength)));
        }

        /// <summary>
        /// Target of pathLengthGetter.
        /// </summary>
        internal AnimatedNumber GetPathLength(SvgPathElement2 path) {
            return path.PathLength;
        }

        /// <summary>
        /// Handler for the total-length function. Since it takes only the element, that binding
        /// declares no AddRule, and its result kind is MessageSchema.FloatColumn.
        /// </summary>
        internal float GetTotalLength(SvgPathElement2 path) {
            return path.GetTotalLength();
        }

        /// <summary>
        /// The result key PropertyKey103 is also the argument key of the fill and stroke tests, and
        /// all three pair it with SvgPoint in their handlers. The single AddRule matches the
        /// handler's float parameter with FloatColumn; for example, an argument of 5 reaches
        /// path.GetPointAtLength(5).
        /// </summary>
        internal void DefineGetPointAtLength(FunctionBinding.Builder2 function) {
            function.WithName(StringDecoder2.GetString(1580392226)).WithOption(PropertyKeys.PropertyKey103)
                .AddRule(StringDecoder2.GetString(1580718645), MessageSchema.FloatColumn, false)
                .WithHandler<SvgPathElement2, float, SvgPoint>(pointAtLengthFunc ?? (pointAtLengthFunc = new Func<SvgPathElement2, float, SvgPoint>((path, distance) => path.GetPointAtLength(distance))));
        }

        /// <summary>
        /// Declares a bool-returning test with one SvgPoint argument. Its rule name id is the same
        /// one the stroke test uses.
        /// </summary>
        internal void DefineIsPointInFill(FunctionBinding.Builder2 function) {
            function.WithName(StringDecoder2.GetString(1580392395)).WithOption(MessageSchema.BooleanColumn)
                .AddRule(StringDecoder2.GetString(1580392407), PropertyKeys.PropertyKey103, false)
                .WithHandler<SvgPathElement2, SvgPoint, bool>(isPointInFillFunc ?? (isPointInFillFunc = new Func<SvgPathElement2, SvgPoint, bool>(Cache.IsPointInFill)));
        }

        /// <summary>
        /// Target of isPointInFillFunc; it forwards the point to the path unchanged.
        /// </summary>
        internal bool IsPointInFill(SvgPathElement2 path, SvgPoint point) {
            return path.IsPointInFill(point);
        }

        /// <summary>
        /// Target of isPointInStrokeFunc; it forwards the point to the path unchanged.
        /// </summary>
        internal bool IsPointInStroke(SvgPathElement2 path, SvgPoint point) {
            return path.IsPointInStroke(point);
        }

        /// <summary>
        /// Registers SvgGradientElement under parent key PropertyKey30, adds four properties, then
        /// four named values 0 to 3, each with its own name id. The casts make each literal a
        /// ushort to match UshortColumn; without them the literals would be int.
        /// </summary>
        internal void DefineGradientElement(NodeDefinition.Builder2 node) {
            node.SetType<SvgGradientElement>(10).WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(gradientUnitsDefinition ?? (gradientUnitsDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineGradientUnits)))
                .AddNrqItem(gradientTransformDefinition ?? (gradientTransformDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineGradientTransform)))
                .AddNrqItem(spreadMethodDefinition ?? (spreadMethodDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineSpreadMethod)))
                .AddNrqItem(gradientHrefDefinition ?? (gradientHrefDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineGradientHref)))
                .AddNamedValue(StringDecoder2.GetString(1580392427), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580392328), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580392365), MessageSchema.UshortColumn, (ushort)2)
                .AddNamedValue(StringDecoder2.GetString(1580392370), MessageSchema.UshortColumn, (ushort)3);
        }

        /// <summary>
        /// GradientUnits and SpreadMethod both return BlendMode5 and share value key PropertyKey5.
        /// Here the getter is a lambda, while spread method uses Cache.GetSpreadMethod.
        /// </summary>
        internal void DefineGradientUnits(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580392016)).WithValueDatum(PropertyKeys.PropertyKey5)
                .WithGetter<SvgGradientElement, BlendMode5>(gradientUnitsGetter ?? (gradientUnitsGetter = new Func<SvgGradientElement, BlendMode5>(gradient => gradient.GradientUnits)));
        }

        /// <summary>
        /// Gradient transform uses value key PropertyKey15, the same key as the graphics transform
        /// property, and both getters return CombinedMap.
        /// </summary>
        internal void DefineGradientTransform(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580392060)).WithValueDatum(PropertyKeys.PropertyKey15)
                .WithGetter<SvgGradientElement, CombinedMap>(gradientTransformGetter ?? (gradientTransformGetter = new Func<SvgGradientElement, CombinedMap>(Cache.GetGradientTransform)));
        }

        /// <summary>
        /// Target of gradientTransformGetter.
        /// </summary>
        internal CombinedMap GetGradientTransform(SvgGradientElement gradient) {
            return gradient.GradientTransform;
        }

        /// <summary>
        /// Spread method property, cached in spreadMethodDefinition by DefineGradientElement.
        /// </summary>
        internal void DefineSpreadMethod(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580391940)).WithValueDatum(PropertyKeys.PropertyKey5)
                .WithGetter<SvgGradientElement, BlendMode5>(spreadMethodGetter ?? (spreadMethodGetter = new Func<SvgGradientElement, BlendMode5>(Cache.GetSpreadMethod)));
        }

        /// <summary>
        /// Target of spreadMethodGetter.
        /// </summary>
        internal BlendMode5 GetSpreadMethod(SvgGradientElement gradient) {
            return gradient.SpreadMethod;
        }

        /// <summary>
        /// Gradient href property, with the same name id and value key as the filter and image href
        /// properties.
        /// </summary>
        internal void DefineGradientHref(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580670134)).WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<SvgGradientElement, SvgAnimatedString>(gradientHrefGetter ?? (gradientHrefGetter = new Func<SvgGradientElement, SvgAnimatedString>(Cache.GetGradientHref)));
        }

        /// <summary>
        /// Target of gradientHrefGetter.
        /// </summary>
        internal SvgAnimatedString GetGradientHref(SvgGradientElement gradient) {
            return gradient.Href;
        }

        /// <summary>
        /// Registers SvgGraphicsElement with six properties (nearest viewport, farthest viewport,
        /// transform, required features, required extensions, system language) and three functions
        /// (bounding box, CTM, screen CTM).
        /// </summary>
        internal void DefineGraphicsElement(NodeDefinition.Builder2 node) {
            // The inline required-extensions, bounding-box and screen-CTM Actions are not cached,
            // so a new wrapper is built on each call; their inner handlers are cached. Both
            // viewport properties use value key PropertyKey30, the same key passed here as the
            // parent.
            node.SetType<SvgGraphicsElement>(10).WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(nearestViewportDefinition ?? (nearestViewportDefinition = new Action<PropertyDefinition.Builder2>(
                    property => property.WithName(StringDecoder2.GetString(1580391953)).WithValueDatum(PropertyKeys.PropertyKey30)
                        .WithGetter<SvgGraphicsElement, SvgElement>(nearestViewportGetter ?? (nearestViewportGetter = new Func<SvgGraphicsElement, SvgElement>(Cache.GetNearestViewportElement))))))
                .AddNrqItem(farthestViewportDefinition ?? (farthestViewportDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineFarthestViewportElement)))
                .AddNrqItem(transformDefinition ?? (transformDefinition = new Action<PropertyDefinition.Builder2>(
                    property => property.WithName(StringDecoder2.GetString(1580706934)).WithValueDatum(PropertyKeys.PropertyKey15)
                        .WithGetter<SvgGraphicsElement, CombinedMap>(transformGetter ?? (transformGetter = new Func<SvgGraphicsElement, CombinedMap>(Cache.GetGraphicsTransform))))))
                .AddNrqItem(requiredFeaturesDefinition ?? (requiredFeaturesDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineRequiredFeatures)))
                .AddNrqItem(new Action<PropertyDefinition.Builder2>(
                    property => property.WithName(StringDecoder2.GetString(1580387160)).WithValueDatum(PropertyKeys.PropertyKey115)
                        .WithGetter<SvgGraphicsElement, SvgStringList>(requiredExtensionsGetter ?? (requiredExtensionsGetter = new Func<SvgGraphicsElement, SvgStringList>(Cache.GetRequiredExtensions)))))
                .AddNrqItem(systemLanguageDefinition ?? (systemLanguageDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineSystemLanguage)))
                .AddJgzItem(new Action<FunctionBinding.Builder2>(
                    function => function.WithName(StringDecoder2.GetString(1580392154)).WithOption(PropertyKeys.PropertyKey109)
                        .WithHandler<SvgGraphicsElement, SvgRectangle>(bboxFunc ?? (bboxFunc = new Func<SvgGraphicsElement, SvgRectangle>(Cache.GetBBox)))))
                .AddJgzItem(ctmDefinition ?? (ctmDefinition = new Action<FunctionBinding.Builder2>(Cache.DefineGetCTM)))
                .AddJgzItem(new Action<FunctionBinding.Builder2>(
                    function => function.WithName(StringDecoder2.GetString(1580392191)).WithOption(PropertyKeys.PropertyKey74)
                        .WithHandler<SvgGraphicsElement, SvgMatrix>(screenCtmFunc ?? (screenCtmFunc = new Func<SvgGraphicsElement, SvgMatrix>(Cache.GetScreenCTM)))));
        }

        /// <summary>
        /// Target of nearestViewportGetter. It returns whatever NearestViewportElement holds, which
        /// may be null.
        /// </summary>
        internal SvgElement GetNearestViewportElement(SvgGraphicsElement element) {
            return element.NearestViewportElement;
        }

        /// <summary>
        /// Farthest viewport property, mirroring the inline nearest viewport definition except for
        /// its name id and getter.
        /// </summary>
        internal void DefineFarthestViewportElement(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580391988)).WithValueDatum(PropertyKeys.PropertyKey30)
                .WithGetter<SvgGraphicsElement, SvgElement>(farthestViewportGetter ?? (farthestViewportGetter = new Func<SvgGraphicsElement, SvgElement>(Cache.GetFarthestViewportElement)));
        }

        /// <summary>
        /// Target of farthestViewportGetter.
        /// </summary>
        internal SvgElement GetFarthestViewportElement(SvgGraphicsElement element) {
            return element.FarthestViewportElement;
        }

        /// <summary>
        /// Target of transformGetter, which the inline transform definition builds.
        /// </summary>
        internal CombinedMap GetGraphicsTransform(SvgGraphicsElement element) {
            return element.Transform;
        }

        /// <summary>
        /// Required features, required extensions and system language all return SvgStringList and
        /// share value key PropertyKey115.
        /// </summary>
        internal void DefineRequiredFeatures(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580386483)).WithValueDatum(PropertyKeys.PropertyKey115)
                .WithGetter<SvgGraphicsElement, SvgStringList>(requiredFeaturesGetter ?? (requiredFeaturesGetter = new Func<SvgGraphicsElement, SvgStringList>(Cache.GetRequiredFeatures)));
        }

        /// <summary>
        /// Target of requiredFeaturesGetter.
        /// </summary>
        internal SvgStringList GetRequiredFeatures(SvgGraphicsElement element) {
            return element.RequiredFeatures;
        }

        /// <summary>
        /// Target of requiredExtensionsGetter, used by the uncached inline definition.
        /// </summary>
        internal SvgStringList GetRequiredExtensions(SvgGraphicsElement element) {
            return element.RequiredExtensions;
        }

        /// <summary>
        /// System language property, the last property added to the graphics node.
        /// </summary>
        internal void DefineSystemLanguage(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580387171)).WithValueDatum(PropertyKeys.PropertyKey115)
                .WithGetter<SvgGraphicsElement, SvgStringList>(systemLanguageGetter ?? (systemLanguageGetter = new Func<SvgGraphicsElement, SvgStringList>(Cache.GetSystemLanguage)));
        }

        /// <summary>
        /// Target of systemLanguageGetter.
        /// </summary>
        internal SvgStringList GetSystemLanguage(SvgGraphicsElement element) {
            return element.SystemLanguage;
        }

        /// <summary>
        /// Handler for the bounding-box function. It has no argument rules, and its result key is
        /// PropertyKey109.
        /// </summary>
        internal SvgRectangle GetBBox(SvgGraphicsElement element) {
            return element.GetBBox();
        }

        /// <summary>
        /// CTM and screen CTM both return SvgMatrix under key PropertyKey74. Only this CTM
        /// definition is cached, in ctmDefinition.
        /// </summary>
        internal void DefineGetCTM(FunctionBinding.Builder2 function) {
            function.WithName(StringDecoder2.GetString(1580392168)).WithOption(PropertyKeys.PropertyKey74)
                .WithHandler<SvgGraphicsElement, SvgMatrix>(ctmFunc ?? (ctmFunc = new Func<SvgGraphicsElement, SvgMatrix>(Cache.GetCTM)));
        }

        /// <summary>
        /// Target of ctmFunc.
        /// </summary>
        internal SvgMatrix GetCTM(SvgGraphicsElement element) {
            return element.GetCTM();
        }

        /// <summary>
        /// Target of screenCtmFunc.
        /// </summary>
        internal SvgMatrix GetScreenCTM(SvgGraphicsElement element) {
            return element.GetScreenCTM();
        }

        /// <summary>
        /// The ICC color node calls no WithParent and declares two properties. The profile is set
        /// up with WithAccessors, taking both a getter and a setter, which makes it the only
        /// writable property in this file.
        /// </summary>
        internal void DefineIccColor(NodeDefinition.Builder2 node) {
            node.SetType<IccColor>(10)
                .AddNrqItem(colorProfileDefinition ?? (colorProfileDefinition = new Action<PropertyDefinition.Builder2>(
                    property => property.WithName(StringDecoder2.GetString(1580392072)).WithValueDatum(MessageSchema.StringColumn)
                        .WithAccessors<IccColor, string>(
                            colorProfileGetter ?? (colorProfileGetter = new Func<IccColor, string>(Cache.GetColorProfile)),
                            colorProfileSetter ?? (colorProfileSetter = new Action<IccColor, string>(Cache.SetColorProfile))))))
                .AddNrqItem(iccColorsDefinition ?? (iccColorsDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineIccColors)));
        }

        /// <summary>
        /// Target of colorProfileGetter.
        /// </summary>
        internal string GetColorProfile(IccColor color) {
            return color.ColorProfile;
        }

        /// <summary>
        /// Target of colorProfileSetter. It stores value with no check, so null is passed through.
        /// </summary>
        internal void SetColorProfile(IccColor color, string value) {
            color.ColorProfile = value;
        }

        /// <summary>
        /// Colors list property with value key PropertyKey78, read only.
        /// </summary>
        internal void DefineIccColors(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580392085)).WithValueDatum(PropertyKeys.PropertyKey78)
                .WithGetter<IccColor, SvgNumberList>(iccColorsGetter ?? (iccColorsGetter = new Func<IccColor, SvgNumberList>(Cache.GetIccColors)));
        }

        /// <summary>
        /// Target of iccColorsGetter; it reads Colors.
        /// </summary>
        internal SvgNumberList GetIccColors(IccColor color) {
            return color.Colors;
        }

        /// <summary>
        /// Registers ImageElement3 under parent key PropertyKey65 with X, Y, Width, Height,
        /// preserve-aspect-ratio and href, in that order. The preserve-aspect-ratio Action is
        /// created afresh on each call; the rest are cached.
        /// </summary>
        internal void DefineImageElement(NodeDefinition.Builder2 node) {
            node.SetType<ImageElement3>(10).WithParent(PropertyKeys.PropertyKey65)
                .AddNrqItem(imageXDefinition ?? (imageXDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineImageX)))
                .AddNrqItem(imageYDefinition ?? (imageYDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineImageY)))
                .AddNrqItem(imageWidthDefinition ?? (imageWidthDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineImageWidth)))
                .AddNrqItem(imageHeightDefinition ?? (imageHeightDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineImageHeight)))
                .AddNrqItem(new Action<PropertyDefinition.Builder2>(
                    property => property.WithName(StringDecoder2.GetString(1580391755)).WithValueDatum(PropertyKeys.PropertyKey12)
                        .WithGetter<ImageElement3, AnimatedPreserveAspectRatio>(preserveAspectRatioGetter ?? (preserveAspectRatioGetter = new Func<ImageElement3, AnimatedPreserveAspectRatio>(Cache.GetImagePreserveAspectRatio)))))
                .AddNrqItem(imageHrefDefinition ?? (imageHrefDefinition = new Action<PropertyDefinition.Builder2>(Cache.DefineImageHref)));
        }

        /// <summary>
        /// The X getter is a lambda. Its name id and value key match the foreign-object X property.
        /// </summary>
        internal void DefineImageX(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<ImageElement3, LengthBinder>(imageXGetter ?? (imageXGetter = new Func<ImageElement3, LengthBinder>(image => image.X)));
        }

        /// <summary>
        /// The Y getter goes through Cache.GetImageY, unlike X, and is cached in imageYGetter.
        /// </summary>
        internal void DefineImageY(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<ImageElement3, LengthBinder>(imageYGetter ?? (imageYGetter = new Func<ImageElement3, LengthBinder>(Cache.GetImageY)));
        }

        /// <summary>
        /// Target of imageYGetter.
        /// </summary>
        internal LengthBinder GetImageY(ImageElement3 image) {
            return image.Y;
        }

        /// <summary>
        /// Width property, sharing its name id with the foreign-object Width property.
        /// </summary>
        internal void DefineImageWidth(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<ImageElement3, LengthBinder>(imageWidthGetter ?? (imageWidthGetter = new Func<ImageElement3, LengthBinder>(Cache.GetImageWidth)));
        }

        /// <summary>
        /// Target of imageWidthGetter.
        /// </summary>
        internal LengthBinder GetImageWidth(ImageElement3 image) {
            return image.Width;
        }

        /// <summary>
        /// Height property, sharing its name id with the foreign-object Height property.
        /// </summary>
        internal void DefineImageHeight(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<ImageElement3, LengthBinder>(imageHeightGetter ?? (imageHeightGetter = new Func<ImageElement3, LengthBinder>(Cache.GetImageHeight)));
        }

        /// <summary>
        /// Target of imageHeightGetter.
        /// </summary>
        internal LengthBinder GetImageHeight(ImageElement3 image) {
            return image.Height;
        }

        /// <summary>
        /// Target of preserveAspectRatioGetter. It is registered with value key PropertyKey12, the
        /// only use of that key here.
        /// </summary>
        internal AnimatedPreserveAspectRatio GetImagePreserveAspectRatio(ImageElement3 image) {
            return image.PreserveAspectRatio;
        }

        /// <summary>
        /// Image href property, with the same name id and PropertyKey14 as the other href
        /// properties. Its getter is an inline lambda cached in imageHrefGetter.
        /// </summary>
        internal void DefineImageHref(PropertyDefinition.Builder2 property) {
            property.WithName(StringDecoder2.GetString(1580670134)).WithValueDatum(PropertyKeys.PropertyKey14)
                .WithGetter<ImageElement3, SvgAnimatedString>(imageHrefGetter ?? (imageHrefGetter = new Func<ImageElement3, SvgAnimatedString>(image => image.Href)));
        }
    }

}
