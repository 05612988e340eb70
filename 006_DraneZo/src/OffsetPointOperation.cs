using System;
using System.Drawing;
using System.Runtime.Serialization;

/// <summary>
/// Operation that moves the current point horizontally by an offset.
/// </summary>
[Serializable]
internal sealed class OffsetPointOperation : OffsetOperationBase, ISerializable
{
    /// <summary>
    /// Gets the element name.
    /// </summary>
    /// <returns>The element name.</returns>
    public override string ElementName()
    {
        return StringTable2.GetString2(-1499538011);
    }

    /// <summary>
    /// Sets the operand types of the operation.
    /// </summary>
    private void InitializeTypes()
    {
        // The operation takes exactly one operand, an OffsetProvider.
        this.alhp = new Type[] { typeof(OffsetProvider) };
    }

    /// <summary>
    /// Moves the current point by the offset, or uses the default handler when there is no current point.
    /// </summary>
    /// <param name="context">The execution context.</param>
    /// <returns>Always <c>true</c>.</returns>
    public override bool ApplyOffset(ActionContext context)
    {
        PointF? currentPoint = context.__nbeecb7d333c44ce65eafef38().__n166c3f60d70e05c9ffcbd660();
        // When there is no current point, the default handler runs instead of applying an offset.
        bool result = !currentPoint.HasValue;

        if (result)
        {
            Dispatcher.dlrb(context, new DefaultPointHandler());
        }
        else
        {
            OffsetProvider offset = context.__n505196d6cf5a255a1654d50e();
            // Only X moves by the offset, and Y keeps its current value. Example: (10,5) with
            // offset 3 becomes (13,5).
            context.__nbeecb7d333c44ce65eafef38().__ne28beeab195885534cc2c6c3().biqg(new PointF(currentPoint.Value.X + offset.__n2996a29e991d092ddfcd3b24(), currentPoint.Value.Y));
        }

        // This runs on both branches, and the method always returns true.
        context.__nb1fdd1bef8fffc5a466de496();
        return true;
    }
}
