using Aspose.Diagram;

/// <summary>
/// Reads the settings of a master shortcut
/// </summary>
internal sealed class MasterShortcutReader : ExecutableStep
{
    /// <summary>
    /// A MasterShortcut
    /// </summary>
    private MasterShortcut shortcut;

    /// <summary>
    /// The record data
    /// </summary>
    private byte[] data;

    /// <summary>
    /// Initializes a new instance of the <see cref="MasterShortcutReader"/> class.
    /// </summary>
    /// <param name="shortcut">A MasterShortcut</param>
    /// <param name="node">A record node</param>
    public MasterShortcutReader(MasterShortcut shortcut, RecordNode node) : base(shortcut.MasterContentShortcutMetadata, node)
    {
        this.shortcut = shortcut;
        // The record bytes are captured once here; the Load methods read offsets 12, 42 and 48 of
        // this array.
        this.data = node.GetReader().Data;
    }

    /// <summary>
    /// Loads shortcut information
    /// </summary>
    protected override void Execute2()
    {
        this.LoadIconSize();
        this.LoadPatternFlags();
        this.LoadPromptAndHelp();
        this.LoadShortcutUrl();
        this.LoadAlignName();
        this.LoadOther();
    }

    /// <summary>
    /// Loads the IconSize property value
    /// </summary>
    private void LoadIconSize()
    {
        // The byte is cast with no range check, so any value from 0 to 255 reaches IconSizeValue.
        this.shortcut.IconSize = (IconSizeValue)this.data[42];
    }

    /// <summary>
    /// Loads the PatternFlags property value
    /// </summary>
    private void LoadPatternFlags()
    {
        // The stored word is reduced by 8 before assignment, so a stored 10 gives PatternFlags 2.
        this.shortcut.PatternFlags = BinaryConverter.ReadUInt16(this.data, 48) - 8;
    }

    /// <summary>
    /// Loads the Prompt and ShortcutHelp property values
    /// </summary>
    private void LoadPromptAndHelp()
    {
        ChunkCollection idList = this.GetContext().FindChildren(VisioStreamRecord.Prompt);

        // Only the first two Prompt children are used: the first sets Prompt and the second
        // ShortcutHelp. With none, both keep their current values.
        for (int i = 0; i < idList.Count; i++)
        {
            if (i == 0)
            {
                this.shortcut.Prompt = BinaryConverter.ReadUnicodeStringFrom(idList[i].GetReader().Data, 0);
            }

            if (i == 1)
            {
                this.shortcut.ShortcutHelp = BinaryConverter.ReadUnicodeStringFrom(idList[i].GetReader().Data, 0);
            }
        }
    }

    /// <summary>
    /// Loads the ShortcutURL property value
    /// </summary>
    private void LoadShortcutUrl()
    {
        RecordNode e = this.GetContext().FindChild(VisioStreamRecord.Url);

        if (e != null)
        {
            // The string starts 32 bytes into the Url record. With no Url record, ShortcutURL is
            // left unchanged.
            this.shortcut.ShortcutURL = BinaryConverter.ReadUnicodeStringFrom(e.GetReader().Data, 32);
        }
    }

    /// <summary>
    /// Loads the AlignName property value
    /// </summary>
    private void LoadAlignName()
    {
        this.shortcut.AlignName = (AlignNameValue)this.data[12];
    }

    private void LoadOther()
    {
    }
}
