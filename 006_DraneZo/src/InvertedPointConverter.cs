/*
 * Registers a command that maps a vector (x, y) back through the inverse of a matrix and pushes
 * the result's X and Y as doubles. The matrix is the current scope's matrix, or one built from a
 * six-element array argument; unmatched arguments or a non-invertible matrix send an error.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[Serializable]
sealed class InvertedPointConverter : ComponentRegistry
{
    bool initialized = false;

    public InvertedPointConverter()
    {
        if (initialized == false)
        {
            Initialize();
            initialized = true;
        }
    }

    public InvertedPointConverter(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580222515);
    }

    void Initialize()
    {
        allowedTypes = new System.Type[] { typeof(ProtocolMessage) };
    }

    public override bool Process(ExecutionContext context)
    {
        float y;
        float x;
        Matrix matrix, owned = null;

        if (context.__neda80eac4ea34327848de079(typeof(NumericValue3), typeof(NumericValue3)))
        {
            y = context.PeekDnh().ToSingle();
            x = context.PeekDnh().ToSingle();
            matrix = context.GetCurrentScope().__n229693d1d684bace1d31ca1f();
        }
        else if (context.__neda80eac4ea34327848de079(typeof(NumericValue3), typeof(NumericValue3), typeof(ArrayNode)))
        {
            float[] elements = context.PeekAnb().ToFloatArray();
            y = context.PeekDnh().ToSingle();
            x = context.PeekDnh().ToSingle();
            // The elements fill the Matrix as m11, m12, m21, m22, dx, dy; keeping it in owned lets
            // it be disposed at the end while the scope's matrix is left alone.
            matrix = owned = new Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
        }
        else
        {
            ProtocolMessage.SendError(context, new NameOnlyHandler());
            return true;
        }

        if (matrix.IsInvertible)
        {
            // Cloning keeps Invert from changing the scope's matrix.
            Matrix inverse = matrix.Clone();
            inverse.Invert();
            PointF[] points = new PointF[] { new PointF(x, y) };
            // TransformVectors ignores the dx and dy translation, so only scale, rotation and
            // shear are undone.
            inverse.TransformVectors(points);
            inverse.Dispose();

            context.__n72e6ed4ee229fc2652542484((double)points[0].X);
            context.__n72e6ed4ee229fc2652542484((double)points[0].Y);
        }
        else
        {
            ProtocolMessage.SendError(context, new NamedTypeInfo2());
        }
        owned?.Dispose();

        return true;
    }
}
