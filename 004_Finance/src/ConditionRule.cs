/// <summary>
/// Builds NotificationArgs entries that carry a condition kind, a message, a source FileEntry and a
/// label; only the first constructor also stores a sequence number. The constructors and static
/// factories differ mainly in the ConditionKind they assign. Formula conditions get 17, value
/// conditions 18, range conditions 19 and spans 20 (with offset and length). The two link kinds get
/// 21 and 22 and take no source.
/// </summary>
internal sealed class ConditionRule : NotificationArgs
{
    /// <summary>
    /// isFormula picks kind 17 or 18, the same kinds CreateFormulaCondition and
    /// CreateValueCondition use; this is the only path that sets sequence.
    /// </summary>
    internal ConditionRule(string message, bool isFormula, int index, int sequence, FileEntry source, string label) : base(message, isFormula ? (ConditionKind)17 : (ConditionKind)18)
    {
        base.SetIndex(index);
        base.SetSource(source);
        this.sequence = sequence;
        this.label = label;
    }

    internal ConditionRule(string message, ConditionKind kind) : base(message, kind)
    {
    }

    /// <summary>
    /// Leaves sequence 0 and label null; the factories fill the rest through base setters.
    /// </summary>
    internal ConditionRule()
    {
    }

    internal static ConditionRule CreateFormulaCondition(string message, FileEntry source, string label)
    {
        ConditionRule rule = new ConditionRule();
        rule.SetMessage(message);
        rule.SetContext((ConditionKind)17);
        rule.SetSource(source);
        rule.label = label;
        return rule;
    }

    internal static ConditionRule CreateRangeCondition(string message, FileEntry source, string label)
    {
        ConditionRule rule = new ConditionRule();
        rule.SetMessage(message);
        rule.SetContext((ConditionKind)19);
        rule.SetSource(source);
        rule.label = label;
        return rule;
    }

    internal static ConditionRule CreateValueCondition(string message, FileEntry source, string label)
    {
        ConditionRule rule = new ConditionRule();
        rule.SetMessage(message);
        rule.SetContext((ConditionKind)18);
        rule.SetSource(source);
        rule.label = label;
        return rule;
    }

    internal static ConditionRule CreateStringLink(string message, string label)
    {
        return new ConditionRule(message, (ConditionKind)21)
        {
            label = label
        };
    }

    internal static ConditionRule CreateTextLink(string message, string label)
    {
        return new ConditionRule(message, (ConditionKind)22)
        {
            label = label
        };
    }

    /// <summary>
    /// The message goes to the base constructor and is set again; offset and length are stored as
    /// given.
    /// </summary>
    internal static ConditionRule CreateSpanCondition(string message, FileEntry source, long offset, long length)
    {
        ConditionRule rule = new ConditionRule(message, (ConditionKind)20);
        rule.SetMessage(message);
        rule.SetSource(source);
        rule.SetOffset(offset);
        rule.SetLength(length);
        return rule;
    }

    public int GetSequence()
    {
        return this.sequence;
    }

    public string GetLabel()
    {
        return this.label;
    }

    private int sequence;
    private string label;
}
