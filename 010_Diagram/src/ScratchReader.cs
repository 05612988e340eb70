/*
 * Reads one scratch entry from a 56-byte block segment into a Scratch. The constructor takes the
 * entry's index from the segment header. The read hook loads X and Y through ReadValue, at offsets
 * 0/1 and 9/10, and A to D through UnitValueRecord, at offsets 19, 28, 37 and 46 with slots 2 to
 * 5. OnEndRead then resolves each cell's unit formula against the master shape's scratch entry
 * with the same IX, when there is one.
 */
using Aspose.Diagram;

internal sealed class ScratchReader : FormulaRecordReader
{
  private Scratch scratch;
  private byte[] data;
  private DocumentContext2 context;
  private LocalizedNameCollection names;

  public ScratchReader(DocumentContext2 context, Scratch scratch, BlockSegment segment, LocalizedNameCollection names)
    : base(context, segment.GetData(), scratch.afjw(), 56, names)
  {
    this.scratch = scratch;
    // IX must be set here, before OnEndRead, which uses it to find the matching master entry.
    this.scratch.IX = segment.GetHeader().vba();
    this.data = segment.GetData();
    this.context = context;
    this.names = names;
  }

  protected override void OnEndRead()
  {
    // Byte 55, the last of the 56, is a bit mask: X uses bit 1, Y 2, A 4, B 8, C 16 and D 32, so a
    // mask of 5 sets the bits for X and A.
    int mask = this.data[55];
    // The master is null when there is no master shape, when it has no scratch collection, or when
    // afkc finds nothing for this IX; in that case null is passed on for every cell.
    Scratch master = this.GetMasterShape() == null || this.GetMasterShape().Scratchs == null ? null : this.GetMasterShape().Scratchs.afkc(this.scratch.IX);
    this.ResolveUnitFormula(this.scratch.X.Ufe, master == null ? null : master.X.Ufe, 0, mask, 1);
    this.ResolveUnitFormula(this.scratch.Y.Ufe, master == null ? null : master.Y.Ufe, 1, mask, 2);
    this.ResolveUnitFormula(this.scratch.A.Ufev, master == null ? null : master.A.Ufev, 2, mask, 4);
    this.ResolveUnitFormula(this.scratch.B.Ufev, master == null ? null : master.B.Ufev, 3, mask, 8);
    this.ResolveUnitFormula(this.scratch.C.Ufev, master == null ? null : master.C.Ufev, 4, mask, 16);
    this.ResolveUnitFormula(this.scratch.D.Ufev, master == null ? null : master.D.Ufev, 5, mask, 32);
  }

  protected override void __n7fb7938691605ba2e77dbec2()
  {
    this.ReadX();
    this.ReadY();
    this.ReadA();
    this.ReadB();
    this.ReadC();
    this.ReadD();
  }

  private void ReadX()
  {
    this.ReadValue(this.scratch.X.Ufe, 0);
    this.ReadValue(this.scratch.X, 1);
  }

  private void ReadY()
  {
    this.ReadValue(this.scratch.Y.Ufe, 9);
    this.ReadValue(this.scratch.Y, 10);
  }

  /// <summary>
  /// A to D share one layout, each nine bytes further on, with slot numbers matching those used in
  /// OnEndRead.
  /// </summary>
  private void ReadA() => new UnitValueRecord(this.context, this.scratch.A, this.scratch.A.agdy(), this.data, this.names, 19, 2, 56).ProcessMode(default(ExecutionMode));

  private void ReadB() => new UnitValueRecord(this.context, this.scratch.B, this.scratch.B.agdy(), this.data, this.names, 28, 3, 56).ProcessMode(default(ExecutionMode));

  private void ReadC() => new UnitValueRecord(this.context, this.scratch.C, this.scratch.C.agdy(), this.data, this.names, 37, 4, 56).ProcessMode(default(ExecutionMode));

  private void ReadD() => new UnitValueRecord(this.context, this.scratch.D, this.scratch.D.agdy(), this.data, this.names, 46, 5, 56).ProcessMode(default(ExecutionMode));
}
