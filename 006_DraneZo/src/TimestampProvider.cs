/*
 * Supplies Unix-epoch millisecond timestamps and, for each thread, a fixed array of ten handler
 * instances returned by GetKinds. Validate always throws.
 */
using System;
using System.Threading;

[Serializable]
class TimestampProvider : ActionBase2
{
    private static DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static long GetTimestampMillis()
    {
        return (long)(DateTime.UtcNow - epoch).TotalMilliseconds;
    }
    [Serializable]
    private sealed class SingletonHolder
    {
        public static readonly SingletonHolder Instance = new SingletonHolder();
    }

    /// <summary>
    /// ThreadLocal gives each thread its own handler array, built on that thread's first access, so
    /// threads never share these handler instances.
    /// </summary>
    static ThreadLocal<ActionBase2[]> handlers = new ThreadLocal<ActionBase2[]>(() => new
    ActionBase2[] { new FirstHandler(), new SecondHandler(), new ThirdHandler(), new FourthHandler(), new TraceNode(), new SixthHandler(), new SeventhHandler(), new NullResultHandler(), new ErrorReportingSerializer(), new TenthHandler() });

    public override ActionBase2[] GetKinds()
    {
        return handlers.Value;
    }

    public override bool Validate(EvalStack parser)
    {
        throw new Exception(StringTable5.Lookup(-845034711) + this.GetType());
    }
}
