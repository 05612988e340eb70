/*
 * Keeps the fill settings of one shape: color, a filled flag, fill type, an optional FillState,
 * and tile and stretch options. IsFilled reports filled whenever neither a color nor a format has
 * been set, and GetFormat hands back a fresh FillState when none is stored.
 */
using System.Drawing;
using Aspose.Cells.Drawing;

internal sealed class FillDescriptor
{
    [FieldFlag]
    private ShapeObject owner;

    private Color color = Color.Empty;

    private bool filled;

    internal FillType fillType = FillType.None;

    private FillState format;

    internal bool tileImage;

    internal bool stretchImage;

    internal FillDescriptor(ShapeObject shape)
    {
        owner = shape;
    }

    internal ShapeObject GetOwner()
    {
        return owner;
    }

    public bool IsFilled()
    {
        // With an empty color and no format, the result is true whatever SetFilled stored.
        if (ColorHelper2.IsEmptyColor(color) && !HasFormat())
        {
            return true;
        }
        return filled;
    }

    public void SetFilled(bool value)
    {
        filled = value;
    }

    public Color GetColor()
    {
        return color;
    }

    public void SetColor(Color value)
    {
        color = value;
    }

    public FillState GetFormat()
    {
        if (format != null)
        {
            return format;
        }
        // The new FillState is not stored, so changes to it do not persist and HasFormat stays
        // false.
        return new FillState();
    }

    public void SetFormat(FillState value)
    {
        format = value;
    }

    public bool HasFormat()
    {
        if (format != null)
        {
            return true;
        }
        return false;
    }
}
