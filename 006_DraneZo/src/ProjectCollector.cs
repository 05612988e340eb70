/*
 * Collects FontFile2 parts from files in one folder. GetParts lists the files matching each
 * pattern and CollectParts picks a loader by file extension: two extensions go through
 * CsprojLoader, one through FontArchive whose own parts are all added, and two through
 * SourceParser2. A failing file is rethrown or skipped depending on RuntimeConfig, and anything
 * reaching GetParts other than InvalidOperationFailure is wrapped in one.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ProjectCollector : IPartsProvider
{
    private string folder;
    private string[] patterns;

    public ProjectCollector(string folder, string[] patterns)
    {
        this.folder = folder;
        this.patterns = patterns;
    }

    public FontFile2[] GetParts()
    {
        try
        {
            // Results keep pattern order; a file matched by two patterns is loaded twice.
            var result = new List<FontFile2>(patterns.Length);
            foreach (var pattern in patterns)
            {
                // Directory.GetFiles with a pattern searches only the folder itself, not its
                // subfolders.
                string[] files = Directory.GetFiles(folder, pattern);
                result.AddRange(CollectParts(files));
            }
            return result.ToArray();
        }
        catch (InvalidOperationFailure)
        {
            // Already of the expected exception type, so it passes through without a second
            // wrapper.
            throw;
        }
        catch (Exception ex)
        {
            throw new InvalidOperationFailure(StringDecoder2.GetString(1580579693), ex);
        }
    }

    private FontFile2[] CollectParts(string[] files)
    {
        if (files.Length < 1)
        {
            return new FontFile2[0];
        }

        var result = new List<FontFile2>(files.Length);
        for (int i = 0; i < files.Length; i++)
        {
            try
            {
                string extension = string.Empty;
                // e.g. "a.xyz" gives dot 1 and extension "xyz"; a trailing dot gives an empty
                // extension, and with no dot at all dot is -1 and the whole path is taken.
                int dot = files[i].LastIndexOf('.');
                if (dot < files[i].Length - 1)
                {
                    extension = files[i].Substring(dot + 1, files[i].Length - dot - 1);
                }

                // Extension comparisons ignore case.
                if (string.Compare(extension, ResourceStrings.GetString2(), true) == 0 ||
                    string.Compare(extension, ResourceStrings.GetString1(), true) == 0)
                {
                    StreamSource2 source = new FileStreamSource(files[i]);
                    var loader = new CsprojLoader();
                    FontFile2 font = loader.Load(source);
                    // A null result from a loader is skipped rather than added.
                    if (font != null)
                    {
                        result.Add(font);
                    }
                }
                else if (string.Compare(extension, ResourceStrings.GetString3(), true) == 0)
                {
                    IPartsProvider archive = new FontArchive(files[i]);
                    foreach (FontFile2 font in archive.GetParts())
                    {
                        result.Add(font);
                    }
                }
                else if (string.Compare(extension, Messages.GetFooter(), true) == 0 ||
                         string.Compare(extension, Messages.GetHeader(), true) == 0)
                {
                    StreamSource2 source = new FileStreamSource(files[i]);
                    var parser = new SourceParser2();
                    FontFile2 font = parser.Load(source);
                    if (font != null)
                    {
                        result.Add(font);
                    }
                }
            }
            catch
            {
                // In IgnoreErrors mode a failing file is left out and the loop moves on; in any
                // other mode the exception reaches GetParts.
                if (RuntimeConfig.GetInstance().GetMode() != RuntimeConfig.LookupMode.IgnoreErrors)
                {
                    throw;
                }
            }
        }
        return result.ToArray();
    }
}
