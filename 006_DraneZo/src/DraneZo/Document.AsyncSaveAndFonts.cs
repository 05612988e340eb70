/*
 * Saves the document asynchronously, either to a path or to a stream. The path overload picks a
 * SaveFormat from the lowercased file extension. Doc and DocX are awaited. Html, Xml, Excel, Epub
 * and Pptx go to the synchronous Save. Any other extension goes to CreateLocalFileAsync. The
 * stream overload sends Pdf through SavePdfAsync, which runs PrepareOutputStream, the raw
 * document's SaveAsync and FinishOutputStream in that order. Every other format goes through
 * PipeStreamAsync, which wraps the target in a TrackingStream and dispatches to a per-format
 * exporter. Both paths end in CompleteStreamSave. Two nested helpers expose font subsetting and
 * font listing, and hold a current font configuration.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace DraneZo
{
    public sealed partial class Document : IDisposable, IMemoryReleaser, IContextStore
    {
        public async Task SaveAsync(string path, CancellationToken cancellationToken)
        {
            // Lowercasing makes the extension match case-insensitive, so upper- and lower-case
            // spellings of the same extension pick the same branch.
            string extension = Path.GetExtension(path).ToLower();
            if (extension == StringDecoder2.GetString(1580325214))
            {
                await SaveAsync(path, SaveFormat.Doc, cancellationToken).ConfigureAwait(false);
            }
            else if (extension == StringDecoder2.GetString(1580271800))
            {
                await SaveAsync(path, SaveFormat.DocX, cancellationToken).ConfigureAwait(false);
            }
            else if (extension == StringDecoder2.GetString(1580278939))
            {
                // These formats use the synchronous Save overload, so the caller's thread blocks
                // and the cancellation token is not passed on.
                Save(path, SaveFormat.Html);
            }
            else if (extension == StringDecoder2.GetString(1580669796))
            {
                Save(path, SaveFormat.Xml);
            }
            else if (extension == StringDecoder2.GetString(1581157531))
            {
                Save(path, SaveFormat.Excel);
            }
            else if (extension == StringDecoder2.GetString(1581157551))
            {
                Save(path, SaveFormat.Epub);
            }
            else if (extension == StringDecoder2.GetString(1581213848))
            {
                Save(path, SaveFormat.Pptx);
            }
            else
            {
                // Any extension not matched above ends here, and the file is written through
                // SavePdfAsync with null options.
                await CreateLocalFileAsync(path, cancellationToken).ConfigureAwait(false);
            }
        }

        async Task SavePdfAsync(Stream stream, SaveOptions saveOptions, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            Stream tempStream = PrepareOutputStream(stream, saveOptions);
            await rawDocument.SaveAsync(tempStream, saveOptions, cancellationToken).ConfigureAwait(false);
            // FinishOutputStream runs only after the raw save completes, so it receives the stream
            // PrepareOutputStream returned rather than the caller's stream.
            FinishOutputStream(tempStream);
        }

        public async Task SaveAsync(Stream pStream, SaveOptions options, CancellationToken cancellationToken)
        {
            ThrowIfDisposed();
            // The direct cast requires TeX options to be a TeXSaveOptions, otherwise an
            // InvalidCastException is thrown. The FileStream's Name gives the exporter the path of
            // the file being written.
            if (options.SaveFormat == SaveFormat.TeX && pStream is FileStream)
            {
                ((TeXSaveOptions)options).SetOutputFileName(((FileStream)pStream).Name);
            }

            if (options.SaveFormat == SaveFormat.Pdf)
            {
                await SavePdfAsync(pStream, options, cancellationToken).ConfigureAwait(false);
            }
            else
            {
                // Reassigning pStream means CompleteStreamSave gets the TrackingStream wrapper for
                // non-PDF formats, but the caller's original stream for Pdf.
                pStream = await PipeStreamAsync(pStream, options, cancellationToken).ConfigureAwait(false);
            }

            CompleteStreamSave(pStream, options);
        }

        async Task CreateLocalFileAsync(string newFile, CancellationToken cancellationToken)
        {
            ThrowIfDisposed();
            ValidateSignatureState();
            // FileMode.Create truncates an existing file at this path or creates a new one.
            using (var fileStream = new FileStream(newFile, FileMode.Create))
            {
                cancellationToken.ThrowIfCancellationRequested();

                await SavePdfAsync(fileStream, null, cancellationToken).ConfigureAwait(false);
                // The full path of the written file is kept in the password field, and the
                // reinitialisation below passes that field as its first argument.
                password = Path.GetFullPath(newFile);
            }

            // This runs after the using block has disposed the file stream. If
            // CancelCheckObjectStream returns true, the object stream is closed and memory is
            // freed. InitPerform then runs again with the stored path and the existing user
            // password, security handler and font repository.
            if (CancelCheckObjectStream())
            {
                CloseObejctStream(false);
                FreeMemory();
                InitPerform(password, userPassword, CustomSecurityHandler, fontRepository);
            }
        }

        async Task<Stream> PipeStreamAsync(Stream stream, SaveOptions saveOptions, CancellationToken cancellationToken)
        {
            long num = 0;
            if (cancellationToken.CanBeCanceled)
                cancellationToken.ThrowIfCancellationRequested();
            // When the source reader's base stream is a TrackingStream, its logical length becomes
            // the new wrapper's second constructor argument. Otherwise that argument stays 0.
            if (rawDocument.GetFileAccessor().GetReader().GetBaseStream() is TrackingStream)
                num = (rawDocument.GetFileAccessor().GetReader().GetBaseStream() as TrackingStream).GetLogicalLength();
            TrackingStream pipeStream = new TrackingStream(stream, num);
            SaveFormat saveFormat = saveOptions.SaveFormat;
            // Each case casts the options with "as", so an options object of another subtype
            // reaches the exporter as null instead of failing here. Only the SVG check uses a
            // direct cast, which throws on a mismatch.
            switch (saveFormat)
            {
                case SaveFormat.Xps:
                    XpsConverter.SaveDocument(this, pipeStream, saveOptions as XpsSaveOptions);
                    break;

                case SaveFormat.Html:
                    HtmlSaveHelper.SaveDocument(this, null, pipeStream, saveOptions as HtmlSaveOptions);
                    break;

                case SaveFormat.Xml:
                    StructTreeXmlExporter.ExportTagsToXml(this, pipeStream, saveOptions as XmlSaveOptions);
                    break;

                case SaveFormat.TeX:
                    TexExporter.Export(this, pipeStream, saveOptions as TeXSaveOptions);
                    break;

                case SaveFormat.Pptx:
                    PptxSaver.SavePresentation(this, pipeStream, saveOptions as PptxSaveOptions);
                    break;

                case SaveFormat.Svg:
                    // SVG export is refused up front when a custom embedded-image strategy is set,
                    // before anything is written to the stream.
                    if (((SvgSaveOptions)saveOptions).CustomStrategyOfEmbeddedImagesSaving != null)
                    {
                        throw new ArgumentException("Saving SVG restricted when CustomStrategyOfEmbeddedImagesSaving is provided, use style of saving with background = false and outputImagesDirectory = empty.");
                    }
                    SvgExporter.SaveSvg(this, null, pipeStream, saveOptions as SvgSaveOptions);
                    break;

                case SaveFormat.MobiXml:
                    MobiXmlWriter.Write(this, (Stream)pipeStream, saveOptions as MobiXmlSaveOptions);
                    break;

                case SaveFormat.Excel:
                    EnhancedFlowSaver.SaveExcel(this, pipeStream, saveOptions as ExcelSaveOptions);
                    break;

                case SaveFormat.Garmenix:
                    DocumentXmlSerializer.SaveDocument(this, pipeStream, saveOptions as GarmenixSaveOptions);
                    break;

                case SaveFormat.PdfXml:
                    PdfXmlConverter.SaveAsXml(this, pipeStream, saveOptions as PdfXmlSaveOptions);
                    break;

                case SaveFormat.Epub:
                    EpubConverter.SaveEpub(this, pipeStream, saveOptions as EpubSaveOptions);
                    break;

                case SaveFormat.Ps:
                case SaveFormat.Eps:
                    PostScriptConverter.SavePostScript(this, pipeStream, saveOptions as PsSaveOptions);
                    break;

                case SaveFormat.Doc:
                    // Doc is the only format whose exporter is awaited and receives the
                    // cancellation token. The others run synchronously inside this async method.
                    await WordDocumentSaver.SaveAsync(this, pipeStream, saveOptions as DocSaveOptions, cancellationToken).ConfigureAwait(false);
                    break;

                case SaveFormat.Markdown:
                    MarkdownConverter.SaveToStream(this, (Stream)pipeStream, saveOptions as MarkdownSaveOptions);
                    break;

                // DocX and every format not listed, Pdf included, throw
                // ArgumentOutOfRangeException. The stream overload sends Pdf to SavePdfAsync
                // before reaching this point.
                case SaveFormat.DocX:
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return pipeStream;
        }

        /// <summary>
        /// Html, MobiXml and Markdown are saved by path with a freshly constructed default options
        /// object. Every other format opens a file and goes through the stream-and-format overload.
        /// </summary>
        public async Task SaveAsync(string newFile, SaveFormat format, CancellationToken cancellationToken)
        {
            ThrowIfDisposed();
            if (format != SaveFormat.Html && format != SaveFormat.MobiXml
                && format != SaveFormat.Markdown)
            {
                FileStream fileStream = new FileStream(newFile, FileMode.Create);
                try
                {
                    await SaveAsync(fileStream, format, cancellationToken).ConfigureAwait(false);
                }
                finally
                {
                    // The finally block disposes the stream even when the save throws or is
                    // cancelled. Whatever was already written stays in the file.
                    fileStream.Dispose();
                }
            }
            else
            {
                // Only Html, Markdown and MobiXml can reach this switch, because of the condition
                // above.
                switch (format)
                {
                    case SaveFormat.Html:
                        await SaveAsync(newFile, new HtmlSaveOptions(), cancellationToken).ConfigureAwait(false);
                        break;

                    case SaveFormat.Markdown:
                        await SaveAsync(newFile, new MarkdownSaveOptions(), cancellationToken).ConfigureAwait(false);
                        break;

                    case SaveFormat.MobiXml:
                        await SaveAsync(newFile, new MobiXmlSaveOptions(), cancellationToken).ConfigureAwait(false);
                        break;

                    case SaveFormat.Svg:
                        await SaveAsync(newFile, new SvgSaveOptions(), cancellationToken).ConfigureAwait(false);
                        break;
                }

            }
        }

        /// <summary>
        /// Keeps a reference to the document and creates a new adapter through DocumentAccess on
        /// every call. Nothing is cached between calls.
        /// </summary>
        private sealed class FontUtilities : IDocumentFontUtilities
        {
            private Document document;

            public FontUtilities(Document document)
            {
                this.document = document;
            }

            public void SubsetFonts(FontSubsetStrategy fontSubsetStrategy)
            {
                // The subset strategy is applied to the text adapter created for this call only.
                IFontSubsetConfigurable subsetter = DocumentAccess.CreateTextAdapter(document);
                subsetter.SetSubsetStrategy(fontSubsetStrategy);
            }

            public DraneZo.Text.Font[] GetAllFonts()
            {
                return DocumentAccess.CreateFormAdapter(document).GetAllFonts();
            }
        }

        /// <summary>
        /// Holds the current FontConfig in a ContextHolder13. It starts from the provider's result
        /// when the adapter is constructed, and SetCurrentFont replaces it.
        /// </summary>
        private sealed class FontSettingsAdapter : IReaderFactory
        {
            private readonly IResultProvider3 fontSource;
            private readonly ContextHolder13 fontContainer;

            public FontSettingsAdapter()
            {
                fontSource = PdfObjectFactory.CreateResultProvider();
                fontContainer = new ContextHolder13();
                // Seeding the holder here means GetCurrentFont returns the provider's result
                // before any SetCurrentFont call.
                fontContainer.SetContext(fontSource.GetResult());
            }

            /// <summary>
            /// Returns the most recently set configuration, or the initial provider result if
            /// SetCurrentFont was never called.
            /// </summary>
            public FontConfig GetCurrentFont()
            {
                return fontContainer.GetContext();
            }

            public void SetCurrentFont(FontConfig fontConfig)
            {
                fontContainer.SetContext(fontConfig);
            }
        }
    }
}
