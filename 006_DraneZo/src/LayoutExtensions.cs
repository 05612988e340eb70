/// <summary>
/// Limits each corner pair of a box: top-left, top-right, bottom-right and bottom-left, skipping
/// empty pairs. The first component is checked against the box width and the second against the
/// height. A component bigger than the dimension minus itself, meaning more than half, is replaced
/// by half the dimension. Example: width 100 with a first component of 70 gives 70 &gt; 30, so it
/// becomes 50, while 50 is kept because 50 &gt; 50 is false. A new NumberPair is stored only when a
/// component changed, so untouched corners keep their original objects.
/// </summary>
internal static class LayoutExtensions
{
    public static void ClampInsets(this BoundingBox box)
    {
        if (!box.GetTopLeft().IsEmpty())
        {
            CssValue width = box.GetTopLeft().GetFirst();
            CssValue height = box.GetTopLeft().GetSecond();
            if (width > box.GetWidth() - width)
            {
                width = box.GetWidth() / (CssValue)2;
            }
            if (height > box.GetHeight() - height)
            {
                height = box.GetHeight() / (CssValue)2;
            }
            if (width != box.GetTopLeft().GetFirst() || height != box.GetTopLeft().GetSecond())
            {
                box.SetTopLeft(new NumberPair(width, height));
            }
        }
        if (!box.GetTopRight().IsEmpty())
        {
            CssValue o3Width = box.GetTopRight().GetFirst();
            CssValue o3Height = box.GetTopRight().GetSecond();
            if (o3Width > box.GetWidth() - o3Width)
            {
                o3Width = box.GetWidth() / (CssValue)2;
            }
            if (o3Height > box.GetHeight() - o3Height)
            {
                o3Height = box.GetHeight() / (CssValue)2;
            }
            if (o3Width != box.GetTopRight().GetFirst() || o3Height != box.GetTopRight().GetSecond())
            {
                box.SetTopRight(new NumberPair(o3Width, o3Height));
            }
        }
        if (!box.GetBottomRight().IsEmpty())
        {
            CssValue o4Width = box.GetBottomRight().GetFirst();
            CssValue o4Height = box.GetBottomRight().GetSecond();
            if (o4Width > box.GetWidth() - o4Width)
            {
                o4Width = box.GetWidth() / (CssValue)2;
            }
            if (o4Height > box.GetHeight() - o4Height)
            {
                o4Height = box.GetHeight() / (CssValue)2;
            }
            if (o4Width != box.GetBottomRight().GetFirst() || o4Height != box.GetBottomRight().GetSecond())
            {
                box.SetBottomRight(new NumberPair(o4Width, o4Height));
            }
        }
        if (!box.GetBottomLeft().IsEmpty())
        {
            CssValue o5Width = box.GetBottomLeft().GetFirst();
            CssValue o5Height = box.GetBottomLeft().GetSecond();
            if (o5Width > box.GetWidth() - o5Width)
            {
                o5Width = box.GetWidth() / (CssValue)2;
            }
            if (o5Height > box.GetHeight() - o5Height)
            {
                o5Height = box.GetHeight() / (CssValue)2;
            }
            if (o5Width != box.GetBottomLeft().GetFirst() || o5Height != box.GetBottomLeft().GetSecond())
            {
                box.SetBottomLeft(new NumberPair(o5Width, o5Height));
            }
        }
    }
}
