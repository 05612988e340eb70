/*
 * Describes several element types to a registry through fluent builders. Each Bind method takes a
 * NodeDefinition.Builder2, sets the CLR type and sometimes a parent key, then adds property items
 * or named constant values. Each Apply method or inline lambda fills one
 * PropertyDefinition.Builder2 with a name from StringDecoder2, a value datum and accessor
 * delegates. The small Get and Set methods are those delegates, reached through Cache.
 * Object-valued properties (PathList, LengthBinder, SvgAnimatedString) get only a getter. The
 * ushort, float and string properties get both a getter and a setter.
 */
using System;

internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Registers SvgPolygonElement (not PolylineElement) under parent key PropertyKey63, with
        /// two read-only PathList properties: the current points and the animated points.
        /// </summary>
        internal void BindPolylinePoints(NodeDefinition.Builder2 builder)
        {
            // Each AddNrqItem receives a method group, so the builder decides when to invoke
            // ApplyPolylinePoints and ApplyPolylineAnimatedPoints.
            builder.SetType<SvgPolygonElement>(10)
                .WithParent(PropertyKeys.PropertyKey63)
                .AddNrqItem(Cache.ApplyPolylinePoints)
                .AddNrqItem(Cache.ApplyPolylineAnimatedPoints);
        }

        internal void ApplyPolylinePoints(PropertyDefinition.Builder2 property)
        {
            // Decoder key 1580343891 is also used by the inline item in BindPolygonPoints, so both
            // point-bearing types take their points property name from the same key.
            property.WithName(StringDecoder2.GetString(1580343891))
                .WithValueDatum(PropertyKeys.PropertyKey104)
                .WithGetter<SvgPolygonElement, PathList>(Cache.GetPolylinePoints);
        }

        /// <summary>
        /// Hands back the element's own Points object; callers that change the list act on the
        /// element's data, because no setter is registered.
        /// </summary>
        internal PathList GetPolylinePoints(SvgPolygonElement element)
        {
            return element.Points;
        }

        /// <summary>
        /// Registers the animated points with the same value datum as the plain points,
        /// PropertyKey104. The name comes from key 1580343910, which ApplyPolygonAnimatedPoints
        /// also uses.
        /// </summary>
        internal void ApplyPolylineAnimatedPoints(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580343910))
                .WithValueDatum(PropertyKeys.PropertyKey104)
                .WithGetter<SvgPolygonElement, PathList>(element => element.AnimatedPoints);
        }

        /// <summary>
        /// Mirrors BindPolylinePoints for PolylineElement, with the same parent key, datum and name
        /// keys. The first property is written inline instead of through a named Apply method.
        /// </summary>
        internal void BindPolygonPoints(NodeDefinition.Builder2 builder)
        {
            builder.SetType<PolylineElement>(10)
                .WithParent(PropertyKeys.PropertyKey63)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580343891))
                    .WithValueDatum(PropertyKeys.PropertyKey104)
                    .WithGetter<PolylineElement, PathList>(Cache.GetPolygonPoints))
                .AddNrqItem(Cache.ApplyPolygonAnimatedPoints);
        }

        /// <summary>
        /// Getter used by the inline points item in BindPolygonPoints.
        /// </summary>
        internal PathList GetPolygonPoints(PolylineElement element)
        {
            return element.Points;
        }

        internal void ApplyPolygonAnimatedPoints(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580343910))
                .WithValueDatum(PropertyKeys.PropertyKey104)
                .WithGetter<PolylineElement, PathList>(element => element.AnimatedPoints);
        }

        /// <summary>
        /// Registers SvgAspectRatio with no parent key. It has two read-write ushort properties,
        /// align and meet-or-slice, followed by fourteen named ushort constants.
        /// </summary>
        internal void BindAspectRatio(NodeDefinition.Builder2 builder)
        {
            // The named values come in two runs that share MessageSchema.UshortColumn. The first
            // eleven map to 0 through 10 and the last three restart at 0, 1 and 2. A lookup by
            // value alone therefore finds two names for 0, 1 and 2. The order of the AddNamedValue
            // calls is the only thing here that separates the runs.
            builder.SetType<SvgAspectRatio>(10)
                .AddNrqItem(Cache.ApplyAspectAlign)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580346480))
                    .WithValueDatum(MessageSchema.UshortColumn)
                    .WithAccessors<SvgAspectRatio, ushort>(Cache.GetAspectMeetOrSlice, Cache.SetAspectMeetOrSlice))
                .AddNamedValue(StringDecoder2.GetString(1580343821), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580343851), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580344004), MessageSchema.UshortColumn, (ushort)2)
                .AddNamedValue(StringDecoder2.GetString(1580344061), MessageSchema.UshortColumn, (ushort)3)
                .AddNamedValue(StringDecoder2.GetString(1580343962), MessageSchema.UshortColumn, (ushort)4)
                .AddNamedValue(StringDecoder2.GetString(1580343987), MessageSchema.UshortColumn, (ushort)5)
                .AddNamedValue(StringDecoder2.GetString(1580346728), MessageSchema.UshortColumn, (ushort)6)
                .AddNamedValue(StringDecoder2.GetString(1580346625), MessageSchema.UshortColumn, (ushort)7)
                .AddNamedValue(StringDecoder2.GetString(1580346686), MessageSchema.UshortColumn, (ushort)8)
                .AddNamedValue(StringDecoder2.GetString(1580346839), MessageSchema.UshortColumn, (ushort)9)
                .AddNamedValue(StringDecoder2.GetString(1580346764), MessageSchema.UshortColumn, (ushort)10)
                .AddNamedValue(StringDecoder2.GetString(1580346789), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580346443), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580346476), MessageSchema.UshortColumn, (ushort)2);
        }

        internal void ApplyAspectAlign(PropertyDefinition.Builder2 property)
        {
            // Align is read and written as a raw ushort. No range check happens here, so a value
            // outside the named constants is stored as given.
            property.WithName(StringDecoder2.GetString(1580689161))
                .WithValueDatum(MessageSchema.UshortColumn)
                .WithAccessors<SvgAspectRatio, ushort>(Cache.GetAspectAlign, Cache.SetAspectAlign);
        }

        internal ushort GetAspectAlign(SvgAspectRatio aspectRatio)
        {
            return aspectRatio.Align;
        }

        /// <summary>
        /// Writes straight through to the aspect ratio object, with no validation or clamping.
        /// </summary>
        internal void SetAspectAlign(SvgAspectRatio aspectRatio, ushort value)
        {
            aspectRatio.Align = value;
        }

        internal ushort GetAspectMeetOrSlice(SvgAspectRatio aspectRatio)
        {
            return aspectRatio.MeetOrSlice;
        }

        /// <summary>
        /// Same pass-through as SetAspectAlign, for the meet-or-slice field.
        /// </summary>
        internal void SetAspectMeetOrSlice(SvgAspectRatio aspectRatio, ushort value)
        {
            aspectRatio.MeetOrSlice = value;
        }

        /// <summary>
        /// Registers RadialGradientElement under parent key PropertyKey64 with six read-only
        /// LengthBinder properties, all using datum PropertyKey7. Two are written as inline lambdas
        /// and four through Apply methods; the item order is cx, cy, r, fx, fy, fr.
        /// </summary>
        internal void BindRadialGradient(NodeDefinition.Builder2 builder)
        {
            // Inline lambdas and method groups both end up as delegates passed to AddNrqItem, so
            // the mix of styles does not change what is registered.
            builder.SetType<RadialGradientElement>(10)
                .WithParent(PropertyKeys.PropertyKey64)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580377695))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<RadialGradientElement, LengthBinder>(Cache.GetCircleCx))
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580630770))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<RadialGradientElement, LengthBinder>(Cache.GetCircleCy))
                .AddNrqItem(Cache.ApplyCircleRadius)
                .AddNrqItem(Cache.ApplyFocalX)
                .AddNrqItem(Cache.ApplyFocalY)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580644529))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<RadialGradientElement, LengthBinder>(Cache.GetFocalRadius));
        }

        /// <summary>
        /// Returns the element's LengthBinder instance itself, so the registry shares the element's
        /// length object rather than a value.
        /// </summary>
        internal LengthBinder GetCircleCx(RadialGradientElement element)
        {
            return element.Cx;
        }

        internal LengthBinder GetCircleCy(RadialGradientElement element)
        {
            return element.Cy;
        }

        /// <summary>
        /// The radius gets only a getter; length changes must go through the returned LengthBinder.
        /// </summary>
        internal void ApplyCircleRadius(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580717644))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<RadialGradientElement, LengthBinder>(Cache.GetCircleRadius);
        }

        internal LengthBinder GetCircleRadius(RadialGradientElement element)
        {
            return element.R;
        }

        internal void ApplyFocalX(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580346370))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<RadialGradientElement, LengthBinder>(Cache.GetFocalX);
        }

        internal LengthBinder GetFocalX(RadialGradientElement element)
        {
            return element.Fx;
        }

        internal void ApplyFocalY(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580645214))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<RadialGradientElement, LengthBinder>(Cache.GetFocalY);
        }

        internal LengthBinder GetFocalY(RadialGradientElement element)
        {
            return element.Fy;
        }

        /// <summary>
        /// Getter used by the last inline item in BindRadialGradient.
        /// </summary>
        internal LengthBinder GetFocalRadius(RadialGradientElement element)
        {
            return element.Fr;
        }

        /// <summary>
        /// Registers SvgRectangle with no parent key. Its four float properties (x, y, width,
        /// height) are each read-write, unlike the LengthBinder-based SvgRectElement registered
        /// below.
        /// </summary>
        internal void BindImageBounds(NodeDefinition.Builder2 builder)
        {
            // Item order is x, y, width, height, and BindRectBounds adds its first four items in
            // the same order.
            builder.SetType<SvgRectangle>(10)
                .AddNrqItem(Cache.ApplyImageX)
                .AddNrqItem(Cache.ApplyImageY)
                .AddNrqItem(Cache.ApplyImageWidth)
                .AddNrqItem(Cache.ApplyImageHeight);
        }

        internal void ApplyImageX(PropertyDefinition.Builder2 property)
        {
            // The name key 1580719855 is reused by ApplyRectX. The setter here is a lambda while
            // the getter is a named method; ApplyImageY reverses that split.
            property.WithName(StringDecoder2.GetString(1580719855))
                .WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<SvgRectangle, float>(Cache.GetImageX, (rectangle, value) => rectangle.X = value);
        }

        internal float GetImageX(SvgRectangle rectangle)
        {
            return rectangle.X;
        }

        /// <summary>
        /// Getter is inline and setter is the named SetImageY, the reverse of ApplyImageX.
        /// </summary>
        internal void ApplyImageY(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719866))
                .WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<SvgRectangle, float>(rectangle => rectangle.Y, Cache.SetImageY);
        }

        /// <summary>
        /// Stores any float, including negative or NaN, with no check.
        /// </summary>
        internal void SetImageY(SvgRectangle rectangle, float value)
        {
            rectangle.Y = value;
        }

        internal void ApplyImageWidth(PropertyDefinition.Builder2 property)
        {
            // Shares name key 1580724628 with ApplyRectWidth, but binds a float column instead of
            // a LengthBinder.
            property.WithName(StringDecoder2.GetString(1580724628))
                .WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<SvgRectangle, float>(Cache.GetImageWidth, (rectangle, value) => rectangle.Width = value);
        }

        internal float GetImageWidth(SvgRectangle rectangle)
        {
            return rectangle.Width;
        }

        internal void ApplyImageHeight(PropertyDefinition.Builder2 property)
        {
            // Shares name key 1580725828 with ApplyRectHeight.
            property.WithName(StringDecoder2.GetString(1580725828))
                .WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<SvgRectangle, float>(rectangle => rectangle.Height, Cache.SetImageHeight);
        }

        internal void SetImageHeight(SvgRectangle rectangle, float value)
        {
            rectangle.Height = value;
        }

        /// <summary>
        /// Registers SvgRectElement under parent key PropertyKey63, the same parent as both
        /// point-bearing types. It has six read-only LengthBinder properties, added in the order x,
        /// y, width, height, rx, ry.
        /// </summary>
        internal void BindRectBounds(NodeDefinition.Builder2 builder)
        {
            // Rx is added inline, while Ry goes through ApplyRectRy; both use datum PropertyKey7.
            builder.SetType<SvgRectElement>(10)
                .WithParent(PropertyKeys.PropertyKey63)
                .AddNrqItem(Cache.ApplyRectX)
                .AddNrqItem(Cache.ApplyRectY)
                .AddNrqItem(Cache.ApplyRectWidth)
                .AddNrqItem(Cache.ApplyRectHeight)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580378945))
                    .WithValueDatum(PropertyKeys.PropertyKey7)
                    .WithGetter<SvgRectElement, LengthBinder>(Cache.GetRectRx))
                .AddNrqItem(Cache.ApplyRectRy);
        }

        internal void ApplyRectX(PropertyDefinition.Builder2 property)
        {
            // Same name key as ApplyImageX, but typed as a read-only LengthBinder on a different
            // CLR type.
            property.WithName(StringDecoder2.GetString(1580719855))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgRectElement, LengthBinder>(Cache.GetRectX);
        }

        internal LengthBinder GetRectX(SvgRectElement element)
        {
            return element.X;
        }

        internal void ApplyRectY(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719866))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgRectElement, LengthBinder>(Cache.GetRectY);
        }

        internal LengthBinder GetRectY(SvgRectElement element)
        {
            return element.Y;
        }

        /// <summary>
        /// Width is read through an inline lambda, so no named GetRectWidth delegate exists to
        /// reuse.
        /// </summary>
        internal void ApplyRectWidth(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580724628))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgRectElement, LengthBinder>(element => element.Width);
        }

        internal void ApplyRectHeight(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580725828))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgRectElement, LengthBinder>(Cache.GetRectHeight);
        }

        internal LengthBinder GetRectHeight(SvgRectElement element)
        {
            return element.Height;
        }

        /// <summary>
        /// Getter used by the inline rx item in BindRectBounds.
        /// </summary>
        internal LengthBinder GetRectRx(SvgRectElement element)
        {
            return element.Rx;
        }

        internal void ApplyRectRy(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580378968))
                .WithValueDatum(PropertyKeys.PropertyKey7)
                .WithGetter<SvgRectElement, LengthBinder>(element => element.Ry);
        }

        /// <summary>
        /// Registers the RenderingIntent type with the argument 26, where every other Bind method
        /// here passes 10. It then lists six named constants that all use datum PropertyKey111.
        /// </summary>
        internal void BindRenderingIntents(NodeDefinition.Builder2 builder)
        {
            // Each name is paired with an enum member instead of a numeric literal, so the stored
            // values follow the enum's own definitions.
            builder.SetType<RenderingIntent>(26)
                .AddNamedValue(StringDecoder2.GetString(1580346389), PropertyKeys.PropertyKey111, RenderingIntent.RENDERING_INTENT_UNKNOWN)
                .AddNamedValue(StringDecoder2.GetString(1580346426), PropertyKeys.PropertyKey111, RenderingIntent.RENDERING_INTENT_AUTO)
                .AddNamedValue(StringDecoder2.GetString(1580346590), PropertyKeys.PropertyKey111, RenderingIntent.RENDERING_INTENT_PERCEPTUAL)
                .AddNamedValue(StringDecoder2.GetString(1580346616), PropertyKeys.PropertyKey111, RenderingIntent.RENDERING_INTENT_RELATIVE_COLORIMETRIC)
                .AddNamedValue(StringDecoder2.GetString(1580346543), PropertyKeys.PropertyKey111, RenderingIntent.RENDERING_INTENT_SATURATION)
                .AddNamedValue(StringDecoder2.GetString(1580347209), PropertyKeys.PropertyKey111, RenderingIntent.RENDERING_INTENT_ABSOLUTE_COLORIMETRIC);
        }

        /// <summary>
        /// Registers SvgScriptElement under parent key PropertyKey30. It has two read-write string
        /// properties, type and cross-origin, and a read-only SvgAnimatedString href.
        /// </summary>
        internal void BindAnchorAttributes(NodeDefinition.Builder2 builder)
        {
            // The href item binds datum PropertyKey14 and registers only a getter, so the animated
            // string object itself is exposed.
            builder.SetType<SvgScriptElement>(10)
                .WithParent(PropertyKeys.PropertyKey30)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<SvgScriptElement, string>(Cache.GetAnchorType, Cache.SetAnchorType))
                .AddNrqItem(Cache.ApplyAnchorCrossOrigin)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580670134))
                    .WithValueDatum(PropertyKeys.PropertyKey14)
                    .WithGetter<SvgScriptElement, SvgAnimatedString>(element => element.Href));
        }

        internal string GetAnchorType(SvgScriptElement element)
        {
            return element.Type;
        }

        /// <summary>
        /// Assigns the string as given; a null or empty value is passed on unchanged to the
        /// element's Type property.
        /// </summary>
        internal void SetAnchorType(SvgScriptElement element, string value)
        {
            element.Type = value;
        }

        internal void ApplyAnchorCrossOrigin(PropertyDefinition.Builder2 property)
        {
            // Uses MessageSchema.StringColumn, the same datum as the type property, for
            // cross-origin.
            property.WithName(StringDecoder2.GetString(1580347260))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<SvgScriptElement, string>(Cache.GetAnchorCrossOrigin, Cache.SetAnchorCrossOrigin);
        }

        internal string GetAnchorCrossOrigin(SvgScriptElement element)
        {
            return element.CrossOrigin;
        }
    }
}
