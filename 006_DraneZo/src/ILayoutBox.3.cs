/*
 * Describes a laid-out box: its parent, name, index, page, edges, height, measured width,
 * rotation, transform and inverse transform, clip, style, int-keyed items and pixel sources by
 * index.
 */
using System.Collections.Generic;

internal interface ILayoutBox
{
    ILayoutBox GetParentBox();

    string GetName();

    int GetIndex();

    bool IsVisible();

    IPageElement2 GetPage();

    double GetLeft();

    bool IsRotated();

    Dictionary<int, LayoutItem> GetItems();

    double GetTop();

    double GetRight();

    IAffineMatrix GetTransform();

    IAffineMatrix GetInverseTransform();

    ClipRegion GetClip();

    double GetHeight();

    double GetMeasuredWidth();

    BoxStyle GetStyle();

    IPixelSource GetPixels(int index);
}
