/*
 * Lists cached page files found under RootDirectory() combined with SubDirectory(), matching a
 * given prefix. Each name is returned with its extension stripped and one marker character turned
 * into a dot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

internal sealed partial class FileCache : License2
{
    internal IEnumerable<string> GetPageFileNames(string prefix)
    {
        var root = Path.Combine(RootDirectory(), SubDirectory());
        // A missing cache folder gives an empty sequence rather than an error. Because this is an
        // iterator, the check runs only when enumeration starts.
        if (!Directory.Exists(root))
        {
            yield break;
        }

        var files = Directory.GetFiles(root, string.Concat(prefix, ResourceStrings.bap(-1934656616)));
        for (var i = 0; i < files.Length; i++)
        {
            var filePath = files[i];
            var nameWithoutExtension = Path.GetFileNameWithoutExtension(filePath);
            // Only the last match counts, and only its first character is replaced.
            var lastIndexOf = nameWithoutExtension.LastIndexOf(ResourceStrings.bap(-1934668356), StringComparison.InvariantCultureIgnoreCase);
            var builder = new System.Text.StringBuilder(nameWithoutExtension);
            builder[lastIndexOf] = '.';
            var extensionWithoutDot = builder.ToString();
            yield return extensionWithoutDot;
        }
    }
}
