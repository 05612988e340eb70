/// <summary>
/// Keeps one shared instance whose construction, verification, balance and rate queries and usage
/// sending are all delegated. Each one passes this object and its arguments to a routine run
/// through ResourceLoader2's context on its resource stream, and some cast the routine's result to
/// bool or decimal. The only logic in this class is the null and zero checks in ReportUsage and the
/// buffer-size test in CheckState.
/// </summary>
internal sealed class UsageTracker
{
    private string publicKey;

    private string privateKey;

    private int bufferSize = 4096;

    private ConfigMode mode = ConfigMode.Fallback;

    private string firstSetting = StringDecoder.GetString(1905138579);

    private string secondSetting = StringDecoder.GetString(1905138606);

    public UsageTracker()
    {
        Initialize();
    }

    /// <summary>
    /// Created when the type initializes. ResetInstance swaps in a new object, so references taken
    /// earlier through GetInstance keep pointing at the old one.
    /// </summary>
    internal static UsageTracker instance = new UsageTracker();

    public static UsageTracker GetInstance()
    {
        return instance;
    }

    private void Initialize()
    {
        object[] array = new object[1] { this };
        ResourceLoader2.GetContext().InvokeFromStream(ResourceLoader2.GetResourceStream(), StringDecoder.GetString(1905134265), array);
    }

    internal bool Verify(string first, string second)
    {
        object[] array = new object[3] { this, first, second };
        // The result is unboxed to bool, so a routine that returns anything else throws
        // InvalidCastException.
        return (bool)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "", array);
    }

    private bool CheckRecord(InputRecord record)
    {
        object[] array = new object[2] { this, record };
        return (bool)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "", array);
    }

    internal static ResultCode CheckState()
    {
        // Failure comes back only when an instance exists and its bufferSize is exactly 256. Any
        // other value, including the default 4096, gives Success.
        if (instance != null && instance.bufferSize == 256)
        {
            return ResultCode.Failure;
        }
        return ResultCode.Success;
    }

    internal static void ResetInstance()
    {
        instance = new UsageTracker();
    }

    internal decimal GetBalance()
    {
        object[] array = new object[1] { this };
        return (decimal)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "", array);
    }

    internal decimal GetRate()
    {
        object[] array = new object[1] { this };
        return (decimal)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "", array);
    }

    internal void ReportUsage()
    {
        // Nothing is sent unless both keys are set.
        if (publicKey == null || privateKey == null)
        {
            return;
        }
        decimal num = UsageMonitor.esm().esq();
        long num2 = UsageMonitor.esm().esr();
        // Only a zero amount together with a zero count skips sending. For example, an amount of 0
        // with a count of 3 is still sent.
        if (num == decimal.Zero)
        {
            if (num2 == 0L)
            {
                return;
            }
        }
        SendUsage(num, num2);
    }

    internal void SendUsage(decimal amount, long count)
    {
        object[] array = new object[3] { this, amount, count };
        ResourceLoader2.GetContext().InvokeFromStream(ResourceLoader2.GetResourceStream(), StringDecoder.GetString(1905134600), array);
    }

    internal static void ResetBufferSize()
    {
        // Reads the static instance directly, so this throws NullReferenceException if instance is
        // null.
        instance.bufferSize = 4096;
    }
}
