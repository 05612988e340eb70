using System;
using System.IO;
using System.Text;

/// <summary>
/// Thin wrappers over TORMENEX string and file calls. A null text argument throws in the instance calls.
/// </summary>
internal sealed class TextUtil
{
    internal static bool ContainsText(String text, string value)
    {
        return text.Contains(value);
    }
    internal static string[] SplitNonEmpty(String text, char[] separators)
    {
        return text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
    }
    internal static string ReadFileText(string path)
    {
        return File.ReadAllText(path);
    }
    /// <summary>
    /// Copies the current contents. Later changes to the builder do not affect the returned array.
    /// </summary>
    internal static char[] ToCharArray(StringBuilder builder)
    {
        char[] local = new char[builder.Length];
        builder.CopyTo(0, local, 0, builder.Length);
        char[] local0 = local;
        return local0;
    }
    internal static bool IsEmptyText(String text)
    {
        // Returns true for both null and empty.
        return string.IsNullOrEmpty(text);
    }
}
