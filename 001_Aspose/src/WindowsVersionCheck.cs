/*
 * Computes two flags once, in the static constructor. The first says whether the OS is Windows NT
 * at version 6.0 or later; the second result of a process check is computed only when the first
 * flag is true. Both flags are cached in readonly fields, so later calls just return them.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal static class WindowsVersionCheck
{
	public static bool IsUsable()
	{
		return WindowsVersionCheck.isUsable;
	}

	public static bool IsSessionSafe()
	{
		return WindowsVersionCheck.isSessionSafe;
	}

	static WindowsVersionCheck()
	{
		OperatingSystem osversion = Environment.OSVersion;
		WindowsVersionCheck.isUsable = (osversion.Platform == PlatformID.Win32NT && osversion.Version >= new Version(6, 0));
		if (WindowsVersionCheck.IsUsable())
		{
			try
			{
				// When IsUsable is false this step is skipped, and isSessionSafe keeps its default
				// of false.
				WindowsVersionCheck.isSessionSafe = WindowsVersionCheck.ComputeSessionSafe(osversion);
			}
			catch
			{
				// Any exception from the session check, including one from querying the current
				// process, makes the flag false instead of failing type initialization.
				WindowsVersionCheck.isSessionSafe = false;
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static bool ComputeSessionSafe(OperatingSystem system)
	{
		// The result is true on version 6.2.9200 or later, or when the process is not in session
		// 0; for example, version 6.1 in session 0 gives false.
		return system.Platform != PlatformID.Win32NT || system.Version >= new Version(6, 2, 9200) || Process.GetCurrentProcess().SessionId != 0;
	}

	private static readonly bool isUsable;

	private static readonly bool isSessionSafe;
}
