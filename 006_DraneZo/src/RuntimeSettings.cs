/// <summary>
/// Static pass-through calls: shutdown and flush go to the runtime host, while the decimal and long
/// values are read and written on the MetricsAccumulator singleton. The long getter calls
/// TakeSampleCount rather than a plain read.
/// </summary>
internal sealed class RuntimeSettings
{
    public static void ShutdownRuntime()
    {
        RuntimeHost.Shutdown();
    }

    public static decimal GetDecimalSetting()
    {
        return MetricsAccumulator.GetInstance().GetDecimalValue();
    }

    public static long GetLongSetting()
    {
        return MetricsAccumulator.GetInstance().TakeSampleCount();
    }

    public static void SetDecimalSetting(decimal value)
    {
        MetricsAccumulator.GetInstance().SetDecimalValue(value);
    }

    public static void SetLongSetting(long value)
    {
        MetricsAccumulator.GetInstance().SetSampleCount(value);
    }

    public static void FlushRuntime()
    {
        RuntimeHost.GetCurrent().Flush();
    }
}
