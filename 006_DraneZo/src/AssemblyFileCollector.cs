/*
 * Gathers font files from one directory. Each stored search pattern is matched against the
 * directory's top level, and each matching file goes to a loader chosen by its extension: the
 * glyph parser, the archive provider or the name loader. Results from all patterns are
 * concatenated, so a file matched by two patterns is loaded twice. Under the tolerant error mode a
 * single file's failure may be skipped. Any other failure leaves the public LoadFonts as a
 * FatalException.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class AssemblyFileCollector : IChildNodeProvider
{
    private string directory;
    private string[] patterns;

    public AssemblyFileCollector(string a, string[] b)
    {
        directory = a;
        patterns = b;
    }

    public FontFile3[] LoadFonts()
    {
        // A FatalException passes through unchanged. Any other exception, such as a missing
        // directory or a rethrown per-file failure, is wrapped in a FatalException, so callers see
        // a single exception type.
        try
        {
            List<FontFile3> fonts = new List<FontFile3>(patterns.Length);
            string[] searchPatterns = patterns;
            foreach (var pattern in searchPatterns)
            {
                string[] files = Directory.GetFiles(directory, pattern);
                fonts.AddRange(LoadFonts(files));
            }

            return fonts.ToArray();
        }
        catch (FatalException)
        {
            throw;
        }
        catch (Exception exception)
        {
            throw new FatalException(StringTable5.Lookup(-844882628), exception);
        }
    }

    /// <summary>
    /// Returns an empty array when there are no files. Files whose extension matches none of the
    /// known ones are skipped silently.
    /// </summary>
    private FontFile3[] LoadFonts(string[] a)
    {
        if (a.Length < 1)
        {
            return new FontFile3[0];
        }

        int dotIndex = 0;
        string extension;
        List<FontFile3> fonts = new List<FontFile3>(a.Length);
        for (int i = 0; i < a.Length; i++)
        {
            try
            {
                // The extension is the text after the last dot. For "x.abc" the dot is at 1 and
                // Length - 1 is 4, giving "abc". A name ending in a dot gets an empty extension. A
                // name with no dot gives dotIndex -1, so the whole path is taken as the extension.
                if ((dotIndex = a[i].LastIndexOf('.')) < a[i].Length - 1)
                {
                    extension = a[i].Substring(dotIndex + 1, a[i].Length - dotIndex - 1);
                }
                else
                {
                    extension = string.Empty;
                }

                // All extension comparisons ignore case.
                if (string.Compare(extension, GlyphKeyFactory.GetPrimaryExtension(), true) == 0 ||
                    string.Compare(extension, GlyphKeyFactory.GetSecondaryExtension(), true) == 0)
                {
                    IDataSource2 source = new FileSource(a[i]);
                    GlyphParser parser = new GlyphParser();
                    FontFile3 font = parser.Transform(source);

                    if (font != null)
                    {
                        fonts.Add(font);
                    }
                }
                else if (string.Compare(extension, GlyphKeyFactory.GetArchiveExtension(), true) ==
                         0)
                {
                    // An archive can yield many fonts, and all of them are added.
                    IChildNodeProvider archive = new ArchiveProvider(a[i]);
                    FontFile3[] loadedFonts = archive.LoadFonts();
                    foreach (var font in loadedFonts)
                    {
                        fonts.Add(font);
                    }
                }
                else if (string.Compare(extension, MessageStrings.GetSecondLabel(), true) == 0 ||
                         string.Compare(extension, MessageStrings.GetFirstLabel(), true) == 0)
                {
                    IDataSource2 source = new FileSource(a[i]);
                    FontNameLoader loader = new FontNameLoader();
                    FontFile3 font = loader.Transform(source);
                    if (font != null)
                    {
                        fonts.Add(font);
                    }
                }
            }
            #pragma warning disable
            catch
            {
                // Under the tolerant mode the failing file is dropped and the loop moves on. In
                // any other mode the exception is rethrown and aborts the whole load.
                if (ErrorContext.GetCurrent().GetMode() != ErrorContext.ErrorMode.Tolerant)
                {
                    throw;
                }
            }
#pragma warning restore
        }

        return fonts.ToArray();
    }
}
