using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;

[Serializable]
internal sealed class TransformOperation3 : SmallRuleSet
{
    private bool finishing;

    private TransformOperation3(bool finishing)
    {
        this.finishing = finishing;
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580220587);
    }

    /// <summary>
    /// The first pass pops a table, checks that its type field is 1, and reads the matrix, the box
    /// and the content. It then pushes a scope with the transform and clip, and queues a finishing
    /// instance after the content. The second pass only pops the scope.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        if (!this.finishing)
        {
            if (!context.PeekIs(typeof(ConfigTable)))
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                return true;
            }
            ConfigTable table = context.PopTable();
            try
            {
                if (table.GetInt(StringDecoder2.GetString(1580220600)) != 1)
                {
                    ProtocolMessage.SendError(context, new LabelProvider12());
                    return true;
                }
                // The matrix needs six numbers and the box needs four. A shorter array throws
                // IndexOutOfRange, which this catch does not handle.
                float[] matrixValues = table.GetNode(StringDecoder2.GetString(1580336656)).ToFloatArray();
                Matrix matrix = new Matrix(matrixValues[0], matrixValues[1], matrixValues[2], matrixValues[3], matrixValues[4], matrixValues[5]);
                float[] box = table.GetNode(StringDecoder2.GetString(1580232462)).ToFloatArray();
                // The content is cloned and disabled, so running it leaves the stored table node
                // unchanged.
                ArrayNode content = (ArrayNode)table.GetNode(StringDecoder2.GetString(1580221257)).Clone();
                content.Disable();
                context.PushScope();
                context.GetCurrentScope().Transform(matrix);
                PathBuilder15 path = new PathBuilder15();
                // The box holds corners x0, y0, x1, y1, converted to width and height. For
                // example, 0,0,50,20 becomes 50 by 20.
                path.AddRectangle(new RectangleF(box[0], box[1], box[2] - box[0], box[3] - box[1]));
                context.GetCurrentScope().Clip(path);
                // The mark, the finishing op and the content must be pushed in this order so that
                // the content runs before the scope is restored.
                context.GetValueStackView().Mark();
                ((ObjectArrayList)context.GetValueStackView()).Append(new TransformOperation3(true));
                ((ObjectArrayList)context.GetValueStackView()).Append(content);
                context.Push((ProtocolMessage)table);
                return false;
            }
            catch (InvalidCastException)
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                return true;
            }
        }
        context.PopTimestamp();
        return true;
    }
}
