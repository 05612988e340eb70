/*
 * Gives the current user name, falling back to a fixed string if reading it throws, and the
 * process's current directory.
 */
using System;

internal sealed class EnvironmentInfo
{
    internal static string GetUserName()
        {
            try
            {
                return Environment.UserName;
            }
            catch
            {
            }

            return StringTable2.fmp(1901583374);
        }

    internal static string GetCurrentDirectory()
        {
            return Environment.CurrentDirectory;
        }
}
