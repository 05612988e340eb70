/*
 * A drawable node with empty bounds that draws nothing; it holds no state, so Clone just returns a
 * new blank instance.
 */
using System.Drawing;
using System.Threading;

internal sealed class BlankDrawable : FilterNode
{
    public override RectangleF GetBounds() => RectangleF.Empty;

    public override void Draw(IResourceSession session, CancellationToken cancellationToken)
    {
    }

    public override FilterNode Clone()
    {
        return new BlankDrawable();
    }
}
