/// <summary>
/// Forwards a two-string trace call, together with this instance, to ArgumentInvoker. Also exposes
/// two decimal bounds read from the ServiceSettings singleton.
/// </summary>
[PortingNoteAttribute5]
internal sealed class TraceWriter
{
    public void WriteTrace(string first, string second)
    {
        // The invoked target receives this instance first, then the two strings in order.
        object[] args = new object[3]
        {
            this,
            first,
            second
        };
        new ArgumentInvoker().hnie(ResourceLoader7.dzdk(), "KP>1:Ci+'^", args);
    }

    public static decimal GetLowerBound()
    {
        return ServiceSettings.GetInstance().InvokeDecimal();
    }

    public static decimal GetUpperBound()
    {
        return ServiceSettings.GetInstance().QueryAmount();
    }
}
