/*
 * Holds an arc's geometry (center, size, rotation angle, large-arc flag and sweep direction) in
 * the fields edtb to edtf, behind plain getters and setters. Serialize turns these into one text
 * segment and then moves the caller's origin to this arc's center, so successive segments can be
 * written relative to each other. Cloning runs through CreateClone, which builds an empty arc for
 * the new owner and copies the five fields, then the base state, via __nb0b07def71953dbfe7a80f3c.
 */
using System.Drawing;

internal sealed partial class ArcShape : wff
{
    internal ArcShape(mmh owner, PointF center, SizeF size, float angle, bool largeArc, ffg direction, bool initialize = true) : base(owner, initialize)
    {
        this.edtd = 0f;
        this.edtb = center;
        this.edtc = size;
        this.edtd = angle;
        this.edte = largeArc;
        this.edtf = direction;
    }

    internal ArcShape(mmh owner) : base(owner, true)
    {
        this.edtd = 0f;
    }

    internal override void __n099e6addcefa7af87bcfcfa0(ayy visitor)
    {
        visitor.__n4e3ef790812634ac26ebecaf(this);
    }

    public PointF GetCenter()
    {
        PointF center = this.edtb;
        return center;
    }

    public void SetCenter(PointF center)
    {
        this.edtb = center;
    }

    public SizeF GetSize()
    {
        SizeF size = this.edtc;
        return size;
    }

    public void SetSize(SizeF size)
    {
        this.edtc = size;
    }

    public float GetAngle()
    {
        float angle = this.edtd;
        return angle;
    }

    public void SetAngle(float angle)
    {
        this.edtd = angle;
    }

    public bool GetLargeArc()
    {
        bool largeArc = this.edte;
        return largeArc;
    }

    public void SetLargeArc(bool largeArc)
    {
        this.edte = largeArc;
    }

    public ffg GetDirection()
    {
        ffg direction = this.edtf;
        return direction;
    }

    public void SetDirection(ffg direction)
    {
        this.edtf = direction;
    }

    /// <summary>
    /// Output order is prefix, width, height, angle, large-arc token, direction token, center X,
    /// center Y, with pooled separators between them. When fnhc() is true the center is written
    /// relative to origin: center (10,20) with origin (4,5) gives 6 and 15. When it is false the
    /// absolute center is written. In both cases origin becomes (10,20) afterwards, and the next
    /// serialized segment reads it.
    /// </summary>
    internal override string Serialize(string prefix, ref PointF origin)
    {
        string[] parts = new string[14];
        parts[0] = prefix;
        parts[1] = duy.babu(this.GetSize().Width);
        parts[2] = StringPool.cnru(237601387);
        parts[3] = duy.babu(this.GetSize().Height);
        parts[4] = StringPool.cnru(237608016);
        parts[5] = duy.babu(this.GetAngle());
        parts[6] = StringPool.cnru(237608016);
        parts[7] = this.GetLargeArc() ? StringPool.cnru(237619282) : StringPool.cnru(237616409);
        parts[8] = StringPool.cnru(237608016);
        // Only ffg.Clockwise maps to the first token, so every other direction value serializes as
        // the second token.
        parts[9] = this.GetDirection() == ffg.Clockwise ? StringPool.cnru(237619282) : StringPool.cnru(237616409);
        parts[10] = StringPool.cnru(237608016);
        parts[11] = duy.babu(this.GetCenter().X - (this.fnhc() ? origin.X : 0f));
        parts[12] = StringPool.cnru(237601387);
        parts[13] = duy.babu(this.GetCenter().Y - (this.fnhc() ? origin.Y : 0f));
        string result = string.Concat(parts);
        origin = this.GetCenter();
        return result;
    }

    public ArcShape Clone()
    {
        ArcShape clone = (ArcShape)this.__n87b2cec93f6378d06f7bee6c(true, this.gbrv);
        return clone;
    }

    /// <summary>
    /// gbsc() runs before the new arc is built. The copy takes all five geometry fields and then
    /// the base fields, so a clone matches its source whatever the deep flag is.
    /// </summary>
    internal override yrg CreateClone(bool deep, mmh owner)
    {
        gbsc();
        ArcShape clone = new ArcShape(owner);
        clone.__nb0b07def71953dbfe7a80f3c(this);
        yrg result = clone;
        return result;
    }

    internal override void __nb0b07def71953dbfe7a80f3c(yrg source)
    {
        ArcShape other = (ArcShape)source;
        this.edtb = other.edtb;
        this.edtc = other.edtc;
        this.edtd = other.edtd;
        this.edte = other.edte;
        this.edtf = other.edtf;
        base.__nb0b07def71953dbfe7a80f3c(other);
    }
}
