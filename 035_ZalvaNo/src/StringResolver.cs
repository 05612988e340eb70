// The program keeps its strings in a hidden (obfuscated) string table that is not in the repo.
// It is not decoded and no text stands in for it: every lookup fails plainly.
using System;

internal static class StringResolver
{
    internal static string GetString(int id)
    {
        throw new NotSupportedException("Hidden string " + id + " is not available: the program's string table is not part of this build.");
    }
}
