using System.Runtime.InteropServices;
using System.Text;

[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal static class StringBuilderExtensions
{
    /// <summary>
    /// Appends the part of the string that starts at the specified index.
    /// </summary>
    internal static StringBuilder AppendFrom(StringBuilder builder, string value, int startIndex)
    {
        return builder.Append(value, startIndex, value.Length - startIndex);
    }
}
