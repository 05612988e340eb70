/*
 * Reads an environment variable as a boolean flag; an unset variable counts as false, and so does
 * any value bool.TryParse rejects.
 */
using System;

internal static class EnvFlags
{
	public static bool GetEnvironmentFlag(string envVariable)
	{
		string environmentVariable = Environment.GetEnvironmentVariable(envVariable);
		if (environmentVariable == null)
		{
			environmentVariable = bool.FalseString;
		}
		bool flag = false;
		return bool.TryParse(environmentVariable, out flag) & flag;
	}
}
