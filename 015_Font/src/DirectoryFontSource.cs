/// <summary>
/// Builds font definitions from the files directly inside one directory and picks a loader by file
/// extension. The TrueType and OpenType extensions use a definition loader. The collection
/// extension uses a collection source that can yield several definitions per file. Two further
/// extensions from MessageText use a Type1 loader. Extensions are compared case-insensitively, and
/// a file that matches none of them is skipped. A failure on one file is ignored only under
/// Tolerant strictness; under any other setting it ends the whole scan.
/// </summary>
internal sealed class DirectoryFontSource : FontSource {
    private string directory;
    public DirectoryFontSource(string directory) {
        this.directory = directory;
    }
    public Aspose.Font.Sources.FontDefinition[] GetFontDefinitions() {
        try {
            string[] files = System.IO.Directory.GetFiles(directory);
            if (files.Length < 1) {
                return new Aspose.Font.Sources.FontDefinition[0];
            }
            System.Collections.Generic.List<Aspose.Font.Sources.FontDefinition> result = new System.Collections.Generic.List<Aspose.Font.Sources.FontDefinition>(files.Length);
            for (int i = 0; i < files.Length; i++) {
                try {
                    string extension = string.Empty;
                    // With no dot, dot is -1 and the whole path is taken as the extension. A dot
                    // as the last character leaves the extension empty.
                    int dot = files[i].LastIndexOf('.');
                    if (dot < files[i].Length - 1) {
                        extension = files[i].Substring(dot + 1, files[i].Length - dot - 1);
                    }
                    if (string.Compare(extension, FontFileExtensions.GetTrueTypeExtension(), true) == 0 || string.Compare(extension, FontFileExtensions.GetOpenTypeExtension(), true) == 0) {
                        Aspose.Font.Sources.StreamSource source = new Aspose.Font.Sources.FileSystemStreamSource(files[i]);
                        FontDefinitionLoader loader = new FontDefinitionLoader();
                        Aspose.Font.Sources.FontDefinition definition = loader.Load(source);
                        // A loader that returns null adds nothing, so the result can hold fewer
                        // entries than there are files.
                        if (definition != null) {
                            result.Add(definition);
                        }
                    } else if (string.Compare(extension, FontFileExtensions.GetCollectionExtension(), true) == 0) {
                        foreach (Aspose.Font.Sources.FontDefinition definition in ((FontSource)new Aspose.Font.Ttf.TtcFontSource(files[i])).GetFontDefinitions()) {
                            result.Add(definition);
                        }
                    } else if (string.Compare(extension, MessageText.GetFooterText(), true) == 0 || string.Compare(extension, MessageText.GetHeaderText(), true) == 0) {
                        Aspose.Font.Sources.StreamSource source = new Aspose.Font.Sources.FileSystemStreamSource(files[i]);
                        Type1FontLoader loader = new Type1FontLoader();
                        Aspose.Font.Sources.FontDefinition definition = loader.LoadFontDefinition(source);
                        if (definition != null) {
                            result.Add(definition);
                        }
                    }
                } catch {
                    // Under Tolerant strictness a bad file is skipped and the loop goes on.
                    // Otherwise the error is rethrown to the outer handlers below.
                    if (Aspose.Font.FontEnvironment.Current.Strictness != Aspose.Font.FontEnvironment.ParsingStrictness.Tolerant) {
                        throw;
                    }
                }
            }
            return result.ToArray();
        } catch (Aspose.Font.Exceptions.FontException) {
            throw;
        } catch (System.Exception ex) {
            throw new Aspose.Font.Exceptions.FontException(StringDecoder.GetString(1905224315), ex);
        }
    }
}
