/*
 * Sorts file paths into two fixed, case-insensitive sets of extensions and checks that a message
 * is not blank. The static constructor fills both sets once, before any lookup. Each lookup reads
 * only the last extension of a path, so a null path, a path with no extension, or a name ending in
 * a period gives false.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal static class FileExtensionChecker
{
    private static readonly HashSet<string> firstExtensions;

    private static readonly HashSet<string> secondExtensions;

    /// <summary>
    /// Both sets use StringComparer.OrdinalIgnoreCase, so entries and lookups that differ only in
    /// letter case match, and an entry added twice is kept once.
    /// </summary>
    static FileExtensionChecker()
    {
        HashSet<string> hashSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        hashSet.Add(StringDecoder2.GetString(1580325931));
        hashSet.Add(StringDecoder2.GetString(1581213945));
        hashSet.Add(StringDecoder2.GetString(1580326815));
        hashSet.Add(StringDecoder2.GetString(1580325214));
        hashSet.Add(StringDecoder2.GetString(1580271800));
        hashSet.Add(StringDecoder2.GetString(1580278939));
        hashSet.Add(StringDecoder2.GetString(1580278057));
        hashSet.Add(StringDecoder2.GetString(1581213939));
        hashSet.Add(StringDecoder2.GetString(1580367821));
        hashSet.Add(StringDecoder2.GetString(1580280408));
        hashSet.Add(StringDecoder2.GetString(1581213831));
        hashSet.Add(StringDecoder2.GetString(1581213848));
        hashSet.Add(StringDecoder2.GetString(1580283056));
        hashSet.Add(StringDecoder2.GetString(1581213868));
        hashSet.Add(StringDecoder2.GetString(1580285925));
        hashSet.Add(StringDecoder2.GetString(1580285691));
        hashSet.Add(StringDecoder2.GetString(1580484249));
        hashSet.Add(StringDecoder2.GetString(1580278263));
        hashSet.Add(StringDecoder2.GetString(1580282683));
        hashSet.Add(StringDecoder2.GetString(1581213862));
        firstExtensions = hashSet;
        HashSet<string> hashSet2 = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        hashSet2.Add(StringDecoder2.GetString(1580695761));
        hashSet2.Add(StringDecoder2.GetString(1580671414));
        hashSet2.Add(StringDecoder2.GetString(1580695772));
        hashSet2.Add(StringDecoder2.GetString(1580695807));
        hashSet2.Add(StringDecoder2.GetString(1580284565));
        secondExtensions = hashSet2;
    }

    internal static bool IsInFirstSet(string path)
    {
        // Path.GetExtension returns the last extension with its leading period, so "a.tar.GZ"
        // gives ".GZ", which would match an entry ".gz" because the comparer ignores case.
        string extension = System.IO.Path.GetExtension(path);

        return !string.IsNullOrEmpty(extension) && firstExtensions.Contains(extension);
    }

    internal static bool IsInSecondSet(string path)
    {
        string extension = System.IO.Path.GetExtension(path);

        return !string.IsNullOrEmpty(extension) && secondExtensions.Contains(extension);
    }

    /// <summary>
    /// Throws AIClientException, with humanMessage passed through TextFormatter5.FormatQuoted, when
    /// systemMessage is null, empty or only whitespace; humanMessage is used only for that error
    /// text and is not checked itself.
    /// </summary>
    internal static void ValidateNotBlank(string systemMessage, string humanMessage)
    {
        if (string.IsNullOrWhiteSpace(systemMessage))
        {
            throw new DraneZo.AI.AIClientException(TextFormatter5.FormatQuoted(humanMessage));
        }
    }
}
