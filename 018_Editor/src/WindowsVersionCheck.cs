/// <summary>
/// Computes two OS flags once in the static constructor: whether the process runs on Windows NT 6.0
/// or later, and, only in that case, whether CheckSession passes. Any exception during that check
/// leaves isSupported false.
/// </summary>
internal static class WindowsVersionCheck {
    private static readonly bool isVistaOrLater;
    private static readonly bool isSupported;

    static WindowsVersionCheck() {
        System.OperatingSystem os = System.Environment.OSVersion;
        isVistaOrLater = os.Platform == System.PlatformID.Win32NT && os.Version >= new System.Version(6, 0);
        if (IsVistaOrLater()) {
            try {
                isSupported = CheckSession(os);
            } catch (System.Exception) {
                isSupported = false;
            }
        }
    }
    public static bool IsVistaOrLater() {
        return isVistaOrLater;
    }
    public static bool IsSupported() {
        return isSupported;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static bool CheckSession(System.OperatingSystem os) {
        // Fails only for NT versions below 6.2.9200 when the current process runs in session 0;
        // newer versions pass whatever the session.
        if (os.Platform == System.PlatformID.Win32NT && os.Version < new System.Version(6, 2, 9200) && System.Diagnostics.Process.GetCurrentProcess().SessionId == 0) {
            return false;
        }
        return true;
    }
}
