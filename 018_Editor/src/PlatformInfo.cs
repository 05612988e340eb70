/*
 * Classifies the running platform once, in the static constructor, from
 * Environment.OSVersion.Platform into Unix-like and Windows flags. A platform that matches neither
 * list leaves both flags false.
 */
using System;

internal static class PlatformInfo
{
    private static readonly bool isUnix;
    private static readonly bool isWindows;
    static PlatformInfo()
    {
        PlatformID platform = Environment.OSVersion.Platform;
        // The raw value 128 counts as Unix alongside the two named members.
        isUnix = platform == PlatformID.Unix || platform == PlatformID.MacOSX || (int)platform == 128;
        isWindows = platform == PlatformID.Win32S || platform == PlatformID.Win32Windows || platform == PlatformID.Win32NT || platform == PlatformID.WinCE;
    }

    public static bool IsUnix()
    {
        return isUnix;
    }

    public static bool IsWindows()
    {
        return isWindows;
    }
}
