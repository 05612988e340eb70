/// <summary>
/// Gathers elapsed seconds in static slots held by three parallel arrays: start time, label and
/// accumulated total, where a start of -1 means the slot is idle. StartProfile and StopProfile work
/// by label and act only when SlideShowHost.isCompact is set. Starting stops any active profile
/// first; stopping finds the label's slot by linear search, appends one through SetLabel if
/// missing, and adds now minus the start. SetLabel grows all three arrays to keyOffset + 1 and
/// zeroes that slot, so index-based timers need it first. AccumulateTime resets the start, so a
/// repeated stop adds nothing.
/// </summary>
internal sealed class Profiler2 : DynamicMemberBase
{
    public static double ActiveStart = -1;

    public static string ActiveLabel = null;

    public static DynamicArray<double> StartTimes = new DynamicArray<double>();

    public static DynamicArray<double> ElapsedTimes = new DynamicArray<double>();
    public static DynamicArray<string> Labels = new DynamicArray<string>();

    static Profiler2()
    {
        ActiveStart = -1;
        ActiveLabel = null;
        StartTimes = new DynamicArray<double>();
        ElapsedTimes = new DynamicArray<double>();
        Labels = new DynamicArray<string>();
    }

    public Profiler2()
    {
        InitializeFields(this);
    }

    protected static void InitializeFields(Profiler2 profiler)
    {}

    public static void StartProfile(string keyOfTimeCost)
    {
        if (ActiveStart != -1)
        {
            StopProfile();
        }

        if (SlideShowHost.isCompact)
        {
            ActiveStart = PlatformHelper.GetUnixTimeSeconds();
            ActiveLabel = keyOfTimeCost;
        }
    }

    public static void StopProfile()
    {
        if (SlideShowHost.isCompact)
        {
            var now = PlatformHelper.GetUnixTimeSeconds();
            if (ActiveStart != -1)
            {
                var index = 0;
                while (index < Labels.Count && Labels[index] != ActiveLabel)
                {
                    index++;
                }
                if (index == Labels.Count)
                {
                    SetLabel(index, ActiveLabel);
                }
                ElapsedTimes[index] += now - ActiveStart;
            }
            ActiveStart = -1;
        }
    }

    public static void SetLabel(
        int keyOffset
        , string key)
    {
        for (var index = StartTimes.Count; index < keyOffset + 1; index++)
        {
            StartTimes.Add(-1);
            Labels.Add(null);
            ElapsedTimes.Add(0);
        }
        Labels[keyOffset] = key;

        ElapsedTimes[keyOffset] = 0;
    }

    public static void StartTimer(int keyOffset)
    {
        StartTimes[keyOffset] = PlatformHelper.GetUnixTimeSeconds();
    }

    public static void StopTimer(int keyOffset)
    {
        AccumulateTime(keyOffset);
        _ = ElapsedTimes[keyOffset];
    }

    public static void AccumulateTime(int keyOffset)
    {
        if (StartTimes[keyOffset] != -1)
        {
            var now = PlatformHelper.GetUnixTimeSeconds();
            ElapsedTimes[keyOffset] += now - StartTimes[keyOffset];
            StartTimes[keyOffset] = -1;
        }
    }

    public static void RestartTimer(int keyOffset)
    {
        StartTimes[keyOffset] = PlatformHelper.GetUnixTimeSeconds();
    }
}
