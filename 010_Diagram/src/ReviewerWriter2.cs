/// <summary>
/// Reads a reviewer record from a block segment into a Reviewer, taking IX from the block header.
/// The read hook fills Name, Initials, Color, ReviewerID and CurrentIndex in that order, passing 0,
/// 4, 9, 12 and 16 as the first number to the read helpers. OnEndRead then resolves the unit
/// reference of each of those five cells, with indexes 0 to 4 following the same order. Name and
/// Initials also pass 0 and 1 to ReadValue, and the last two cells use ReadSizedValue.
/// </summary>
internal sealed class ReviewerWriter2 : FormulaRecordReader
{
    private Aspose.Diagram.Reviewer reviewer;
    private byte[] data;
    private LocalizedNameCollection names;
    public ReviewerWriter2(DocumentContext2 e, Aspose.Diagram.Reviewer f, BlockSegment i, LocalizedNameCollection v)
        : base(e, i.GetData(), f.afbw(), 0x26)
    {
        this.reviewer = f;
        this.reviewer.IX = i.GetHeader().vba();
        this.data = i.GetData();
        this.names = v;
    }

    protected override void OnEndRead()
    {
        this.ResolveUnitReference(this.reviewer.Name.Ufev, 0);
        this.ResolveUnitReference(this.reviewer.Initials.Ufev, 1);
        this.ResolveUnitReference(this.reviewer.Color.Ufe, 2);
        this.ResolveUnitReference(this.reviewer.ReviewerID.Ufe, 3);
        this.ResolveUnitReference(this.reviewer.CurrentIndex.Ufe, 4);
    }
    protected override void __n7fb7938691605ba2e77dbec2()
    {
        this.ReadName();
        this.ReadInitials();
        this.ReadColor();
        this.ReadReviewerId();
        this.ReadCurrentIndex();
    }

    private void ReadName()
    {
        this.ReadValue(this.reviewer.Name, 0, 0);
    }
    private void ReadInitials()
    {
        this.ReadValue(this.reviewer.Initials, 4, 1);
    }
    private void ReadColor()
    {
        this.ReadValue(this.reviewer.Color, 9);
    }
    private void ReadReviewerId()
    {
        this.ReadSizedValue(this.reviewer.ReviewerID, 12);
    }
    private void ReadCurrentIndex()
    {
        this.ReadSizedValue(this.reviewer.CurrentIndex, 0x10);
    }
}
