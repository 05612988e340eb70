/*
 * Extracts text or images from PDF inputs named by an options object and collects the results in a
 * ResultContainer. Process dispatches on the options type. Text options run every input through a
 * TextAbsorber and add one string per document. Image options read only the first input and either
 * return each image as a PNG stream or, when a second input names a folder, write PNG files there.
 * Input documents are opened through GetInputDocument and disposed after use, and any other option
 * type raises InvalidOperationException.
 */
using DraneZo.Text;
using System;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the PDF extractor.
    /// </summary>
    public abstract class PdfExtractor : IPlugin, IDisposable
    {
        /// <summary>
        /// Helps to invoke different plugins:
        /// <br>1. <c>DraneZo.LowCode.Text</c></br>
        /// <br>2. <c>DraneZo.LowCode.Image</c></br>
        /// <para>Text extractor plugin has next format: <see langword="string" />.</para>
        /// <para>Image extractor plugin has next format: <see langword="byte" />[].</para>
        /// <returns> as result provide <see cref="ResultContainer" /> with extract collection.</returns>
        /// </summary>
        public ResultContainer Process(IPluginOptions pdfExtractorOptions)
        {
            var container = new ResultContainer();
            if (pdfExtractorOptions is TextExtractorOptions)
            {
                TextExtractorOptions options = pdfExtractorOptions as TextExtractorOptions;
                if (options != null) ProcessTextExtraction((pdfExtractorOptions as IDataSourceHost).Inputs, options, container);
                return container;
            }
            if (pdfExtractorOptions is ImageExtractorOptions)
            {
                // Image extraction takes no settings from the options; only the input list is
                // passed on.
                ProcessImageExtraction((pdfExtractorOptions as IDataSourceHost).Inputs, container);
                return container;
            }
            throw new InvalidOperationException(StringTable2.GetString2(-1500488056));
        }

        /// <summary>
        /// Opens a Document from a file path or from a stream. Any other data type yields null,
        /// which text extraction skips and image extraction turns into an ArgumentException.
        /// </summary>
        Document GetInputDocument(IDataSource source)
        {
            Document doc = null;
            switch (source.DataType)
            {
                case DataType.File:
                    doc = new Document((source as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    doc = new Document((source as StreamDataSource).Data);
                    break;
            }
            return doc;
        }

        private void ProcessTextExtraction(System.Collections.Generic.List<IDataSource> inputs, TextExtractorOptions options, ResultContainer container)
        {
            foreach (IDataSource dataSource in inputs)
            {
                Document doc = GetInputDocument(dataSource);
                if (doc == null)
                    continue;
                using (doc)
                {
                    doc.EnforceDocumentStatistics(CacheEntry.TextExtraction);
                    // The options' formatting mode is cast numerically, so its enum values must
                    // line up with TextExtractionOptions.TextFormattingMode.
                    var textAbsorber = new TextAbsorber(new TextExtractionOptions((TextExtractionOptions.TextFormattingMode)(options.FormattingMode)));
                    textAbsorber.Visit(doc);
                    // One string result is added per opened input, in input order. Inputs that
                    // cannot be opened add nothing, so there may be fewer results than inputs.
                    container.ResultCollection.Add(new StringResult(textAbsorber.Text));
                }
            }
        }

        /// <summary>
        /// Builds the name as path, then a fixed separator, then a padding string chosen by the
        /// index's digit count, then the index and the extension. Indexes below 10 and indexes from
        /// 10 to 99 each get their own padding, while from 100 up the index is appended unpadded.
        /// </summary>
        private string GetImagePath(string path, int index, string extension)
        {
            string result = path + StringTable2.GetString2(-1500488167);
            result += index >= 10 ? (index >= 100 ? string.Empty : StringTable2.GetString2(-1499666689)) : (StringTable2.GetString2(-1499677113));
            return string.Concat(result + index.ToString(), extension);
        }

        private void ProcessImageExtraction(System.Collections.Generic.List<IDataSource> inputs, ResultContainer container)
        {
            // Input 0 is the PDF and an optional input 1 is the target folder, so only one or two
            // inputs are accepted.
            if (inputs.Count < 1 || inputs.Count > 2)
            {
                throw new ArgumentException(StringTable2.GetString2(-1500488170), StringTable2.GetString2(-1500488240));
            }
            if (inputs.Count == 2)
            {
                FileDataSource fileDataSource = null;
                // The folder must be given as a FileDataSource, so a stream here is rejected. A
                // missing directory is created before the document is opened.
                if (inputs[1].DataType == DataType.File)
                    fileDataSource = inputs[1] as FileDataSource;
                if (fileDataSource == null)
                    throw new ArgumentException(StringTable2.GetString2(-1500488243), StringTable2.GetString2(-1500488265));
                if (!System.IO.Directory.Exists(fileDataSource.Path))
                    System.IO.Directory.CreateDirectory(fileDataSource.Path);
            }
            bool extractSinglePage = (inputs.Count == 1);
            Document inputDoc = this.GetInputDocument(inputs[0]);
            if (inputDoc != null)
            {   
                // The using declaration disposes the document when the block exits, including
                // through the early returns below.
                using var d = inputDoc;
                inputDoc.EnforceDocumentStatistics(CacheEntry.ImageExtraction);
                var absorber = new ImagePlacementAbsorber();
                inputDoc.Pages.Accept(absorber);
                if (absorber.ImagePlacements.Count == 0)
                {
                    // When no image placements are found, a single string result is added instead
                    // of images, and no files or streams are produced.
                    container.ResultCollection.Add(new StringResult(StringTable2.GetString2(-1500488288)));
                    return;
                }
                if (extractSinglePage)
                {
                    foreach (var imagePlacement in absorber.ImagePlacements)
                    {
                        // Each stream is rewound to position 0 after saving so a reader gets the
                        // PNG from its start.
                        var stream = new System.IO.MemoryStream();
                        imagePlacement.Image.Save(stream, Drawing.ImageFormat.Png);
                        stream.Position = 0;
                        container.ResultCollection.Add(new StreamResult(stream));
                    }
                    return;
                }
                // A separator is added to the folder path when missing, so the files land inside it.
                var folder = (inputs[1] as FileDataSource).Path;
                if (!folder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) && !folder.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
                    folder += System.IO.Path.DirectorySeparatorChar;
                // The base of every file name is the folder plus the input document's file name
                // without its extension.
                var path = folder + System.IO.Path.GetFileNameWithoutExtension(inputDoc.FileName);
                var index = 0;
                foreach (var imagePlacement in absorber.ImagePlacements)
                {
                    // The index counts placements in absorber order from 0. FileMode.Create
                    // overwrites any existing file of the same name, and each written path is
                    // reported as a FileResult.
                    var fileName = GetImagePath(path, index, StringTable2.GetString2(-1499674040));
                    using (var fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
                        imagePlacement.Image.Save(fileStream, Drawing.ImageFormat.Png);
                    container.ResultCollection.Add(new FileResult(fileName));
                    index++;
                }
                return;
            }
            // Reached only when the first input has a data type that GetInputDocument cannot open.
            throw new ArgumentException(StringTable2.GetString2(-1500488375));
        }

        /// <summary>
        /// Cleans up all resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
