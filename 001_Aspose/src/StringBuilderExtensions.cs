/*
 * Appends value minus its first firstLength characters, so "abcdef" with firstLength 2 appends
 * "cdef"; a firstLength outside 0 to value.Length throws.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Text;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
internal static class StringBuilderExtensions
{
    internal static StringBuilder AppendTail(this StringBuilder sb, string value, int firstLength)
    {
        return sb.Append(value, firstLength, value.Length - firstLength);
    }
}
