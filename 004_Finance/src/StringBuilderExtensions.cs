/*
 * Appends text from index start onward: ("abcdef", 2) appends "cdef".
 */
using System.Text;

internal static class StringBuilderExtensions
{
    internal static StringBuilder AppendTail(StringBuilder builder, string text, int start)
    {
        return builder.Append(text, start, text.Length - start);
    }
}
