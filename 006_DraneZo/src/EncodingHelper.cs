using System.Text;

/// <summary>
/// Provides access to text encodings.
/// </summary>
internal static class EncodingHelper
{
    /// <summary>
    /// Gets the default byte encoding.
    /// </summary>
    /// <returns>Default byte encoding.</returns>
    public static Encoding GetDefaultEncoding()
    {
        // On .NET Framework this is the system's ANSI code page, so the result can differ between
        // machines.
        return Encoding.Default;
    }

    /// <summary>
    /// Gets encoding by encoding string name.
    /// </summary>
    /// <param name="encoding">Encoding string name.</param>
    /// <returns>Encoding of given string.</returns>
    public static Encoding GetEncoding(string encoding)
    {
        // Throws rather than returning null for an unknown name; the code page overload does the
        // same.
        return Encoding.GetEncoding(encoding);
    }

    /// <summary>
    /// Gets encoding by code page number.
    /// </summary>
    /// <param name="encoding">Code page number.</param>
    /// <returns>Encoding of given code page.</returns>
    public static Encoding GetEncoding(int encoding)
    {
        return Encoding.GetEncoding(encoding);
    }
}
