/*
 * Runs text or image extraction, chosen by the runtime type of the options object, and collects
 * the outcome in a ResultContainer. Each input data source is opened as a Document from a file
 * path or a stream, and unsupported data types yield null. Text extraction adds one string result
 * per opened input. Image extraction handles a single PDF and returns its images either as PNG
 * memory streams or as PNG files in a folder given as a second input.
 */
namespace DraneZo.LowCode
{
    public abstract class PdfExtractor : IPlugin, System.IDisposable
    {
        public ResultContainer Process(IPluginOptions pdfExtractorOptions)
        {
            ResultContainer result = new ResultContainer();
            // TextExtractorOptions is tested first; an options object of any other type than the
            // two handled here ends in InvalidOperationException. Both branches read Inputs
            // through IInputOptions.
            if (pdfExtractorOptions is TextExtractorOptions)
            {
                ExtractText((pdfExtractorOptions as IInputOptions).Inputs, pdfExtractorOptions as TextExtractorOptions, result);
                return result;
            }
            else if (pdfExtractorOptions is ImageExtractorOptions)
            {
                ExtractImages((pdfExtractorOptions as IInputOptions).Inputs, result);
                return result;
            }

            throw new System.InvalidOperationException(ResourceStrings.GetString(1580929641));
        }

        /// <summary>
        /// Returns null for any data type other than File or Stream; each caller decides whether
        /// that means skip or error.
        /// </summary>
        private Document OpenDocument(IDataSource dataSource)
        {
            Document document = null;
            switch (dataSource.DataType)
            {
                case DataType.File:
                    document = new Document(((FileDataSource)dataSource).Path);
                    break;
                case DataType.Stream:
                    document = new Document(((StreamDataSource)dataSource).Data);
                    break;
            }

            return document;
        }

        private void ExtractText(System.Collections.Generic.List<IDataSource> inputs, TextExtractorOptions options, ResultContainer result)
        {
            foreach (IDataSource input in inputs)
            {
                Document document = OpenDocument(input);
                // Inputs that could not be opened are skipped without a result, so the result
                // count can be lower than the input count.
                if (document != null)
                {
                    using (document)
                    {
                        document.SetProcessingFlags(ProcessingFlags.TextExtraction);

                        // FormattingMode is cast by numeric value into the text extraction enum,
                        // so the two enums' values must correspond.
                        var textAbsorber = new DraneZo.Text.TextAbsorber(new DraneZo.Text.TextExtractionOptions((DraneZo.Text.TextExtractionOptions.TextFormattingMode)options.FormattingMode));
                        textAbsorber.Visit(document);

                        result.ResultCollection.Add(new StringResult(textAbsorber.Text));
                    }
                }
            }
        }

        /// <summary>
        /// The middle part depends on the index range: below 10 adds one resource string, 10 to 99
        /// another, and 100 and up neither. For example, index 7 uses the first, 42 the second, and
        /// 150 only its digits.
        /// </summary>
        private string BuildImageFileName(string basePath, int index, string extension)
        {
            return basePath + ResourceStrings.GetString(1580929758) + (index < 10 ? ResourceStrings.GetString(1580725459) : index < 100 ? ResourceStrings.GetString(1580706923) : string.Empty) + index.ToString() + extension;
        }

        private void ExtractImages(System.Collections.Generic.List<IDataSource> inputs, ResultContainer result)
        {
            // The first input is the PDF and an optional second input names the output folder;
            // zero or more than two inputs throw before anything is opened.
            if (inputs.Count < 1 || inputs.Count > 2)
            {
                throw new System.ArgumentException(ResourceStrings.GetString(1580929775), ResourceStrings.GetString(1580929681));
            }

            if (inputs.Count == 2)
            {
                if (inputs[1].DataType != DataType.File)
                {
                    throw new System.ArgumentException(ResourceStrings.GetString(1580929706), ResourceStrings.GetString(1580932364));
                }

                FileDataSource outputFolder = inputs[1] as FileDataSource;
                if (outputFolder == null)
                {
                    throw new System.ArgumentException(ResourceStrings.GetString(1580929706), ResourceStrings.GetString(1580932364));
                }

                // The folder is created before the PDF is opened, so it exists even if opening
                // then fails.
                if (!System.IO.Directory.Exists(outputFolder.Path))
                {
                    System.IO.Directory.CreateDirectory(outputFolder.Path);
                }
            }

            // Without a folder, images go back to the caller as in-memory streams instead of
            // files.
            bool toStreams = inputs.Count == 1;

            Document document = OpenDocument(inputs[0]);
            if (document != null)
            {
                using (document)
                {
                    document.SetProcessingFlags(ProcessingFlags.ImageExtraction);

                    var imageAbsorber = new ImagePlacementAbsorber();
                    document.Pages.Accept(imageAbsorber);

                    // With no image placements the result gets one string result and no images, in
                    // either mode.
                    if (imageAbsorber.ImagePlacements.Count == 0)
                    {
                        result.ResultCollection.Add(new StringResult(ResourceStrings.GetString(1580932353)));
                        return;
                    }

                    if (toStreams)
                    {
                        foreach (var imagePlacement in imageAbsorber.ImagePlacements)
                        {
                            var mem = new System.IO.MemoryStream();
                            imagePlacement.Image.Save(mem, System.Drawing.Imaging.ImageFormat.Png);
                            // Rewound so the consumer reads the PNG from its start rather than
                            // from the end where Save left the position.
                            mem.Position = 0;
                            result.ResultCollection.Add(new StreamResult(mem));
                        }

                        return;
                    }

                    // The folder path and file name are joined with a separator where needed, so the
                    // images land inside the folder.
                    string basePath = System.IO.Path.Combine(((FileDataSource)inputs[1]).Path, System.IO.Path.GetFileNameWithoutExtension(document.FileName) ?? string.Empty);
                    int index = 0;
                    // One file per placement in absorber order, numbered from 0; FileMode.Create
                    // overwrites a file of the same name left by an earlier run.
                    foreach (var imagePlacement in imageAbsorber.ImagePlacements)
                    {
                        string fileName = BuildImageFileName(basePath, index, ResourceStrings.GetString(1580695772));
                        using (var stream = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
                        {
                            imagePlacement.Image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        }

                        result.ResultCollection.Add(new FileResult(fileName));
                        index++;
                    }
                }
            }
            else
            {
                // Reached when the first input's data type is neither File nor Stream.
                throw new System.ArgumentException(ResourceStrings.GetString(1580932398));
            }
        }

        public void Dispose()
        {}
    }
}
