/*
 * Holds brush fill settings; a new instance starts as a solid black fill with Alternate fill mode,
 * scale 1 and Horizontal hatch.
 */
using System.Drawing;
sealed internal partial class BrushObject : FormatElement
{
    private FillMode2 fillMode;
    private float scale;
    private Color color;
    private uint argb;
    private HatchKind hatch;
    private Image image;
    private int[] pattern;
    private FillType2 fillType;
    internal BrushObject()
    {
      this.fillMode = FillMode2.Alternate;
      this.scale = 1f;
      this.color = Color.Black;
      this.hatch = HatchKind.Horizontal;
      this.fillType = FillType2.Solid;
    }
}
