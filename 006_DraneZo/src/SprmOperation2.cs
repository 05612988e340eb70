/*
 * Packs and unpacks a 16-bit operation code and builds SprmEntry records from an operation and its
 * data. Bits 0–8 hold the operand, bit 9 the special flag, bits 10–12 the kind and bits 13–15 the
 * target. The factory methods clamp values to fixed ranges for several operations before storing
 * their bytes.
 */
using System.IO;

internal sealed partial class SprmOperation2 : BinaryRecord10
{
    private bool isSpecial;
    private short operand;
    private SprmOperation2.SprmKind kind;
    private SprmOperation2.SprmTarget target;
    /// <summary>
    /// The packed code is decoded into its fields as soon as the object is constructed.
    /// </summary>
    public SprmOperation2(int a)
    {
        Unpack(a);
    }
    internal bool IsSpecial() {
        return this.isSpecial;
    }
    internal void SetSpecial(bool a) {
        this.isSpecial = a;
    }
    internal short GetOperand() {
        return this.operand;
    }
    internal void SetOperand(short a) {
        this.operand = a;
    }
    internal SprmOperation2.SprmKind GetKind() {
        return this.kind;
    }
    internal void SetKind(SprmOperation2.SprmKind a) {
        this.kind = a;
    }
    internal SprmOperation2.SprmTarget GetTarget() {
        return this.target;
    }
    internal void SetTarget(SprmOperation2.SprmTarget a) {
        this.target = a;
    }
    public override string ToString()
    {
        // The packed code is shown as a SprmOperation, which gives the member name when one is
        // defined and the number otherwise.
        return string.Format("{0}", (SprmOperation)Pack());
    }
    protected override void ReadContent(BinaryReader a)
    {
        // Two bytes are read as an unsigned 16-bit code and then split into fields.
        int num = BinaryHelper.ReadUInt16(a);
        Unpack(num);
    }
    protected override void WriteContent(BinaryWriter a) {
        a.Write(Pack());
    }
    /// <summary>
    /// Example: 0x4A43 gives operand 67, special true, kind 2 and target 2. Pack gives back
    /// (2&lt;&lt;13)|(2&lt;&lt;10)|512|67 = 0x4A43.
    /// </summary>
    internal void Unpack(int a) {
        SetOperand((short)(a & 511));
        this.SetSpecial((a & 512) == 512);
        SetKind((SprmKind)((a >> 10) & 7));
        SetTarget((SprmTarget)((a >> 13) & 7));
    }
    public int Pack() {
        return (((int)GetTarget() << 13) | (int)GetKind() << 10 | (this.IsSpecial() ? 512 : 0) | (int)GetOperand());
    }
    internal static SprmEntry CreateFromBytes(SprmOperation a, byte[] b)
    {
        SprmEntry cmb = new SprmEntry();
        cmb.SetSprm(new SprmOperation2((int)a));
        cmb.LoadData(b);
        return cmb;
    }
    /// <summary>
    /// sprmCHps 1 becomes 2 and 4000 becomes 3276. sprmPDyaBefore -5 becomes 0. Operations not
    /// listed pass through unchanged.
    /// </summary>
    private static int ClampValue(SprmOperation a, int b)
    {
        switch (a)
        {
        case SprmOperation.sprmCHps:
            if (b < 2) b = 2;
            else if (b > 3276) b = 3276;
            break;
        case SprmOperation.sprmPDxaAbs:
        case SprmOperation.sprmPDyaAbs:
            if (b < -31679) b = -31679;
            else if (b > 31681) b = 31681;
            break;
        case SprmOperation.sprmPDyaBefore:
        case SprmOperation.sprmPDyaAfter:
            if (b < 0) b = 0;
            else if (b > 31680) b = 31680;
            break;
        }
        return b;
    }
    internal static SprmEntry CreateFromShort(SprmOperation a, short b)
    {
        // The value is widened to int for clamping and then narrowed back. Every bound lies within
        // the short range, so the narrowing keeps the clamped value.
        b = (short)ClampValue(a, (int)b);
        SprmEntry cmb = new SprmEntry();
        cmb.SetSprm(new SprmOperation2((int)a));
        cmb.LoadData(BinaryHelper.ToBytes(b));
        return cmb;
    }
    internal static SprmEntry CreateFromInt(SprmOperation a, int b)
    {
        // The same clamp applies before the four data bytes are produced.
        b = ClampValue(a, b);
        SprmEntry cmb = new SprmEntry();
        cmb.SetSprm(new SprmOperation2((int)a));
        // The clamped integer is written as little-endian int bytes.
        cmb.LoadData(new byte[] { (byte)b, (byte)(b >> 8), (byte)(b >> 16), (byte)(b >> 24) });
        return cmb;
    }
}
