/*
 * Returns four fixed strings from StringTable2 and reports whether the process is 64-bit.
 */
using System;

using Aspose;
using Aspose.Finance;

internal sealed class RuntimeInfo
{
    internal static string GetLabelOne()
    {
        return StringTable2.fmp(1901582689);
    }

    internal static string GetLabelTwo()
    {
        return StringTable2.fmp(1901582703);
    }

    internal static string GetLabelThree()
    {
        return StringTable2.fmp(1901583374);
    }

    /// <summary>
    /// IntPtr is 8 bytes exactly in a 64-bit process.
    /// </summary>
    internal static bool Is64BitProcess()
    {
        return IntPtr.Size == 8;
    }

    internal static string GetLabelFour()
    {
        return StringTable2.fmp(1901582622);
    }
}
