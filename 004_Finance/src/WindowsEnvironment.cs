/*
 * The static constructor checks the system once: is it Windows NT at version 6.0 or later? Only
 * then does it test whether the process runs outside session 0 or on version 6.2.9200 or later.
 * Both flags stay false otherwise, or when that test throws.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal static class WindowsEnvironment
{
	private static readonly bool isModernWindows;

	private static readonly bool hasUserSession;

	static WindowsEnvironment()
	{
		OperatingSystem system = Environment.OSVersion;
		WindowsEnvironment.isModernWindows = (system.Platform == PlatformID.Win32NT && system.Version >= new Version(6, 0));
		if (WindowsEnvironment.IsModernWindows())
		{
			try
			{
				WindowsEnvironment.hasUserSession = WindowsEnvironment.CheckUserSession(system);
			}
			catch
			{
				WindowsEnvironment.hasUserSession = false;
			}
		}
	}

	public static bool IsModernWindows()
	{
		return WindowsEnvironment.isModernWindows;
	}

	public static bool HasUserSession()
	{
		return WindowsEnvironment.hasUserSession;
	}

	/// <summary>
	/// NoInlining keeps the Process call in its own method, so a failure resolving it surfaces at
	/// the call inside the try.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static bool CheckUserSession(OperatingSystem system)
	{
		if (system.Platform == PlatformID.Win32NT && system.Version < new Version(6, 2, 9200) && Process.GetCurrentProcess().SessionId == 0)
		{
			return false;
		}
		return true;
	}
}
