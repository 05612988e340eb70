/*
 * Writes path operations to a content stream. Each call sends its coordinates and a decoded
 * operator through the shared writer, after running the optional callbacks given at construction.
 */
using System;

using System.Drawing;

internal sealed class PathWriter

{

    private readonly ContentStreamWriter4 writer;

    private readonly Action startOperation;

    private readonly Action endProtectedOperation;

    private bool pathStarted;

    public PathWriter(ContentStreamWriter4 writer, Action startOperationAction, Action endProtectedOperationAction)

    {

        this.writer = writer;

        startOperation = startOperationAction;

        endProtectedOperation = endProtectedOperationAction;

    }

    public void EndPath()

    {

        // Handlers run before anything is written, so whatever they emit comes before this
        // operator.
        InvokeOperationHandlers();

        writer.WriteTextLine(StringDecoder2.GetString(1580246445));

    }

    internal void WriteMoveTo(PointF pointF)

    {

        InvokeOperationHandlers();

        writer.WritePoint(pointF);

        writer.WriteTextLine(StringDecoder2.GetString(1580246436));

    }

    internal void WriteLineTo(PointF pointF)

    {

        InvokeOperationHandlers();

        writer.WritePoint(pointF);

        writer.WriteTextLine(StringDecoder2.GetString(1580246463));

    }

    internal void WriteRectangle(RectangleF rectangleF)

    {

        InvokeOperationHandlers();

        // X, Y, Width and Height each go on their own line through ContentWriter8.FormatNumber
        // before the operator.
        writer.WriteTextLine(ContentWriter8.FormatNumber(rectangleF.X));

        writer.WriteTextLine(ContentWriter8.FormatNumber(rectangleF.Y));

        writer.WriteTextLine(ContentWriter8.FormatNumber(rectangleF.Width));

        writer.WriteTextLine(ContentWriter8.FormatNumber(rectangleF.Height));

        writer.WriteTextLine(StringDecoder2.GetString(1580246454));

    }

    internal void WritePoints(PointF[] pointFs)

    {

        // Only the start callback runs here, not the end-protected one that the other writes also
        // trigger.
        InvokeStartOperation();

        for (int i = 0; i < pointFs.Length; i++)

        {

            PointF pointF = pointFs[i];

            writer.WritePoint(pointF);

            // A separator goes between points but not after the last; an empty array writes only
            // the closing text.
            if (i < pointFs.Length - 1)

            {

                writer.WriteText(StringDecoder2.GetString(1580706615));

            }

        }

        writer.WriteText(StringDecoder2.GetString(1580246088));

    }

    private void InvokeOperationHandlers()

    {

        InvokeStartOperation();

        // Start always runs before end-protected; either may be null and is then skipped.
        endProtectedOperation?.Invoke();

    }

    private void InvokeStartOperation()

    {

        if (startOperation != null)

        {

            startOperation();

        }

    }

}
