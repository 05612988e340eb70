/*
 * Keeps static state: a count of 26 and one shared 32-char buffer.
 */
using GalnoRas.Editor;

internal static class CharBuffers
{
    private static readonly int letterCount = 26;
    private static readonly char[] buffer = new char[32];
}
