/// <summary>
/// Holds a numeric command index, parsed from a key by ReadIndex, and in Execute maps it to one
/// operation on an Editor: resetting or restoring state, switching its mode on or off, or acting on
/// its font selection. ToString turns the index back into text through string-table templates.
/// </summary>
internal sealed class EditorCommand : CommandBase
{
    /// <summary>
    /// Selects the operation Execute runs; only 0 through 10 are handled.
    /// </summary>
    private int commandIndex;

    public override string DisplayName
    {
        get
        {
            return StringTable.GetString(-259403983);
        }
    }
    public int GetCommandIndex()
    {
        return this.commandIndex;
    }
    public void SetCommandIndex(int arg)
    {
        this.commandIndex = arg;
    }
    public override int ReadIndex(string key)
    {
        // Drops the first two characters and the last one: for "ab12x", Substring(2, 2) gives
        // "12". A key shorter than three characters gives a negative length, so Substring throws.
        string num = key.Substring(2, key.Length - 1 - 2);
        // A three-character key leaves nothing, which selects index 0; non-digit text makes
        // int.Parse throw.
        if (num.Length > 0)
        {
            this.commandIndex = int.Parse(num);
        }
        else
        {
            this.commandIndex = 0;
        }
        // Returns 0 whatever index was parsed.
        return 0;
    }
    public override void Execute(IGraphicsStateWriter2 processor)
    {
        // A processor that is not an Editor is ignored without error.
        if (processor is Editor)
        {
            Editor pdfProcessor = (Editor)processor;
            switch (this.commandIndex)
            {
            case 0:
                pdfProcessor.ResetState();
                return;
            case 1:
                pdfProcessor.RestoreState();
                return;
            case 2:
                pdfProcessor.SetMode(true);
                return;
            case 3:
                pdfProcessor.SetMode(false);
                return;
            case 4:
                // Cases 4, 8, 9 and 10 pass the selection's current index back into the same
                // selection.
                pdfProcessor.GetFontSelection().SetFontByIndex(pdfProcessor.GetFontSelection().CurrentIndex());
                return;
            case 5:
                pdfProcessor.GetFontSelection().ResetFont();
                return;
            case 6:
                pdfProcessor.GetFontSelection().SelectNextFont();
                return;
            case 7:
                pdfProcessor.GetFontSelection().SelectPreviousFont();
                return;
            case 8:
                pdfProcessor.GetFontSelection().SetBoxIndex(pdfProcessor.GetFontSelection().CurrentIndex());
                return;
            case 9:
                pdfProcessor.GetFontSelection().SetStyleByIndex(pdfProcessor.GetFontSelection().CurrentIndex(), true);
                return;
            case 10:
                pdfProcessor.GetFontSelection().SetStyleByIndex(pdfProcessor.GetFontSelection().CurrentIndex(), false);
                return;
            default:
                break;
            }
            // Reached only for indexes outside 0 to 10.
            throw new System.NotSupportedException();
        }
    }
    public override string ToString()
    {
        string s = this.commandIndex.ToString();
        // Puts the index digits in place of one table string inside another, after the shared
        // command prefix.
        return CommandBase.CommandPrefix + StringTable.GetString(-259403985).Replace(StringTable.GetString(-259933892), s);
    }
}
