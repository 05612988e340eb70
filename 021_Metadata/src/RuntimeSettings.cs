/*
 * Runs LicenseClient calls against an embedded resource stream and keeps a few static values for
 * the rest of the program.
 */
using System;
using System.IO;

internal sealed class RuntimeSettings
{
    /// <summary>
    /// ThreadStatic gives each thread its own copy, starting at 0, while the other three fields are
    /// shared by all threads with no locking.
    /// </summary>
    [ThreadStatic]
    private static int threadValue;
    private static int sharedValue;
    private static bool isEnabled;
    private static bool isDebugMode;

    /// <summary>
    /// Runs once, on first use of the type, before any other static member here returns.
    /// </summary>
    static RuntimeSettings()
    {
        LicenseClient client = ResourceStreams.CreateAccessor();
        Stream stream = ResourceStreams.GetResourceStream();
        client.Execute(stream, "NJrq(M29H7", null);
    }

    internal static void Initialize()
    {
        LicenseClient client = ResourceStreams.CreateAccessor();
        Stream stream = ResourceStreams.GetResourceStream();
        client.Execute(stream, "NJrpdM25Mr", null);
    }

    /// <summary>
    /// Each call gets a fresh accessor and stream, and the result of Evaluate is cast to int.
    /// </summary>
    internal static int GetStatus() => 
        ((int) ResourceStreams.CreateAccessor().Evaluate(ResourceStreams.GetResourceStream(), "NJrqQM25Mr", null));

    internal static int GetThreadValue() => 
        threadValue;

    internal static void SetThreadValue(int a)
    {
        threadValue = a;
    }

    internal static int GetSharedValue() => 
        sharedValue;

    internal static void SetSharedValue(int a)
    {
        sharedValue = a;
    }

    internal static bool GetIsEnabled() => 
        isEnabled;

    internal static void SetIsEnabled(bool a)
    {
        isEnabled = a;
    }

    internal static bool GetIsDebugMode() => 
        isDebugMode;

    internal static void SetIsDebugMode(bool a)
    {
        isDebugMode = a;
    }
}
