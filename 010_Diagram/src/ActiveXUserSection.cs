/*
 * Reads one user row from a binary segment into a User object. OnRead sets the ID from the segment
 * header, takes the name and universal name from the style entry with that ID when one exists,
 * then reads the value through UnitValueRecord and the prompt through ReadValue. OnEndRead then
 * uses byte 12 of the data as a count. It resolves the value formula against the same-ID user of
 * the master shape (or none), then resolves the prompt's reference.
 */
using Aspose.Diagram;

internal sealed class ActiveXUserSection : FormulaRecordReader
{
    private User user;
    private byte[] data;
    private BlockSegment segment;
    private DocumentContext2 context;
    private LocalizedNameCollection names;
    private StyleCollection2 styles;

    public ActiveXUserSection(DocumentContext2 context, User user, BlockSegment segment, LocalizedNameCollection names, StyleCollection2 styles): base(context, segment.GetData(), user.GetCellData(), 13, names) { this.user = user; this.segment = segment; data = segment.GetData(); this.context = context; this.names = names; this.styles = styles; }

    protected override void OnEndRead()
    {
        // Data of 12 bytes or fewer has no count byte at index 12, so formula resolution is
        // skipped.
        if (data.Length <= 12)
        {
            return;
        }

        int count = data[12];
        // No master user when there is no master shape, it has no users, or none has this ID.
        User masterUser = GetMasterShape() == null || GetMasterShape().Users == null ? null : GetMasterShape().Users.GetUser(user.ID);
        this.ResolveUnitFormula(user.Value.Ufev, masterUser == null ? null : masterUser.Value.Ufev, 0, count, 1);
        this.ResolveUnitReference(user.Prompt.Ufev, 1);
    }

    protected override void OnRead()
    {
        ReadIdentity();
        ReadUserValue();
        ReadPrompt();
    }

    private void ReadIdentity()
    {
        user.ID = segment.GetHeader().GetId();
        EntryData entry = styles.FindById(segment.GetHeader().GetId());
        if (entry != null)
        {
            user.Name = entry.GetName();
            user.NameU = entry.GetValue();
        }
    }

    private void ReadUserValue()
    {
        new UnitValueRecord(context, user.Value, user.GetCellData(), data, names, 1, 0, 13).ProcessMode(ExecutionMode.Default);
    }

    private void ReadPrompt()
    {
        this.ReadValue(user.Prompt, 9, 1);
    }
}
