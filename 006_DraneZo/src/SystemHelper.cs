/*
 * Offers process-wide helpers: a platform name, running an external process while streaming its
 * output, and the current Unix time in seconds.
 */
using System;
using System.Diagnostics;
using System.IO;

internal sealed class SystemHelper : FileHelperBase {
    public SystemHelper() {
        Initialize(this);
    }

    /// <summary>
    /// Ticks of 1970-01-01 midnight, which GetUnixTimeSeconds subtracts from UTC now.
    /// </summary>
    public static readonly long UnixEpochTicks = new DateTime(1970, 1, 1).Ticks;

    protected static void Initialize(SystemHelper helper) {
    }

    public static string GetPlatformName() {
        // A match on the converted platform name wins. Only when none of the three names match
        // does the numeric id below decide.
        string platform = Converter3.gmkv(ObjectUnwrap.ffis(Environment.OSVersion.Platform), string.Empty);
        if (platform != null) {
            if (platform == StringTable2.GetString2(2120968135)) {
                return StringTable2.GetString2(2120967722);
            }
            if (platform == StringTable2.GetString2(2120967732)) {
                return StringTable2.GetString2(2120967700);
            }
            if (platform == StringTable2.GetString2(2120967743)) {
                return StringTable2.GetString2(2120967743);
            }
        }

        int platformId = Converter3.gmkf(Environment.OSVersion.Platform);
        // Ids 4, 6 and 128 share one result, and every other id gets the default name.
        switch (platformId) {
            case 4:
            case 6:
            case 128:
                return StringTable2.GetString2(2120967700);
            default:
                return StringTable2.GetString2(2121683790);
        }
    }

    public static int RunProcess(string command, ArgumentList<string> arguments) {
        Process process = ProcessFactory.dlsf(command, arguments);
        Stream errorStream = null;
        try {
            if (OutputHandler.eefy == null) {
                OutputHandler.eefy = new OutputHandler();
            }
            // The output handler is created lazily and shared by all calls, so every process's
            // standard output goes to the same handler.
            process.OutputDataReceived += new DataReceivedEventHandler(OutputHandler.eefy.eefz);
            errorStream = Console.OpenStandardError();
            process.ErrorDataReceived += new LineHandler(new ErrorWriter(errorStream)).gsig;
            process.Start();
            // Async line reading may start only after Start. WaitForExit with no timeout blocks
            // until the process ends and its redirected output has been read.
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

    public static double GetUnixTimeSeconds() {
        // Ten million ticks make one second, so a difference of 15,000,000 ticks gives 1.5.
        return (DateTime.UtcNow.Ticks - UnixEpochTicks) / 10000000.0;
    }
}
