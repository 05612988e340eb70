/*
 * Handles a pattern operation on an execution context in two passes. With pattern null, it takes a
 * six-number matrix and a table from the operand stack. The table's integer kind then selects
 * either a tiled brush built over a new tile image or a matrix written back into the table. The
 * tiled kind leaves a new instance and a cloned content array on the value stack. Processing that
 * instance, whose pattern is set, turns the canvas bitmap into the final brush and stores it in
 * the table.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

/// <summary>
/// Only pattern survives serialization: GetObjectData writes it and the serialization constructor
/// reads it back, leaving brush and bounds unset.
/// </summary>
[Serializable]
internal sealed class BrushStateSerializer : SmallRuleSet, ISerializable
{
    private ConfigTable pattern;
    private Brush brush;
    private RectangleF bounds;
    /// <summary>
    /// Shared by all instances and incremented once per completed second pass.
    /// </summary>
    private static int renderCount;

    private BrushStateSerializer(ConfigTable pattern, Brush brush, RectangleF bounds)
    {
        this.pattern = pattern;
        this.brush = brush;
        this.bounds = bounds;
    }

    public BrushStateSerializer(SerializationInfo info, StreamingContext streamingContext)
    {
        pattern = (ConfigTable)info.GetValue(StringDecoder2.GetString(1580727349), typeof(ConfigTable));
    }

    public void GetObjectData(SerializationInfo info, StreamingContext streamingContext)
    {
        info.AddValue(StringDecoder2.GetString(1580727349), pattern, typeof(ConfigTable));
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580225938);
    }

    public override bool Process(ExecutionContext context)
    {
        if (pattern == null)
        {
            if (!context.CheckOperandTypes(typeof(ConfigTable), typeof(ArrayNode)))
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                return true;
            }
            // The matrix operand is only peeked, not popped, and must hold at least six numbers,
            // used in order as m11, m12, m21, m22, dx, dy.
            float[] array = context.PeekAnb().ToFloatArray();
            Matrix matrix = new Matrix(array[0], array[1], array[2], array[3], array[4], array[5]);
            ConfigTable table = context.PopTable();
            switch (table.GetInt(StringDecoder2.GetString(1580231879)))
            {
            case 1:
            {
                ArrayNode arrayNode = (ArrayNode)table.GetNode(StringDecoder2.GetString(1580221257)).CloneMessage();
                float[] array2 = table.GetNode(StringDecoder2.GetString(1580232462)).ToFloatArray();
                float num = table.GetSection(StringDecoder2.GetString(1580232451)).ToFloat();
                float num2 = table.GetSection(StringDecoder2.GetString(1580232471)).ToFloat();
                int num3 = table.GetInt(StringDecoder2.GetString(1580572613));
                table.GetInt(StringDecoder2.GetString(1580232575));
                context.Push(table);
                if (context.GetCurrentScope().GetCanvas() is RecordingCanvas)
                {
                    ((RecordingCanvas)context.GetCurrentScope().GetCanvas()).MarkPendingClone();
                }
                context.SaveGraphicsState();
                Matrix matrix2 = matrix.Clone();
                matrix2.Invert();
                PointF[] array3 = new PointF[1] { new PointF(1f, 1f) };
                matrix2.TransformVectors(array3);
                // The clip size is the four-number box's extent widened by one device pixel mapped
                // back into pattern space. If the matrix scales by 2, (1,1) maps to (0.5,0.5), so
                // a box 0,0,10,10 gives 10.5 by 10.5.
                float num4 = array2[2] - array2[0] + array3[0].X;
                float num5 = array2[3] - array2[1] + array3[0].Y;
                PointF[] array4 = new PointF[1] { new PointF(num, num2) };
                matrix.TransformVectors(array4);
                // The step vector is mapped to device space and truncated, with anything under 1
                // (negatives too) raised to 1, so the tile image is at least 1 by 1. A step of
                // 12.7 under an identity matrix gives 12, and one of 0.4 gives 1.
                int num6 = ((array4[0].X < 1f) ? 1 : ((int)array4[0].X));
                int num7 = ((array4[0].Y < 1f) ? 1 : ((int)array4[0].Y));
                Image image = context.GetCurrentScope().CreateTileImage(num6, num7);
                Matrix matrix3 = context.GetCurrentScope().GetTransform();
                // This is the rotation of the current transform in whole degrees: Atan2 of its
                // second and first elements times 180/π, rounded, so elements 0 then 1 give 90.
                float num8 = (float)Math.Atan2(matrix3.Elements[1], matrix3.Elements[0]);
                float num9 = (float)Math.Round((double)num8 * 57.29577951308232);
                context.GetCurrentScope().SetTransform(matrix);
                context.GetCurrentScope().Translate(0f - array2[0], 0f - array2[1]);
                context.GetCurrentScope().ResetClip();
                PathBuilder15 pathBuilder = new PathBuilder15();
                pathBuilder.AddRectangle(new RectangleF(array2[0], array2[1], num4, num5));
                context.GetCurrentScope().IntersectClip(pathBuilder);
                PointF[] array5 = new PointF[1] { new PointF(array2[0], array2[1]) };
                array3 = array5;
                matrix2.TransformPoints(array3);
                matrix2.Dispose();
                RectangleF rectangleF = new RectangleF(0f, 0f, num6, num7);
                Matrix matrix4 = new Matrix(1f, 0f, 0f, 1f, array2[0], array2[1]);
                matrix4.Rotate(num9);
                TextureBrush tileBrush = new TextureBrush(image);
                tileBrush.Transform = matrix4;
                matrix4.Dispose();
                context.GetValueStackView().Clear();
                ((ObjectArrayList)context.GetValueStackView()).Append(new BrushStateSerializer(table, tileBrush, rectangleF));
                ((ObjectArrayList)context.GetValueStackView()).Append(arrayNode);
                // The integer read earlier leaves mode 1 as is, sets opaque red for 2, and reports
                // an error for any other value.
                switch (num3)
                {
                case 1:
                    break;
                case 2:
                    context.GetCurrentScope().SetColor(Color.FromArgb(255, 255, 0, 0));
                    break;
                default:
                    ProtocolMessage.SendError(context, new LabelProvider12());
                    return true;
                }
                return false;
            }
            // The second kind needs no tile. The matrix is combined with the scope's base
            // transform, and its six elements replace an entry in the table before the table is
            // pushed back.
            case 2:
            {
                matrix.Multiply(context.GetCurrentScope().GetBaseTransform());
                ArrayNode matrixNode = new ArrayNode(matrix.Elements, context.GetFactory());
                table.SetEntry(StringDecoder2.GetString(1580336656), matrixNode);
                context.Push(table);
                return true;
            }
            default:
                ProtocolMessage.SendError(context, new LabelProvider12());
                return true;
            }
        }
        // On the completion path the stored brush must be a TextureBrush and the canvas a
        // BitmapGraphicsContext. The old transform is kept, the brush is disposed, and a new brush
        // is made over the canvas bitmap with that transform.
        Matrix transform = ((TextureBrush)brush).Transform;
        ((TextureBrush)brush).Dispose();
        TextureBrush textureBrush = new TextureBrush((Image)((BitmapGraphicsContext)context.GetCurrentScope().GetCanvas()).bitmap);
        textureBrush.Transform = transform;
        context.PopTimestamp();
        renderCount++;
        pattern.SetEntry(StringDecoder2.GetString(1580225980), new BrushPaintOperator(textureBrush));
        context.Push(pattern);
        return true;
    }
}
