/*
 * Platform utilities: naming the current OS from Environment.OSVersion.Platform, running an
 * external process while relaying its output and error lines, and reading the current time as
 * seconds since the Unix epoch.
 */
using System;
using System.Diagnostics;

internal sealed class PlatformHelper : ObjectBase
{
	public static readonly long UnixEpochTicks = new DateTime(1970, 1, 1).Ticks;

	protected static void Initialize(PlatformHelper A_0)
	{
	}

	public PlatformHelper()
	{
		Initialize(this);
	}

	public static string GetPlatformName()
	{
		string platform = StringConcat.gdzi(tje.evwt(Environment.OSVersion.Platform), string.Empty);
		if (platform != null)
		{
			if (platform == StringTable.bbaj(1815814995))
			{
				return StringTable.bbaj(1815814974);
			}
			if (platform == StringTable.bbaj(1815814948))
			{
				return StringTable.bbaj(1815814916);
			}
			if (platform == StringTable.bbaj(1815814955))
			{
				return StringTable.bbaj(1815814955);
			}
		}
		// Fallback on the numeric platform value: 4 and 6 are PlatformID.Unix and
		// PlatformID.MacOSX, and these and 128 give the same entry as the second string match.
		switch (StringConcat.gdys(Environment.OSVersion.Platform))
		{
		case 4:
		case 6:
		case 128:
			return StringTable.bbaj(1815814916);
		default:
			return StringTable.bbaj(1814458530);
		}
	}

	public static int RunProcess(string A_0, jdb<string> A_1)
	{
		Process process = dqr.bfag(A_0, A_1);
		System.IO.Stream errorStream = null;
		try
		{
		ttu outputHandler = ttu.eyei;
		if (outputHandler == null)
		{
			outputHandler = (ttu.eyei = new ttu());
		}
		process.OutputDataReceived += outputHandler.eyej;
		errorStream = Console.OpenStandardError();
		jlj errorWriter = new aanw(errorStream);
		process.ErrorDataReceived += new eme(errorWriter).bkis;
		// Handlers are attached before Start, and the BeginOutputReadLine and BeginErrorReadLine
		// calls can only follow Start.
		process.Start();
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
		// The parameterless WaitForExit also waits for the asynchronous output and error reads to
		// finish, so ExitCode is read after all relayed lines are handled.
		process.WaitForExit();
		int exitCode = process.ExitCode;
		return exitCode;
		}
		finally
		{
			if (errorStream != null)
			{
				errorStream.Dispose();
			}
			process.Dispose();
		}
	}

	public static double GetUnixTimeSeconds()
	{
		// Ticks are 100 ns, so there are 10,000,000 per second: 15,000,000 ticks past the epoch
		// gives 1.5.
		return (double)(DateTime.UtcNow.Ticks - UnixEpochTicks) / 10000000.0;
	}
}
