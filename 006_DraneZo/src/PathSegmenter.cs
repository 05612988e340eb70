/*
 * Splits a graphic element by height: leading children move one by one into an empty clone of it
 * until the clone would reach the given height. The result is the clone followed by the remaining
 * source, or only the source when nothing moved, including when the empty clone already reaches
 * the height.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class PathSegmenter : FilterEffectBase
{
    public override DrawableElement[] Apply(float height, DrawableElement element)
    {
        List<DrawableElement> result = new List<DrawableElement>();
        GraphicElement2 source = (GraphicElement2)element;
        bool moved = false;
        GraphicElement2 head = (GraphicElement2)source.CloneEmpty();
        if (head.GetOuterHeight() < height)
        {
            while (source.GetCount() > 0)
            {
                DrawableElement child = source.GetChild(0);
                PointF location = child.GetLocation();
                head.AddChild(child);
                if (head.GetOuterHeight() >= height)
                {
                    // The child that made the clone reach the height is taken back out and its
                    // location restored, so it stays first in the source as it was.
                    head.RemoveChildAt(head.GetCount() - 1);
                    child.SetLocation2(location);
                    break;
                }
                source.RemoveChildAt(0);
                moved = true;
            }
        }
        if (moved)
        {
            result.Add((DrawableElement)head);
        }
        result.Add((DrawableElement)source);
        return result.ToArray();
    }
}
