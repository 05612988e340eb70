/*
 * Maps a palette index to a ColorValue9 by subtracting a fixed starting offset and reading a list
 * of System.Drawing colors, which SetColors can overwrite or extend. Converted values are cached
 * per color, so equal colors share one ColorValue9 instance.
 */
using System.Collections.Generic;
using BitmapColors = System.Drawing.Color;

internal sealed class ColorPalette3
{
    private readonly int rightColor;
    private readonly List<BitmapColors> colorList;
    private Dictionary<BitmapColors, ColorValue9> pdfList = new Dictionary<BitmapColors, ColorValue9>();
    
    public ColorPalette3(int rightColor, BitmapColors[] colorList)
    {
        this.rightColor = rightColor;
        this.colorList = new List<BitmapColors>(colorList);
    }
    
    public ColorValue9 this[int number] => GetRightColor(number);

    public void SetColors(int number, BitmapColors[] newColor)
    {
        for (var i = 0; i < newColor.Length; i++)
        {
            var point = number + i;

            if (colorList.Count - 1 >= point)
            {
                colorList[point] = newColor[i];
            }
            else
            {
                colorList.Add(newColor[i]);
            }
        }
    }

    private ColorValue9 GetRightColor(int point)
    {
        // With offset 10 and three colors, index 11 reads colorList[1], while index 9 or 13 falls
        // outside the list and yields Black.
        point -= rightColor;
       
        var key = point >= 0 && colorList.Count > point 
            ? colorList[point] 
            : System.Drawing.Color.Black;

        if (!pdfList.ContainsKey(key))
        {
            pdfList.Add(key, ColorValue9.FromDrawingColor(key));
        }

        return pdfList[key];
    }
}
