/// <summary>
/// Offers static helpers around the host. It derives a platform name from
/// Environment.OSVersion.Platform. It runs an external program while relaying its standard output
/// to the shared LogHandler and its error lines to the console error stream. It also gives the
/// current Unix time in seconds, measured from the UnixEpochTicks field.
/// </summary>
internal sealed class ProcessRunner : MemberAccessor {
    public ProcessRunner() {
        Initialize(this);
    }
    public static readonly long UnixEpochTicks = new System.DateTime(1970, 1, 1).Ticks;
    protected static void Initialize(ProcessRunner runner) {
    }
    /// <summary>
    /// Compares the formatted platform name with three looked-up strings first. If none matches, a
    /// numeric id of Unix, MacOSX or the value 128 gives the same result as the second match, and
    /// anything else gets a separate default string.
    /// </summary>
    public static string GetPlatformName() {
        string platform = ValueConverter2.ToStringOrDefault(ObjectFormatter.Format(System.Environment.OSVersion.Platform), string.Empty);
        if (platform != null) {
            if (platform == StringTable5.Lookup(-843909629)) {
                return StringTable5.Lookup(-843909600);
            }
            if (platform == StringTable5.Lookup(-843909610)) {
                return StringTable5.Lookup(-843909578);
            }
            if (platform == StringTable5.Lookup(-843909605)) {
                return StringTable5.Lookup(-843909605);
            }
        }
        int platformId = ValueConverter2.ToInt32(System.Environment.OSVersion.Platform);
        if (platformId == (int)System.PlatformID.Unix || (platformId == (int)System.PlatformID.MacOSX || platformId == 128)) {
            return StringTable5.Lookup(-843909578);
        }
        return StringTable5.Lookup(-844127010);
    }
    public static int RunProcess(string fileName, ElementList3<string> arguments) {
        System.Diagnostics.Process process = ProcessLauncher.StartProcess(fileName, arguments);
        System.IO.Stream errorStream = null;
        try {
            // Creates the shared LogHandler on first use, so the output handler is never bound to
            // a null instance.
            if (LogHandler.Instance == null) {
                LogHandler.Instance = new LogHandler();
            }
            // Both handlers are attached and the process is started before BeginOutputReadLine and
            // BeginErrorReadLine, which need a running process. The parameterless WaitForExit then
            // also waits for the asynchronous output to drain. The exit code is read before the
            // finally block disposes the error stream and the process.
            process.OutputDataReceived += new System.Diagnostics.DataReceivedEventHandler(LogHandler.Instance.HandleOutput);
            errorStream = System.Console.OpenStandardError();
            IOutputSink errorSink = new StreamWriter3(errorStream);
            process.ErrorDataReceived += new System.Diagnostics.DataReceivedEventHandler(new OutputLineHandler(errorSink).HandleOutputLine);
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            process.WaitForExit();
            int exitCode = process.ExitCode;
            return exitCode;
        } finally {
            if (errorStream != null) {
                errorStream.Dispose();
            }
            process.Dispose();
        }
    }
    /// <summary>
    /// Ticks are 100-nanosecond units, so dividing by 1e7 gives seconds with a fraction: 15,000,000
    /// ticks past the epoch give 1.5.
    /// </summary>
    public static double GetUnixTimeSeconds() {
        return (System.DateTime.UtcNow.Ticks - UnixEpochTicks) / 1e+07;
    }
}
