using System;
using System.IO;

internal sealed class RenderState2
{
    /// <summary>
    /// Each thread keeps its own copy of this value; the other flags are shared by all threads.
    /// </summary>
    [ThreadStatic]
    private static int threadValue;
    private static int counter;
    private static bool specialMode;
    private static bool altMode;

    /// <summary>
    /// The type initializer runs its loaded routine once, before any member of the class is first
    /// used.
    /// </summary>
    static RenderState2()
    {
        ArgumentInvoker invoker = ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd();
        Stream stream = ResourceLoader7.dzdk();
        invoker.hnie(stream, "HZ*Y7Ci+&t", null);
    }

    internal static void ApplyConfig()
    {
        ArgumentInvoker invoker = ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd();
        Stream stream = ResourceLoader7.dzdk();
        invoker.hnie(stream, "(2mr'Ci+&t", null);
    }

    internal static int ReadCode()
    {
        return (int)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "Y&A&jCi+&t", null);
    }

    internal static int GetThreadValue()
    {
        return threadValue;
    }

    internal static void SetThreadValue(int value)
    {
        threadValue = value;
    }

    internal static int GetCounter()
    {
        return counter;
    }

    internal static void SetCounter(int value)
    {
        counter = value;
    }

    internal static bool GetSpecialMode()
    {
        return specialMode;
    }

    internal static void SetSpecialMode(bool value)
    {
        specialMode = value;
    }

    internal static bool GetAltMode()
    {
        return altMode;
    }

    internal static void SetAltMode(bool value)
    {
        altMode = value;
    }
}
