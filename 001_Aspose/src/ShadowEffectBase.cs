/*
 * Holds a shadow's colour, blur radius and distance for shadow effects. Subclasses supply
 * CreateFormat and may override Size and Opacity, which otherwise read as 0 and ignore writes.
 * Blur and distance are kept as integers through UnitConverter3. CopyFrom and MatchesShadow both
 * work on these same three fields.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal abstract class ShadowEffectBase
{
    [FieldFlag]
    internal ShadowEffect sh;

    internal CellColor2 colorData;
    internal int blurRadius;
    internal int distance;
    internal abstract ShadowKind CreateFormat();

    internal ShadowEffectBase(ShadowEffect sh)
    {
        this.sh = sh;
    }

    public CellsColor Color
    {
        get
        {
            // Reading Color creates the colour data on first use, so after a read MatchesShadow no
            // longer treats this shadow as having no colour.
            if (colorData == null)

                colorData = new CellColor2(true);

            return new CellsColor(sh.cegk(), colorData);
        }
        set
        {

            this.colorData = value.cbom;

        }
    }

    public double BlurRadius
    {
        // Both measures are stored as integers and converted on each get and set, so a value read
        // back may differ from the one set because of rounding.
        get { return UnitConverter3.FromScaledInt(blurRadius); }
        set { blurRadius = UnitConverter3.ToScaledInt(value); }
    }

    public double Distance
    {
        get { return UnitConverter3.EmuToPoints(distance); }
        set { distance = UnitConverter3.PointsToEmu(value); }
    }

    public virtual double Size
    {
        get { return 0; }
        set { }
    }

    public virtual double Opacity
    {
        get { return 0; }
        set { }
    }

    internal virtual void CopyFrom(ShadowEffectBase srcStyle, CopyOptions opts)
    {
        if (srcStyle.colorData != null)
        {
            // A fresh CellColor2 receives the source's fields, so the two shadows do not share one
            // colour object.
            colorData = new CellColor2(true);
            colorData.CopyFields(srcStyle.colorData);
        }
        else
            colorData = null;
        blurRadius = srcStyle.blurRadius;
        distance = srcStyle.distance;
    }

    internal virtual bool MatchesShadow(ShadowEffectBase obj)
    {
        // Colours match when both are absent, or both are present and equal; if only one is
        // present, the shadows do not match.
        if (colorData != null || obj.colorData != null)
        {
            if (colorData != null && obj.colorData != null)
            {
                if (!colorData.IsEqualTo(obj.colorData))
                    return false;
            }
            else
                return false;
        }
        if (blurRadius != obj.blurRadius)
            return false;
        if (distance != obj.distance)
            return false;
        return true;
    }
}
