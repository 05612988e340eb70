/*
 * Holds the fill, line and image attributes for one object. The constructor sets solid fill, width
 * 1, black, horizontal hatch and normal image sizing.
 */
using System.Drawing;
using System.Drawing.Imaging;

internal sealed class BlankObject : IUnsignedValue
{
    /// <summary>
    /// Each value is a distinct power of two, so modes can be combined as bit flags.
    /// </summary>
    internal enum ImageSizeMode
    {
        Normal = 0x1,
        Stretch = 0x2,
        Center = 0x4,
        Tile  = 0x8,
        Zoom = 0x10,
    }
    
    private FillType fillType;
    
    private float lineWidth;
    
    private Color color;
    
    /// <summary>
    /// The constructor does not set this field, so it stays 0.
    /// </summary>
    private uint rawColor;
    
    private HatchKind hatchKind;
    
    private Image image;
    
    private ImageSizeMode sizeMode;
    
    internal BlankObject()
    {
        this.fillType = FillType.Solid;
        this.lineWidth = 1f;
        this.color = Color.Black;
        this.hatchKind = HatchKind.Horizontal;
        this.sizeMode = ImageSizeMode.Normal;
    }
}
