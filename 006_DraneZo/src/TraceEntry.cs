/// <summary>
/// Records three positions (start, current and limit) along with input and output lists taken from
/// a source when the entry is built. IsUnbounded tests current against the negated
/// LayoutOptions.ducq. ToString shows current, adds the limit in one of two forms, and ends with
/// start inside brackets.
/// </summary>
internal sealed class TraceEntry : ddu
{
    private int start;
    private int current;
    private System.Collections.Generic.List<tgk> inputs;
    private System.Collections.Generic.List<tgk> outputs;
    /// <summary>
    /// A limit of -1 means no limit is set, and ToString omits it when current is non-negative.
    /// </summary>
    private int limit = -1;

    public TraceEntry(ListKey key, int start, int current, int limit, otr source) : base(key)
    {
        this.start = start;
        this.current = current;
        this.limit = limit;
        // The references returned by source.dssi and source.dssf are stored as they are.
        inputs = source.dssi();
        outputs = source.dssf();
    }

    private static string DescribeValue(int value)
    {
        return ozf.dubm(value);
    }

    public override bool __nf237e61b354a86aa67e9323c()
    {
        return false;
    }

    public int GetStart()
    {
        return start;
    }

    public int GetCurrent()
    {
        return current;
    }

    public void SetCurrent(int value) {
        current = value;
    }

    public override bool IsUnbounded()
    {
        return current == -LayoutOptions.ducq;
    }

    public int GetLimit()
    {
        return limit;
    }

    public void SetLimit(int value) {
        limit = value;
    }

    public System.Collections.Generic.List<tgk> GetInputs()
    {
        return inputs;
    }

    public System.Collections.Generic.List<tgk> GetOutputs()
    {
        return outputs;
    }

    public void ClearLists()
    {
        // Afterwards GetInputs and GetOutputs return null.
        inputs = null;
        outputs = null;
    }

    public override string ToString()
    {
        System.Text.StringBuilder a = new System.Text.StringBuilder(64);
        a.Append(ResourceStrings.gsqx(645049373));
        a.Append(fpi.bpcl(current));
        // The limit is shown when current is the unbounded marker, or when current is at least 0
        // and the limit is not -1. For example, current 5 with limit -1 shows no limit.
        if (IsUnbounded()) {
            a.Append(ResourceStrings.gsqx(645049351)).Append(DescribeValue(limit)).Append(')');
        }
        else if (current >= 0 && limit != -1) {
            a.Append(ResourceStrings.gsqx(645049390)).Append(DescribeValue(limit)).Append(')');
        }

        a.Append(ResourceStrings.gsqx(645049424));
        a.Append(start);
        a.Append(']');
        return a.ToString();
    }
}
