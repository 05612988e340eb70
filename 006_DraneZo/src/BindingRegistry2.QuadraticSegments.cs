internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Describes the PathSegCubicSmoothAbs node with four float properties in the order X, Y,
        /// X2, Y2. Each property gets a name key, a float value datum and a getter/setter pair.
        /// Every node in this file passes the same type argument 10 and the same parent key,
        /// PropertyKey81.
        /// </summary>
        internal void BindTriplePoint(NodeDefinition.Builder2 builder)
        {
            // Each node in this file uses one name key per field name. X always uses 1580719855, Y
            // uses 1580719866, X2 uses 1580695955 and Y2 uses 1580453909, so a field with the same
            // name gets the same key on every segment type.
            builder.SetType<PathSegCubicSmoothAbs>(10).WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(MessageSchema.FloatColumn)
                    .WithAccessors<PathSegCubicSmoothAbs, float>(Cache.ReadTripleX, Cache.WriteTripleX))
                .AddNrqItem(Cache.BindTripleY)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580695955)).WithValueDatum(MessageSchema.FloatColumn)
                    .WithAccessors<PathSegCubicSmoothAbs, float>(segment => segment.X2, (segment, value) => segment.X2 = value))
                .AddNrqItem(Cache.BindTripleY2);
        }

        /// <summary>
        /// Getter for X, passed as a method group. It returns the field exactly as stored, with no
        /// conversion.
        /// </summary>
        internal float ReadTripleX(PathSegCubicSmoothAbs segment)
        {
            return segment.X;
        }

        /// <summary>
        /// Stores the value as given, with no range or NaN check, so infinity or NaN reach the
        /// segment unchanged. This also holds for every other Write method in this file.
        /// </summary>
        internal void WriteTripleX(PathSegCubicSmoothAbs segment, float value)
        {
            segment.X = value;
        }

        /// <summary>
        /// Fills in the Y property of the PathSegCubicSmoothAbs node. The property builder is
        /// changed in place by the chained calls, so nothing is returned, and AddNrqItem receives
        /// this method as a method group.
        /// </summary>
        internal void BindTripleY(PropertyDefinition.Builder2 property)
        {
            // The getter is an inline lambda and the setter is the WriteTripleY method. Both only
            // read or assign the Y field, so which form is used has no effect on the values.
            property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<PathSegCubicSmoothAbs, float>(segment => segment.Y, Cache.WriteTripleY);
        }

        internal void WriteTripleY(PathSegCubicSmoothAbs segment, float value)
        {
            segment.Y = value;
        }

        /// <summary>
        /// Binds Y2 with the same key that the CubicSmoothRelSegment node uses for its own Y2
        /// property.
        /// </summary>
        internal void BindTripleY2(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580453909)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<PathSegCubicSmoothAbs, float>(segment => segment.Y2, Cache.WriteTripleY2);
        }

        internal void WriteTripleY2(PathSegCubicSmoothAbs segment, float value)
        {
            segment.Y2 = value;
        }

        /// <summary>
        /// Describes the CubicSmoothRelSegment node. It matches BindTriplePoint field for field (X,
        /// Y, X2, Y2), with the same keys, type argument and parent; only the segment type is
        /// different.
        /// </summary>
        internal void BindDoublePointA(NodeDefinition.Builder2 builder)
        {
            // In the last property, the getter is the ReadDoublePointAY2 method and the setter is
            // an inline lambda. The lambda assigns Y2 directly, just as a dedicated Write method
            // would.
            builder.SetType<CubicSmoothRelSegment>(10).WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(Cache.BindDoublePointAX)
                .AddNrqItem(Cache.BindDoublePointAY)
                .AddNrqItem(Cache.BindDoublePointAX2)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580453909)).WithValueDatum(MessageSchema.FloatColumn)
                    .WithAccessors<CubicSmoothRelSegment, float>(Cache.ReadDoublePointAY2, (segment, value) => segment.Y2 = value));
        }

        /// <summary>
        /// X property of CubicSmoothRelSegment: an inline getter paired with a method-group setter.
        /// </summary>
        internal void BindDoublePointAX(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<CubicSmoothRelSegment, float>(segment => segment.X, Cache.WriteDoublePointAX);
        }

        internal void WriteDoublePointAX(CubicSmoothRelSegment segment, float value)
        {
            segment.X = value;
        }

        internal void BindDoublePointAY(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<CubicSmoothRelSegment, float>(segment => segment.Y, Cache.WriteDoublePointAY);
        }

        internal void WriteDoublePointAY(CubicSmoothRelSegment segment, float value)
        {
            segment.Y = value;
        }

        internal void BindDoublePointAX2(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580695955)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<CubicSmoothRelSegment, float>(Cache.ReadDoublePointAX2, Cache.WriteDoublePointAX2);
        }

        /// <summary>
        /// Getter for X2, used by BindDoublePointAX2 together with WriteDoublePointAX2.
        /// </summary>
        internal float ReadDoublePointAX2(CubicSmoothRelSegment segment)
        {
            return segment.X2;
        }

        internal void WriteDoublePointAX2(CubicSmoothRelSegment segment, float value)
        {
            segment.X2 = value;
        }

        /// <summary>
        /// Getter for Y2. It is used only by the inline property in BindDoublePointA; no matching
        /// Write method exists, because that property's setter is a lambda.
        /// </summary>
        internal float ReadDoublePointAY2(CubicSmoothRelSegment segment)
        {
            return segment.Y2;
        }

        /// <summary>
        /// Describes the CurvetoQuadraticAbsSegment node. Its second point is stored in X1/Y1
        /// rather than X2/Y2, so it uses the keys 1580455716 and 1580455743, which the
        /// QuadraticRelSegment node reuses.
        /// </summary>
        internal void BindDoublePointB(NodeDefinition.Builder2 builder)
        {
            // The fourth property is written inline but still calls ReadDoublePointBY1 and
            // WriteDoublePointBY1. Those methods are therefore reached only through this lambda,
            // not through their own Bind method.
            builder.SetType<CurvetoQuadraticAbsSegment>(10).WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(Cache.BindDoublePointBX)
                .AddNrqItem(Cache.BindDoublePointBY)
                .AddNrqItem(Cache.BindDoublePointBX1)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580455743)).WithValueDatum(MessageSchema.FloatColumn)
                    .WithAccessors<CurvetoQuadraticAbsSegment, float>(Cache.ReadDoublePointBY1, Cache.WriteDoublePointBY1));
        }

        /// <summary>
        /// X property of CurvetoQuadraticAbsSegment. Both of its accessors are Cache methods.
        /// </summary>
        internal void BindDoublePointBX(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<CurvetoQuadraticAbsSegment, float>(Cache.ReadDoublePointBX, Cache.WriteDoublePointBX);
        }

        internal float ReadDoublePointBX(CurvetoQuadraticAbsSegment segment)
        {
            return segment.X;
        }

        internal void WriteDoublePointBX(CurvetoQuadraticAbsSegment segment, float value)
        {
            segment.X = value;
        }

        internal void BindDoublePointBY(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<CurvetoQuadraticAbsSegment, float>(segment => segment.Y, Cache.WriteDoublePointBY);
        }

        internal void WriteDoublePointBY(CurvetoQuadraticAbsSegment segment, float value)
        {
            segment.Y = value;
        }

        /// <summary>
        /// X1 property, bound with the key that is shared by every X1 in this file.
        /// </summary>
        internal void BindDoublePointBX1(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580455716)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<CurvetoQuadraticAbsSegment, float>(Cache.ReadDoublePointBX1, Cache.WriteDoublePointBX1);
        }

        internal float ReadDoublePointBX1(CurvetoQuadraticAbsSegment segment)
        {
            return segment.X1;
        }

        internal void WriteDoublePointBX1(CurvetoQuadraticAbsSegment segment, float value)
        {
            segment.X1 = value;
        }

        /// <summary>
        /// Getter for Y1, reached only through the inline property at the end of BindDoublePointB.
        /// </summary>
        internal float ReadDoublePointBY1(CurvetoQuadraticAbsSegment segment)
        {
            return segment.Y1;
        }

        internal void WriteDoublePointBY1(CurvetoQuadraticAbsSegment segment, float value)
        {
            segment.Y1 = value;
        }

        /// <summary>
        /// Describes the QuadraticRelSegment node. Its four properties (X, Y, X1, Y1) each come
        /// from a separate Bind method, so changing one field's name key or accessors only touches
        /// that method.
        /// </summary>
        internal void BindDoublePointC(NodeDefinition.Builder2 builder)
        {
            builder.SetType<QuadraticRelSegment>(10).WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(Cache.BindDoublePointCX)
                .AddNrqItem(Cache.BindDoublePointCY)
                .AddNrqItem(Cache.BindDoublePointCX1)
                .AddNrqItem(Cache.BindDoublePointCY1);
        }

        /// <summary>
        /// X property of QuadraticRelSegment, built from the ReadDoublePointCX and
        /// WriteDoublePointCX methods.
        /// </summary>
        internal void BindDoublePointCX(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<QuadraticRelSegment, float>(Cache.ReadDoublePointCX, Cache.WriteDoublePointCX);
        }

        internal float ReadDoublePointCX(QuadraticRelSegment segment)
        {
            return segment.X;
        }

        internal void WriteDoublePointCX(QuadraticRelSegment segment, float value)
        {
            segment.X = value;
        }

        internal void BindDoublePointCY(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<QuadraticRelSegment, float>(Cache.ReadDoublePointCY, Cache.WriteDoublePointCY);
        }

        internal float ReadDoublePointCY(QuadraticRelSegment segment)
        {
            return segment.Y;
        }

        internal void WriteDoublePointCY(QuadraticRelSegment segment, float value)
        {
            segment.Y = value;
        }

        /// <summary>
        /// X1 property of QuadraticRelSegment, using the same key as X1 on
        /// CurvetoQuadraticAbsSegment.
        /// </summary>
        internal void BindDoublePointCX1(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580455716)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<QuadraticRelSegment, float>(Cache.ReadDoublePointCX1, Cache.WriteDoublePointCX1);
        }

        internal float ReadDoublePointCX1(QuadraticRelSegment segment)
        {
            return segment.X1;
        }

        internal void WriteDoublePointCX1(QuadraticRelSegment segment, float value)
        {
            segment.X1 = value;
        }

        /// <summary>
        /// Y1 property: an inline getter paired with the WriteDoublePointCY1 method as setter.
        /// </summary>
        internal void BindDoublePointCY1(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580455743)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<QuadraticRelSegment, float>(segment => segment.Y1, Cache.WriteDoublePointCY1);
        }

        internal void WriteDoublePointCY1(QuadraticRelSegment segment, float value)
        {
            segment.Y1 = value;
        }

        /// <summary>
        /// Describes the PathSegCurvetoQuadraticSmoothAbs node. Unlike the nodes above, it has only
        /// the endpoint properties X and Y and no second point.
        /// </summary>
        internal void BindSinglePoint(NodeDefinition.Builder2 builder)
        {
            builder.SetType<PathSegCurvetoQuadraticSmoothAbs>(10).WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(Cache.BindSinglePointX)
                .AddNrqItem(Cache.BindSinglePointY);
        }

        /// <summary>
        /// The X key here is the same as in the four-property nodes, so the endpoint properties are
        /// named the same way across all of them.
        /// </summary>
        internal void BindSinglePointX(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<PathSegCurvetoQuadraticSmoothAbs, float>(segment => segment.X, Cache.WriteSinglePointX);
        }

        internal void WriteSinglePointX(PathSegCurvetoQuadraticSmoothAbs segment, float value)
        {
            segment.X = value;
        }

        /// <summary>
        /// Y property of the single-point node, using the key shared by every Y in this file.
        /// </summary>
        internal void BindSinglePointY(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<PathSegCurvetoQuadraticSmoothAbs, float>(segment => segment.Y, Cache.WriteSinglePointY);
        }

        internal void WriteSinglePointY(PathSegCurvetoQuadraticSmoothAbs segment, float value)
        {
            segment.Y = value;
        }

        /// <summary>
        /// Describes the CurvetoQuadraticSmoothRelSegment node, which has two properties. X is
        /// configured by BindAxisValueX, and the second property is configured by BindCoordinatesY.
        /// </summary>
        internal void BindAxisValue(NodeDefinition.Builder2 builder)
        {
            builder.SetType<CurvetoQuadraticSmoothRelSegment>(10).WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(Cache.BindAxisValueX)
                .AddNrqItem(Cache.BindCoordinatesY);
        }

        /// <summary>
        /// X property of CurvetoQuadraticSmoothRelSegment, using a method-group getter and setter.
        /// </summary>
        internal void BindAxisValueX(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<CurvetoQuadraticSmoothRelSegment, float>(Cache.ReadAxisValueX, Cache.WriteAxisValueX);
        }

        /// <summary>
        /// Returns the X field unchanged, in the same way as the other Read methods.
        /// </summary>
        internal float ReadAxisValueX(CurvetoQuadraticSmoothRelSegment segment)
        {
            return segment.X;
        }

        /// <summary>
        /// Assigns X as given. Like every setter here, it changes only that one field and leaves
        /// the segment's other coordinates untouched.
        /// </summary>
        internal void WriteAxisValueX(CurvetoQuadraticSmoothRelSegment segment, float value)
        {
            segment.X = value;
        }
    }
}
