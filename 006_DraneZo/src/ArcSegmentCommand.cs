/// <summary>
/// Implements an arc drawing command that starts from the current point of the active scope. It
/// reads five numeric operands and builds an arc path from the current point through two further
/// points with a radius. It then hands four values back to the context: the path's end point and
/// then its start point. Without a current point it reports an error and reads no operands.
/// </summary>
[System.Serializable]
internal sealed class ArcSegmentCommand : ElementSet
{
    private bool initialized = false;

    public ArcSegmentCommand()
    {
        if (!initialized)
        {
            InitAllowedTypes();
            initialized = true;
        }
    }

    public ArcSegmentCommand(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580233132);
    }

    private void InitAllowedTypes()
    {
        // There are five operand slots, all NumericValue3, one for each value that Process reads.
        allowedTypes = new System.Type[5]
        {
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3)
        };
    }

    public override bool Process(ExecutionContext ctx)
    {
        System.Nullable<System.Drawing.PointF> currentPoint = ctx.GetCurrentScope().__n9a79d474cbc19fa98ee1ecbe();
        if (!currentPoint.HasValue)
        {
            ProtocolMessage.SendError(ctx, new BlankStringRule());
        }
        else
        {
            // Values are taken in the order radius, second Y, second X, first Y, first X, so the
            // last operand is read first.
            float radius = ctx.PeekDnh().ToSingle();
            float secondY = ctx.PeekDnh().ToSingle();
            float secondX = ctx.PeekDnh().ToSingle();
            float firstY = ctx.PeekDnh().ToSingle();
            float firstX = ctx.PeekDnh().ToSingle();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath = ArcConnectorShape.BuildArcPath(currentPoint.Value, new System.Drawing.PointF(firstX, firstY), new System.Drawing.PointF(secondX, secondY), radius, ctx);
            // The end point is passed first and then the path's first point, with X before Y in
            // each pair.
            System.Drawing.PointF lastPoint = graphicsPath.GetLastPoint();
            ctx.__n72e6ed4ee229fc2652542484((double)lastPoint.X);
            ctx.__n72e6ed4ee229fc2652542484((double)lastPoint.Y);
            System.Drawing.PointF firstPoint = graphicsPath.PathPoints[0];
            ctx.__n72e6ed4ee229fc2652542484((double)firstPoint.X);
            ctx.__n72e6ed4ee229fc2652542484((double)firstPoint.Y);
            // The path is disposed only after both points have been read from it.
            graphicsPath.Dispose();
        }
        // True is returned on both branches, including after the missing current point has been
        // reported.
        return true;
    }
}
