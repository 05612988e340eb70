/*
 * Reads reviewer rows from a text sheet into a ReviewerCollection. OnEnd walks tokens: each row
 * element creates a Reviewer and adds it, and the cells that follow (ID, name, initials, color,
 * current index) go to that most recent Reviewer. The reviewer field carries this state between
 * calls, and OnProcess reads nothing.
 */
using Aspose.Diagram;
internal sealed class ReviewerSerializer : TextSheetWriter
{
    private Reviewer reviewer;
    private ReviewerCollection reviewers;
    public ReviewerSerializer(ParentContext context, ReviewerCollection reviewerCollection, DisposableBase owner) : base(context, owner)
    {
        reviewers = reviewerCollection;
    }

    protected override void OnEnd()
    {
        TokenReader reader = new TokenReader();
        reader.SetName(string.Empty);
        while (source.ReadNext(reader, StringTable.GetString2(-231419257)))
        {
            if (reader.GetName() == StringTable.GetString2(-231419251))
            {
                ReadReviewer();
            }
            else if (reader.GetName() == StringTable.GetString2(-231420355))
            {
                WriteReviewerId();
            }
            else if (reader.GetName() == StringTable.GetString2(-231419173))
            {
                WriteName();
            }
            else if (reader.GetName() == StringTable.GetString2(-231407676))
            {
                WriteInitials();
            }
            else if (reader.GetName() == StringTable.GetString2(-231422051))
            {
                WriteColor();
            }
            else if (reader.GetName() == StringTable.GetString2(-231412750))
            {
                WriteCurrentIndex();
            }
        }
    }

    protected override void OnProcess()
    {
    }

    public void ReadReviewer()
    {
        // A missing IX attribute gives int.MinValue as the index.
        int intValue = GetSource().ReadAttribute(StringTable.GetString2(-231419198), int.MinValue);
        // The Reviewer is added right away, before its cells are read, so later cell handlers fill
        // an object that is already in the collection.
        reviewer = new Reviewer(GetOwner());
        reviewer.IX = intValue;
        reviewers.Add(reviewer);
    }

    public void WriteReviewerId()
    {
        // Needs an earlier row element: until ReadReviewer has run, the field is null and this
        // throws NullReferenceException.
        ApplyValue(reviewer.ReviewerID);
    }

    public void WriteName()
    {
        ApplyValue(reviewer.Name);
    }

    public void WriteInitials()
    {
        ApplyValue(reviewer.Initials);
    }

    public void WriteColor()
    {
        ApplyValue(reviewer.Color);
    }

    public void WriteCurrentIndex()
    {
        ApplyValue(reviewer.CurrentIndex);
    }
}
