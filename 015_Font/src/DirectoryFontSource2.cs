/*
 * Collects font definitions from the files in one folder that match each search pattern, and picks
 * a loader by file extension: the single-font loader, the collection source that yields several
 * fonts, or the Type1 loader. Files with any other extension are skipped. An error on one file is
 * ignored only in Tolerant strictness; otherwise it propagates. Any error that is not a
 * FontException is wrapped in a FontException at the top level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Font.Exceptions;
using Aspose.Font.Sources;
using Aspose.Font.Ttf;

internal sealed class DirectoryFontSource2 : FontSource
{
    private string folderPath;
    private string[] searchPatterns;

    public DirectoryFontSource2(string folder, string[] patterns)
    {
        this.folderPath = folder;
        this.searchPatterns = patterns;
    }

    public FontDefinition[] GetFontDefinitions()
    {
        try
        {
            List<FontDefinition> fontDefinitions = new List<FontDefinition>(this.searchPatterns.Length);

            foreach (string pattern in this.searchPatterns)
            {
                // Only the folder itself is searched, not its subfolders. A file that matches
                // several patterns is listed once per pattern, so its definitions are added more
                // than once.
                string[] files = Directory.GetFiles(this.folderPath, pattern);
                fontDefinitions.AddRange(LoadFontDefinitions(files));
            }
            return fontDefinitions.ToArray();
        }
        catch (FontException)
        {
            // A FontException is rethrown unchanged, so it is not wrapped a second time.
            throw;
        }
        catch (Exception e)
        {
            // Other failures, such as a missing folder or an I/O error, are wrapped with the
            // original kept as the inner exception.
            throw new FontException(StringDecoder.GetString(1905224315), e);
        }
    }

    private FontDefinition[] LoadFontDefinitions(string[] files)
    {
        if (files.Length < 1)
        {
            // When no file matched, the result is an empty array.
            return new FontDefinition[0];
        }
        int dotIndex = 0;
        List<FontDefinition> fontDefinitions = new List<FontDefinition>(files.Length);
        for (int i = 0; i < files.Length; i++)
        {
            try
            {
                string emptyExtension = string.Empty;
                // The extension is the text after the last dot. With no dot, LastIndexOf returns
                // -1 and the whole path becomes the "extension", which matches none of the groups,
                // so the file is skipped. A trailing dot gives an empty extension.
                dotIndex = files[i].LastIndexOf('.');
                string extension;
                if (dotIndex < files[i].Length - 1)
                {
                    extension = files[i].Substring(dotIndex + 1, files[i].Length - dotIndex - 1);
                }
                else
                {
                    extension = emptyExtension;
                }
                // All extension checks ignore case and use the current culture.
                if (string.Compare(extension, FontFileExtensions.GetPrimaryExtension(), true) == 0 || string.Compare(extension, FontFileExtensions.GetSecondaryExtension(), true) == 0)
                {
                    StreamSource streamSource = new FileSystemStreamSource(files[i]);
                    FontDefinitionLoader definitionLoader = new FontDefinitionLoader();
                    FontDefinition fontDefinition = definitionLoader.Load(streamSource);
                    // A null definition means the loader could not read the file; that file adds
                    // nothing to the result.
                    if (fontDefinition != null)
                    {
                        fontDefinitions.Add(fontDefinition);
                    }
                }
                else if (string.Compare(extension, FontFileExtensions.GetCollectionExtension(), true) == 0)
                {
                    // A collection file adds every definition its source returns.
                    foreach (FontDefinition fontDefinition in ((FontSource)new TtcFontSource(files[i])).GetFontDefinitions())
                    {
                        fontDefinitions.Add(fontDefinition);
                    }
                }
                else if (string.Compare(extension, MessageText.GetFooterText(), true) == 0 || string.Compare(extension, MessageText.GetHeaderText(), true) == 0)
                {
                    StreamSource streamSource = new FileSystemStreamSource(files[i]);
                    Type1FontLoader type1Loader = new Type1FontLoader();
                    FontDefinition fontDefinition = type1Loader.LoadFontDefinition(streamSource);
                    if (fontDefinition != null)
                    {
                        fontDefinitions.Add(fontDefinition);
                    }
                }
            }
            catch
            {
                // In Tolerant mode the failing file is skipped and the loop moves on to the next
                // file. Any other strictness rethrows, and the error then reaches the outer
                // handler.
                if (Aspose.Font.FontEnvironment.Current.Strictness != Aspose.Font.FontEnvironment.ParsingStrictness.Tolerant)
                {
                    throw;
                }
            }
        }
        return fontDefinitions.ToArray();
    }
}
