/// <summary>
/// Holds a task count option, where -1 means unset, that is parsed from text, applied to graphics
/// state and written back as text. ParseValue fills TaskCount; Accept then builds an emitter from
/// it, or copies one from the colour state when unset, and installs the same instance on both the
/// colour and secondary states. ToString renders the key with the count, or a fixed string when
/// unset.
/// </summary>
internal sealed class TaskCountOption : NumberFormatterBase
{
    internal int TaskCount;
    public TaskCountOption()
        : base()
    {
        TaskCount = -1;
    }
    public override string GetKey()
    {
        return StringDecoder2.GetString(1580472762);
    }
    public int GetTaskCount()
    {
        return TaskCount;
    }
    public void SetTaskCount(int value)
    {
        TaskCount = value;
    }
    public override int ParseValue(string value)
    {
        // Only text after the first two characters is parsed, so "ab12" gives 12; text of two
        // characters or fewer leaves TaskCount as it was, and 0 is returned either way.
        if (value.Length > 2)
            this.TaskCount = int.Parse(value.Substring(2));

        return 0;
    }
    public override void Accept(IGraphicsContext3 gs)
    {
        ColorState2 gsh = gs.GetGraphicsState().GetColorState();
        if (this.TaskCount > -1)
        {
            int trm = this.TaskCount;
            // Counts of 0 or 1 are raised to 2 for sizing only, so a stored 1 builds an emitter
            // for 2 while TaskCount stays 1.
            if (this.TaskCount < 2)
            {
                trm = 2;
            }
            // The emitter is sized from the colour state's X, Y and Z bounds.
            ItemSequence4 sh = ProfileParser.CreateForSize(trm, gsh.GetMinX(), gsh.GetMaxX(), gsh.GetMinY(),
                gsh.GetMaxY(), gsh.GetMinZ(), gsh.GetMaxZ());
            gsh.SetEmitter(sh);
            gs.GetGraphicsState().GetSecondaryState().SetEmitter(sh);
        }
        else
        {
            // When unset, the emitter is copied from the colour state's table instead of being
            // built from a count.
            ItemSequence4 sh = ProfileParser.CopyTable(gsh);
            gsh.SetEmitter(sh);
            gs.GetGraphicsState().GetSecondaryState().SetEmitter(sh);
        }
    }
    public override string ToString()
    {
        if (this.TaskCount > -1)
        {
            return StringDecoder2.GetString(1580472762) + this.TaskCount + StringDecoder2.GetString(1580697006);
        }

        return StringDecoder2.GetString(1581196476);
    }
}
