/// <summary>
/// Singleton holding keys, a buffer size and labels, and forwarding metered-usage reporting through
/// ResourceLoader7 calls keyed by opaque strings.
/// </summary>
internal sealed class AppConfiguration
{
    private string publicKey;

    private string privateKey;

    private int bufferSize = 4096;

    private ResultKind resultKind = ResultKind.Cancelled;

    private string primaryLabel = StringDecoder2.GetString(1580478045);

    private string secondaryLabel = StringDecoder2.GetString(1580478054);

    public AppConfiguration()
    {
        Initialize();
    }

    internal static AppConfiguration instance = new AppConfiguration();

    public static AppConfiguration GetInstance()
    {
        return instance;
    }

    private void Initialize()
    {
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "bAV-2Ci+'9", new object[] { this });
    }

    internal bool IsMatch(string first, string second)
    {
        return (bool)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "I;`k9Ci+'4", new object[] { this, first, second });
    }

    private bool CheckCondition(Condition condition)
    {
        return (bool)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "%<#usCi+&a", new object[] { this, condition });
    }

    internal static jam GetStatus()
    {
        // Enabled only while an instance exists and its bufferSize is exactly 256; the default of
        // 4096, or any other value, reports Disabled.
        if (instance != null && instance.bufferSize == 256)
        {
            return jam.Enabled;
        }

        return jam.Disabled;
    }

    internal static void Reset()
    {
        // Replaces the shared instance, so anyone still holding the old one keeps its stale state;
        // the constructor runs Initialize again.
        instance = new AppConfiguration();
    }

    internal decimal GetTotal()
    {
        return (decimal)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "&oVN#Ci+&]", new object[] { this });
    }

    internal decimal GetAverage()
    {
        return (decimal)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "<c;_gCi+&Z", new object[] { this });
    }

    internal void Refresh()
    {
        // Without both keys nothing is taken from the collector, so pending amounts and counts
        // stay there until a later call that has keys.
        if (publicKey == null || privateKey == null)
        {
            return;
        }

        // Both values are taken before the zero check; if the check returns early, whatever the
        // Take calls did is not undone.
        decimal amount = MetricsCollector.GetInstance().TakeAmount();
        long count = MetricsCollector.GetInstance().TakeCount();

        // Skips reporting only when both are zero; amount 0 with count 3 is still recorded.
        if (amount == decimal.Zero)
        {
            if (count == 0L)
            {
                return;
            }
        }

        Record(amount, count);
    }

    internal void Record(decimal amount, long count)
    {
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "=DqqiCi+&l", new object[] { this, amount, count });
    }

    internal static void ResetBufferSize()
    {
        // Assumes instance is not null; after a Reset it targets the new instance.
        instance.bufferSize = 4096;
    }
}
