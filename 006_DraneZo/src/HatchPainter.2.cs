/// <summary>
/// Adds one PathElement with a dashed-horizontal HatchBrush3 to the box and gives it count strips,
/// each a four-point polygon across the full box width, 1.4 units tall, centred at start plus i
/// times step: start 10, step 5, count 3 gives 9.3–10.7, 14.3–15.7 and 19.3–20.7. A count of zero
/// still adds the empty element, and the same box is returned.
/// </summary>
internal sealed class HatchPainter
{

    public static ResizableBox AddDashedHatchLines(ResizableBox box, float start, float step, int count)
    {
        var hatchBrushTemplate = new HatchBrush3(System.Drawing.Drawing2D.HatchStyle.DashedHorizontal, ColorValue6.goyz, ColorValue6.gpec);
        var item = new PathElement();
        item.__nd8bd08f7696c346549c81b1e(hatchBrushTemplate);
        box.__n0e5adb02bc38ca699b6bf8d1(item);
        var num = start;
        for (int i = 0; i < count; i++)
        {
            var item2 = new PathBuilder7();
            item.__n0e5adb02bc38ca699b6bf8d1(item2);
            var vec = new BitmapElement(new float[]
            {
                0f, num - 0.7f,
                box.GetWidth(), num - 0.7f,
                box.GetWidth(), num + 0.7f,
                0f, num + 0.7f
            });
            item2.__n0e5adb02bc38ca699b6bf8d1(vec);
            item2.ggqa(true);
            num += step;
        }

        return box;
    }
}
