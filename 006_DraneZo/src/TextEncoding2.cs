/*
 * Resolves values from a static table either by name or by index.
 */
using System;


internal sealed class TextEncoding2 : NamedIndex
{
    private static string[] names;
    private static PropertyId[] ids;
    public static TextEncoding2 Utf8;
    public static TextEncoding2 Unicode;
    public static TextEncoding2 Ansi;
    private static TextEncoding2[] values;
    /// <summary>
    /// Compares names case-insensitively by lowercasing both sides and returns the first match; an
    /// unknown name throws ArgumentException.
    /// </summary>
    public static TextEncoding2 Parse(string a)
    {
        for (int i = 0; i < TextEncoding2.values.Length; i++)
        {
            if (TextEncoding2.values[i].GetName().ToLower() == a.ToLower())
            {
                return TextEncoding2.values[i];
            }
        }
        throw new ArgumentException("Unknown Compression Type: " + a);
    }

    /// <summary>
    /// Matches against GetIndex() and returns the first value found; an index that no value has
    /// throws ArgumentException.
    /// </summary>
    public static TextEncoding2 Parse(int a)
    {
        for (int i = 0; i < TextEncoding2.values.Length; i++)
        {
            if (TextEncoding2.values[i].GetIndex() == a)
            {
                return TextEncoding2.values[i];
            }
        }
        throw new ArgumentException("Unknown Compression Type: " + a.ToString());
    }

    public override string ToString()
    {
        return this.GetName();
    }
}
