/// <summary>
/// Turns a conversion request into output entries by opening PDF documents from its listener
/// sources and extracting either their text or their images. Build checks the conversion type: oz
/// goes to ExtractText, lsg goes to ExtractImages, and any other kind throws. Both paths open
/// sources through OpenDocument, which handles only file and stream targets, and both add their
/// results to the OutputFileList that Build returns. Dispose holds no resources and does nothing.
/// </summary>
internal abstract class PdfExtractor : IPathBuilder5, System.IDisposable {
    /// <summary>
    /// The oz check comes first, so a conversion that matches both types is treated as text
    /// extraction.
    /// </summary>
    public OutputFileList Build(ConversionBase conversion) {
        OutputFileList result = new OutputFileList();
        oz textConversion = conversion as oz;
        if (textConversion != null) {
            ExtractText((conversion as IItemCollection4).GetListeners(), textConversion, result);
            return result;
        }
        if (conversion is lsg) {
            ExtractImages((conversion as IItemCollection4).GetListeners(), result);
            return result;
        }
        throw new System.InvalidOperationException(StringTable.bjbg(390541588));
    }
    /// <summary>
    /// Returns null for any target other than File or Stream. ExtractText skips such sources, while
    /// ExtractImages throws.
    /// </summary>
    private DraneZo.Document OpenDocument(IResultProvider2 source) {
        DraneZo.Document document = null;
        LogTarget kind = source.GetResult();
        if (kind == LogTarget.File) {
            document = new DraneZo.Document((source as FileLogger).dhyq());
        } else if (kind == LogTarget.Stream) {
            document = new DraneZo.Document((source as StreamLogger).grxp());
        }
        return document;
    }
    /// <summary>
    /// Each source that opens yields one text entry, in source order, and each document is disposed
    /// after its text is read.
    /// </summary>
    private void ExtractText(System.Collections.Generic.List<IResultProvider2> sources, oz options, OutputFileList result) {
        foreach (IResultProvider2 source in sources) {
            DraneZo.Document document = OpenDocument(source);
            if (document == null) {
                continue;
            }
            using (document) {
                document.gwaz(HashAlgorithmKind2.TextExtraction);
                // The formatting mode is the integer from options.aeqh() cast directly to the
                // enum, so its values must match the enum's members.
                DraneZo.Text.TextAbsorber absorber = new DraneZo.Text.TextAbsorber(new DraneZo.Text.TextExtractionOptions((DraneZo.Text.TextExtractionOptions.TextFormattingMode)options.aeqh()));
                absorber.Visit(document);
                result.ebyp().Add((ContentSource)new eom(absorber.Text));
            }
        }
    }
    /// <summary>
    /// Joins the prefix, a fixed separator, a padding string, the index and the extension. Index 5
    /// takes the first padding string, 42 takes the second, and 150 takes none.
    /// </summary>
    private string BuildImagePath(string prefix, int index, string extension) {
        string path = prefix + StringTable.bjbg(390541703);
        string padding;
        if (index < 10) {
            padding = StringTable.bjbg(391533237);
        } else if (index < 100) {
            padding = StringTable.bjbg(391525026);
        } else {
            padding = string.Empty;
        }
        return path + padding + index.ToString() + extension;
    }
    private void ExtractImages(System.Collections.Generic.List<IResultProvider2> sources, OutputFileList result) {
        // One source writes images to streams, and two sources write files into the folder named
        // by the second source, which must be a File target. Any other count throws.
        if (sources.Count < 1 || sources.Count > 2) {
            throw new System.ArgumentException(StringTable.bjbg(390541718), StringTable.bjbg(390541788));
        }
        if (sources.Count == 2) {
            FileLogger outputFolder = sources[1].GetResult() == LogTarget.File ? sources[1] as FileLogger : null;
            if (outputFolder == null) {
                throw new System.ArgumentException(StringTable.bjbg(390541803), StringTable.bjbg(390541361));
            }
            // The folder is created before the document is opened, so it remains even if opening
            // fails.
            if (!System.IO.Directory.Exists(outputFolder.dhyq())) {
                System.IO.Directory.CreateDirectory(outputFolder.dhyq());
            }
        }
        bool toStreams = sources.Count == 1;
        DraneZo.Document document = OpenDocument(sources[0]);
        if (document != null) {
            using (document) {
                document.gwaz(HashAlgorithmKind2.ImageExtraction);
                DraneZo.ImagePlacementAbsorber absorber = new DraneZo.ImagePlacementAbsorber();
                document.Pages.Accept(absorber);
                // A document with no images gives one text entry from the string table instead of
                // image entries.
                if (absorber.ImagePlacements.Count == 0) {
                    result.ebyp().Add((ContentSource)new eom(StringTable.bjbg(390541388)));
                    return;
                }
                if (toStreams) {
                    foreach (DraneZo.ImagePlacement placement in absorber.ImagePlacements) {
                        // The position is reset after saving so that readers of the stream start
                        // at the first byte. The streams are handed to the result without being
                        // disposed.
                        System.IO.MemoryStream stream = new System.IO.MemoryStream();
                        placement.Image.Save((System.IO.Stream)stream, DraneZo.Drawing.ImageFormat.Png);
                        stream.Position = 0;
                        result.ebyp().Add((ContentSource)new fjr(stream));
                    }
                    return;
                }
                // The folder path and the file name are joined as path components.
                string prefix = System.IO.Path.Combine((sources[1] as FileLogger).dhyq(), System.IO.Path.GetFileNameWithoutExtension(document.FileName) ?? string.Empty);
                int index = 0;
                foreach (DraneZo.ImagePlacement placement in absorber.ImagePlacements) {
                    string path = BuildImagePath(prefix, index, StringTable.bjbg(391521952));
                    // FileMode.Create overwrites any file already at the path, so a later run
                    // replaces earlier images.
                    using (System.IO.FileStream file = new System.IO.FileStream(path, System.IO.FileMode.Create)) {
                        placement.Image.Save((System.IO.Stream)file, DraneZo.Drawing.ImageFormat.Png);
                    }
                    result.ebyp().Add((ContentSource)new FileSource(path));
                    index++;
                }
                return;
            }
        }
        // This is reached only when the first source is neither a file nor a stream target, since
        // every other path returns or throws earlier.
        throw new System.ArgumentException(StringTable.bjbg(390541399));
    }
    public void Dispose() {
    }
}
