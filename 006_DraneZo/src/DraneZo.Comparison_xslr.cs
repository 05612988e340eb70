using System;
using System.IO;
using DraneZo.Text;

static class FileHelpers
{
    /// <summary>
    /// Checks if a file is a PDFs file.
    /// </summary>
    /// <param name="path">File path.</param>
    internal static bool IsPdfFile(string path)
    {
        return string.Equals(Path.GetExtension(path), ".pdf", StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Gets the unique name of the output page.
    /// </summary>
    /// <param name="outputDirectory">Output directory.</param>
    /// <param name="name">Output page name.</param>
    /// <returns>The unique file name.</returns>
    internal static string GetUniqueFileName(string outputDirectory, string name)
    {
        string path = Path.Combine(outputDirectory, name);
        var index = 1;

        // The loop keeps renaming until no file exists at the path, so the returned path is free
        // at the time of the check.
        while (File.Exists(path))
        {
            // A name already shaped like "base-N.ext" has its number bumped to N+1, so
            // "page-1.pdf" becomes "page-2.pdf" rather than "page-1-1.pdf".
            var matcher = RegexManager.FindMatch(name, @"^(?<filename>.+)-(?<index>\d+)\.(?<ext>.+)$");
            int parsed;

            if (matcher.Success && int.TryParse(matcher.Groups["index"].Value, out parsed) && parsed < int.MaxValue)
            {
                var filename = matcher.Groups["filename"].Value;
                // A digit run too large for an int is handled by the other branch.
                index = parsed + 1;
                var ext = matcher.Groups["ext"].Value;
                name = string.Format("{0}-{1}.{2}", filename, index, ext);
            }
            else
            {
                // Other names get "-1" appended, so "page.pdf" becomes "page-1.pdf". A name
                // without an extension ends in a bare dot, as in "page-1.".
                name = string.Format("{0}-{1}.{2}", Path.GetFileNameWithoutExtension(name), index, Path.GetExtension(name).TrimStart('.'));
            }

            path = Path.Combine(outputDirectory, name);
        }

        return path;
    }
}
