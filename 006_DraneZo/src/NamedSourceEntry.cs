/*
 * Record that reads a source name, a target name and a record count from three numbered fields of
 * a filter context, and responds to exactly one command.
 */
using System;

internal sealed class NamedSourceEntry : ContextRef2
{
    private string sourceName;
    private string targetName;
    private int recordCount;

    public override void ReadFields(FilterContext context)
    {
        // Each call overwrites all three values, reading two strings and one 32-bit integer.
        sourceName = context.GetField(232).GetString();
        targetName = context.GetField(73).GetString();
        recordCount = context.GetField(204).GetInt32();
    }

    internal override void ProcessCommand(IRangeInfo range, string command, string argument)
    {
        // Only the command matching this string-table entry is handled. Every other command is
        // ignored.
        if (StringTable2.GetString2(2122281778).Equals(command))
        {
            HandleCommand(range, command, argument);
        }
    }

    public string GetTargetName()
    {
        return targetName;
    }

    public override string GetCommandName()
    {
        return StringTable2.GetString2(2122267534);
    }

    public override int GetCommandCode()
    {
        return 11;
    }

    public string GetSourceName()
    {
        return sourceName;
    }

    public int GetRecordCount()
    {
        return recordCount;
    }
}
