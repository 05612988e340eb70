/*
 * Checks once, in the static constructor, whether the process runs on Linux or Windows; on any
 * other system both flags stay false.
 */
using System.Runtime.InteropServices;

internal static class PlatformInfo
{
    private static readonly bool isLinux;
    private static readonly bool isWindows;

    static PlatformInfo()
    {
        isLinux = RuntimeInformation.IsOSPlatform(OSPlatform.Linux);
        isWindows = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
    }
}
