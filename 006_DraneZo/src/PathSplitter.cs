/*
 * Splits a container element so that its first part fits within a given height. Children move from
 * the front of the original into an empty copy until the next one would reach the height. That
 * child is then split by the strategy SplitStrategyFactory resolves for it. Returns the copy and
 * the rest, or only the original when nothing moved, which includes an empty copy already at the
 * height.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class PathSplitter : FilterEffectBase
{
    public override DrawableElement[] Apply(float height, DrawableElement element)
    {
        ResizableElement head, tail;
        DrawableElement child;
        List<DrawableElement> parts = new List<DrawableElement>();
        tail = (ResizableElement)element;
        bool moved = false;
        head = (ResizableElement)tail.CreateEmptyCopy();
        if (head.GetOuterHeight() < height)
        {
            while (tail.GetCount() > 0)
            {
                child = tail.GetChild(0);
                PointF location = child.GetLocation();
                head.AddChild(child);
                if (head.GetOuterHeight() >= height)
                {
                    // The child that reached the height is taken back out and its saved location
                    // restored. For example, if the copy stands at 80 without it and the height is
                    // 100, the child's own splitter gets 20.
                    head.RemoveChildAt(head.GetCount() - 1);
                    child.SetLocation2(location);
                    float remaining = height - head.GetOuterHeight();
                    if (remaining <= 0f)
                    {
                        break;
                    }
                    DrawableElement[] split = SplitStrategyFactory.Resolve(child).Apply(remaining, child);
                    // A single piece means the child was not split, so it stays whole at the front
                    // of the rest.
                    if (split.Length == 1)
                    {
                        break;
                    }
                    head.AddChild(split[0]);
                    tail.RemoveChildAt(0);
                    tail.InsertChild(0, split[1]);
                    moved = true;
                    break;
                }
                tail.RemoveChildAt(0);
                moved = true;
            }
        }
        if (moved)
        {
            parts.Add((DrawableElement)head);
        }
        parts.Add((DrawableElement)tail);
        return parts.ToArray();
    }
}
