/*
 * Computes two flags once in the static constructor: whether the OS is Windows NT 6.0 or later,
 * and, only in that case, whether the process counts as running in an interactive session.
 * isInteractive stays false on older or non-NT systems and whenever the check throws.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal static class WindowsVersionCheck
{
	static WindowsVersionCheck()
	{
		OperatingSystem osVersion = Environment.OSVersion;
		WindowsVersionCheck.isVistaOrLater = (osVersion.Platform == PlatformID.Win32NT && osVersion.Version >= new Version(6, 0));
		bool flag = WindowsVersionCheck.IsWindowsVistaOrLater();
		if (flag)
		{
			try
			{
				bool flag2 = WindowsVersionCheck.CheckSession(osVersion);
				WindowsVersionCheck.isInteractive = flag2;
			}
			catch
			{
				WindowsVersionCheck.isInteractive = false;
			}
		}
	}

	public static bool IsWindowsVistaOrLater()
	{
		return WindowsVersionCheck.isVistaOrLater;
	}

	public static bool IsInteractiveSession()
	{
		return WindowsVersionCheck.isInteractive;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static bool CheckSession(OperatingSystem version)
	{
		bool flag = version.Platform == PlatformID.Win32NT;
		if (flag)
		{
			bool flag2 = version.Version < new Version(6, 2, 9200);
			if (flag2)
			{
				bool flag3 = Process.GetCurrentProcess().SessionId == 0;
				if (flag3)
				{
					return false;
				}
			}
		}
		return true;
	}

	private static readonly bool isVistaOrLater;

	private static readonly bool isInteractive;
}
