/// <summary>
/// Writes a curve entity's header properties as numbered groups: 0, 5, 330, 100, 8 and 100 again.
/// Group 330 holds section.wcr() when a section is set, and null otherwise.
/// </summary>
internal sealed class ShapeDataRecord2 : chl
{
    private readonly DocumentSection section;

    public ShapeDataRecord2(DocumentSection connections) : base("2.0.0.0")
    {
        this.section = connections;
        this.wcq(connections);
    }

    public void WriteProperties(CellStream mrm)
    {
        mrm.prh((short)0, wcq());
        mrm.prh((short)0x5, wcr());
        mrm.prh((short)330, (section != null) ? section.wcr() : null);
        mrm.prh((short)100, "{6EAFBD40-35AE-11d4-ABBA-0050048FD401}");
        mrm.prh((short)0x08, null);
        mrm.prh((short)100, "AcDbCurve");
    }
}
