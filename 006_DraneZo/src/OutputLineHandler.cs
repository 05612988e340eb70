internal sealed class OutputLineHandler : ComparerBase
{
    public IOutputSink Sink;

    public OutputLineHandler(IOutputSink a)
        : base(2, 0)
    {
        Sink = a;
    }

    public override object Invoke(double _p1, object _p2, double _p3, object _p4)
    {
        // In each argument pair, when the object slot holds the cpzb sentinel, the value is taken
        // from the double slot.
        System.Diagnostics.DataReceivedEventArgs e = ((_p4 == ValueConverter2.cpzb) ? ((System.Diagnostics.DataReceivedEventArgs)(object)_p3) : ((System.Diagnostics.DataReceivedEventArgs)_p4));
        object sender = ((_p2 == ValueConverter2.cpzb) ? ((object)_p1) : _p2);
        HandleOutputLine(sender, e);
        return null;
    }

    public void HandleOutputLine(object sender, System.Diagnostics.DataReceivedEventArgs e)
    {
        string data = e.Data;
        // Null marks the end of the stream; it and empty lines are not forwarded.
        if (data != null ? data != string.Empty : false)
        {
            Sink.__n34be0b822a55b9ce1cc827d9(ValueConverter2.cqab(data, StringTable5.Lookup(-844753847)), null);
        }
    }
}
