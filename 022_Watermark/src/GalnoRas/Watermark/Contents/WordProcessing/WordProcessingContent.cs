/*
 * Loads a word-processing document through ZenbeMex and exposes its sections as the container that
 * watermark operations target. The constructor reads the source stream with the detected load
 * format, passing the password only for encrypted input. It then derives a save format from the
 * loaded document and, for encrypted input, rebuilds password-bearing save options so the output
 * stays encrypted. Watermark requests are routed by option type to the whole document, one
 * section, or headers and footers, and each route ends in the shared processor with a
 * WatermarkItemList. Saving uses _saveOptions when Encrypt or the stream save's shape check has
 * set them, and otherwise writes the plain save format.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ZenbeMex;
using ZenbeMex.Fonts;
using ZenbeMex.Saving;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Options;
using GalnoRas.Watermark.Options.WordProcessing;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;
using Color = System.Drawing.Color;
using FileType = GalnoRas.Watermark.Common.FileType;
using LoadOptions = ZenbeMex.Loading.LoadOptions;
using SaveOptions = GalnoRas.Watermark.Options.SaveOptions;
using Section = ZenbeMex.Section;

namespace GalnoRas.Watermark.Contents.WordProcessing
{
    /// <summary>
    /// Represents Word Processing document content.
    /// </summary>
    public partial class WordProcessingContent : Content, IDocumentProtector
    {
        /// <summary>
        /// Numeric ZenbeMex SaveFormat taken from the format the document was loaded in; it is
        /// cast back to SaveFormat wherever it is used.
        /// </summary>
        private readonly int _saveFormat;
        /// <summary>
        /// Layout flags for document-level watermark jobs, set once in the constructor to
        /// word-processing and page based; header/footer jobs pass null instead.
        /// </summary>
        private readonly LayoutState _layoutState;
        private readonly FileType _fileType;
        /// <summary>
        /// Whether the source was encrypted; it is reported in document info and makes the
        /// constructor call Encrypt with the load password.
        /// </summary>
        private readonly bool _isProtected;
        /// <summary>
        /// Null means save with the plain _saveFormat. Encrypt sets options carrying a password,
        /// the stream save's shape check sets options without one, and Decrypt clears them.
        /// </summary>
        private ZenbeMex.Saving.SaveOptions _saveOptions;
        private WordProcessingSectionCollection _sections;
        private Document _wordDocument;

        internal WordProcessingContent(StreamHolder streamer, ContentContext2 storage, FileFormatInfo fileFormatInfo,
            WordProcessingLoadOptions loadOptions, WatermarkerSettings watermarkerSettings)
            : base(streamer, storage, loadOptions, watermarkerSettings)
        {
            LayoutState layoutState = new LayoutState();
            layoutState.SetIsWordProcessing(true);
            layoutState.SetIsPageBased(true);
            _layoutState = layoutState;

            _fileType = WordProcessingFormatHolder.ToFileType(fileFormatInfo.LoadFormat);
            _isProtected = fileFormatInfo.IsEncrypted;

            // The detected load format is set explicitly on the ZenbeMex load options.
            LoadOptions words_loadOptions = new LoadOptions
            {
                LoadFormat = fileFormatInfo.LoadFormat
            };

            if (fileFormatInfo.IsEncrypted)
            {
                // The load password is copied only for encrypted input; for other files it is not
                // read.
                words_loadOptions.Password = loadOptions.Password;
            }

            SetDocument(LoadWordDocument(words_loadOptions));
            // The save format comes from the document's OriginalLoadFormat, so a document loaded
            // as Docx is written back as Docx unless save options say otherwise.
            _saveFormat = (int)FileFormatUtil.LoadFormatToSaveFormat(GetDocument().OriginalLoadFormat);

            if (_isProtected)
            {
                // Encrypt reads _saveFormat, so it must run after that field is assigned. For a
                // format with no protected options it throws from the constructor.
                Encrypt(loadOptions.Password);
            }
            // SetContainer reads the Sections property, which returns _sections, so SetSections
            // has to come first.
            SetSections(new WordProcessingSectionCollection(this, GetDocument().Sections, storage));

            SetContainer(Sections);
        }

        /// <summary>
        /// Gets the sections collection of document.
        /// </summary>
        public WordProcessingSectionCollection Sections
        {
            get { return _sections; }
        }

        internal void SetSections(WordProcessingSectionCollection c)
        {
            _sections = c;
        }

        /// <summary>
        /// Gets the number of pages in the document.
        /// </summary>
        public int PageCount
        {
            // Each read asks the loaded Document, and GetDocumentInfoInternal reads it on every
            // loop pass.
            get { return GetDocument().PageCount; }
        }

        internal Document GetDocument()
        {
            return _wordDocument;
        }

        private void SetDocument(Document document)
        {
            _wordDocument = document;
        }

        /// <summary>
        /// Encrypts document with password.
        /// </summary>
        /// <param name="password">Password for document protection.</param>
        public void Encrypt(string password)
        {
            // A null or empty password is rejected before the format lookup.
            ArgumentChecker.NotNullOrEmpty(nameof(password), password);

            SaveFormat saveFormat = (SaveFormat) _saveFormat;
            ZenbeMex.Saving.SaveOptions saveOptions = CreateProtectedSaveOptions(saveFormat, password);
            // Null means the format is outside the Doc/Dot and OOXML families. The format is
            // logged and the exception thrown, leaving any earlier _saveOptions in place.
            if (saveOptions == null)
            {
                var s_exception = new EncryptionIsNotSupportedException();
                GetSettings2().LogError(s_exception, "Protection this document type with password is not supported [{0}].", new object[] { saveFormat });
                throw s_exception;
            }
            _saveOptions = saveOptions;
        }

        /// <summary>
        /// Replaces _saveOptions with password-free options; for non-OOXML formats the result, and
        /// so _saveOptions, is null.
        /// </summary>
        private void CreateSaveOptions()
        {
            ZenbeMex.Saving.SaveOptions saveOptions = CreateSaveOptions((SaveFormat) _saveFormat);
            _saveOptions = saveOptions;
        }

        /// <summary>
        /// Decrypts document.
        /// </summary>
        public void Decrypt()
        {
            // Only the stored save options are dropped, so the next save uses the plain format
            // with no password.
            _saveOptions = null;
        }

        internal override AddWatermarkResult AddWatermarkInternal(Watermark watermark)
        {
            // Passes no effects or settings, so the factory's defaults decide placement.
            return AddWatermark(watermark, null, null);
        }

        internal void AddWatermarkToPage(Watermark watermark, int pageNumber)
        {
            // Restricts the watermark to a single page; the item list is built straight from these
            // settings instead of through WatermarkJobFactory.
            WordProcessingShapeSettings settings = new WordProcessingShapeSettings
            {
                PageNumbers = new[] { pageNumber }
            };
            WatermarkItemList items = new WatermarkItemList(new DimensionValidatorBase[] { settings });
            GetProcessor().AddWatermark(this, watermark, items);
        }

        internal AddWatermarkResult AddWatermark(Watermark watermark, IWordProcessingWatermarkEffects effects,
            WordProcessingShapeSettings settings)
        {
            // The factory combines the watermark, settings and effects with the document-level
            // _layoutState.
            WatermarkItemList items = WatermarkJobFactory.Create(watermark, settings, effects, _layoutState, this);
            return GetProcessor().AddWatermark(this, watermark, items);
        }

        /// <summary>
        /// Protects a document with a password.
        /// Specific <see cref="WordProcessingProtectionType"/> sets the protection level for a document.
        /// </summary>
        /// <param name="protectionType">The protection level.</param>
        /// <param name="password">Protection password.</param>
        public void Protect(WordProcessingProtectionType protectionType, string password)
        {
            ArgumentChecker.NotNullOrEmpty(nameof(password), password);

            // The enum cast maps by numeric value, so each WordProcessingProtectionType value
            // becomes the ProtectionType with the same number.
            GetDocument().Protect((ProtectionType) protectionType, password);
        }

        /// <summary>
        /// Removes the protection from the document.
        /// </summary>
        public void Unprotect()
        {
            GetDocument().Unprotect();
        }

        internal override void Save3(string outputPath)
        {
            Save2(outputPath, new WordProcessingSaveOptions());
        }

        internal override void Save2(string outputPath, SaveOptions saveOptions)
        {
            // With no stored options the document is saved in its original format; stored options
            // carry the format and any password themselves.
            if (_saveOptions == null)
            {
                GetDocument().Save(outputPath, (SaveFormat) _saveFormat);
                return;
            }

            GetDocument().Save(outputPath, _saveOptions);
        }

        internal override void Save5(Stream outputStream)
        {
            Save4(outputStream, new WordProcessingSaveOptions());
        }

        internal override void Save4(Stream outputStream, SaveOptions saveOptions)
        {
            ArgumentChecker.NotNull(nameof(outputStream), outputStream);

            // Collects every Shape node in the document, nested ones included, for the filter
            // check below.
            NodeCollection shapes = GetDocument().GetChildNodes(NodeType.Shape, true);
            // If no save options are set and any shape matches the node filter, the save options
            // are rebuilt without a password. Options set by Encrypt are kept. For non-OOXML
            // formats the rebuilt options are null, so the save falls back to the plain format.
            if (_saveOptions == null && shapes.Any(NodeFilterCache.Instance.IsMatch))
            {
                CreateSaveOptions();
            }

            if (_saveOptions == null)
            {
                GetDocument().Save(outputStream, (SaveFormat) _saveFormat);
            }
            else
            {
                GetDocument().Save(outputStream, _saveOptions);
            }
        }
        
        /// <summary>
        /// Chooses a route by the runtime type of options. An options value of null, or of any
        /// other type, falls through to the plain whole-document watermark.
        /// </summary>
        internal override AddWatermarkResult AddWatermark(Watermark watermark, GalnoRas.Watermark.Options.WatermarkOptions options)
        {
            if (watermark is TextWatermark)
            {
                TextWatermark textWatermark = (TextWatermark) watermark;
                // When the text font names a folder, the shared default font settings are replaced
                // with system fonts plus that folder, before any watermark is added.
                if (!String.IsNullOrWhiteSpace(textWatermark.Font.FolderPath))
                    FontSettings.DefaultInstance.SetFontsSources(new FontSourceBase[]
                    {
                        new SystemFontSource(),
                        new FolderFontSource(textWatermark.Font.FolderPath, true)
                    });
            }

            // Stays default only if the header/footer loop below finds no sections.
            AddWatermarkResult result = default(AddWatermarkResult);

            if (options is WordProcessingWatermarkPagesOptions)
            {
                WordProcessingWatermarkPagesOptions pagesOptions = (WordProcessingWatermarkPagesOptions) options;

                WordProcessingShapeSettings settings = new WordProcessingShapeSettings
                {
                    PageNumbers = pagesOptions.PageNumbers,
                    IsLocked = pagesOptions.IsLocked,
                    LockType = pagesOptions.LockType,
                    Password = pagesOptions.Password,
                    Name = pagesOptions.Name,
                    AlternativeText = pagesOptions.AlternativeText,
                };
                // An empty page list on a watermark with no pages setup becomes null, the same
                // value the section and header/footer routes pass.
                if (settings.PageNumbers != null && settings.PageNumbers.Length == 0 &&
                    !watermark.PagesSetup.Specified)
                    settings.PageNumbers = null;
                result = AddWatermark(watermark, pagesOptions.Effects, settings);
            }
            else if (options is WordProcessingWatermarkSectionOptions)
            {
                WordProcessingWatermarkSectionOptions sectionOptions = (WordProcessingWatermarkSectionOptions) options;

                WordProcessingShapeSettings settings = new WordProcessingShapeSettings
                {
                    PageNumbers = null,
                    IsLocked = sectionOptions.IsLocked,
                    LockType = sectionOptions.LockType,
                    Password = sectionOptions.Password,
                    Name = sectionOptions.Name,
                    AlternativeText = sectionOptions.AlternativeText,
                };
                // SectionIndex -1 means the whole document; any other value indexes Sections
                // directly.
                if (sectionOptions.SectionIndex == -1)
                {
                    result = AddWatermark(watermark, sectionOptions.Effects, settings);
                }
                else
                {
                    result = Sections[sectionOptions.SectionIndex].AddWatermark(watermark, settings, null);
                }
            }
            else if (options is WordProcessingWatermarkHeaderFooterOptions)
            {
                WordProcessingWatermarkHeaderFooterOptions headerFooterOptions =
                    (WordProcessingWatermarkHeaderFooterOptions) options;

                WordProcessingShapeSettings settings = new WordProcessingShapeSettings
                {
                    PageNumbers = null,
                    IsLocked = headerFooterOptions.IsLocked,
                    LockType = headerFooterOptions.LockType,
                    Password = headerFooterOptions.Password,
                    Name = headerFooterOptions.Name,
                    AlternativeText = headerFooterOptions.AlternativeText,
                };
                if (headerFooterOptions.SectionIndex == -1)
                {
                    // With SectionIndex -1 the same header/footer type is watermarked in every
                    // section, and result keeps only the last section's result.
                    foreach (WordProcessingSection section in Sections)
                        result = section.HeadersFooters[headerFooterOptions.HeaderFooterType]
                            .AddWatermark(watermark, headerFooterOptions.Effects, settings);
                }
                else
                {
                    result = Sections[headerFooterOptions.SectionIndex]
                        .HeadersFooters[headerFooterOptions.HeaderFooterType]
                        .AddWatermark(watermark, headerFooterOptions.Effects, settings);
                }
            }
            else
            {
                result = AddWatermarkInternal(watermark);
            }

            return result;
        }

        internal override void Rasterize(PreviewOptions options)
        {
            new PreviewRenderer(options, GetDocument()).Render();
        }

        internal override IDocumentInfo GetDocumentInfoInternal()
        {
            try
            {
                // Page numbers in PageInfo are 1-based while GetPageInfo takes 0-based indices;
                // for 3 pages, indices 0..2 produce pages 1..3.
                var pageList = new List<PageInfo>(PageCount);
                for (int i = 0; i < PageCount; i++)
                {
                    SizeF sizeF = GetDocument().GetPageInfo(i)
                        .SizeInPoints;
                    pageList.Add(new PageInfo(i + 1, sizeF.Width, sizeF.Height));
                }

                return new DocumentInfo(_fileType, _isProtected, PageCount, GetSource().GetSize(), pageList);
            }
            catch
            {
                // Any exception while reading the layout or source size yields DocumentInfo.Empty
                // instead of propagating.
                return DocumentInfo.Empty;
            }
        }

        internal override FileType GetFileType()
        {
            return _fileType;
        }

        internal override void OnPrepare()
        {
            // A document with no sections is left unchanged.
            if (Sections.Count <= 0) return;
            Random random = new Random();
            // Next(0, 2) returns 0 or 1, so each branch is taken about half the time.
            if (random.Next(0, 2) > 0)
            {
                Section section = Sections[0].GetNativeSection();
                // The body must exist before the paragraph is inserted into it.
                CreateBodyIfNecessary(section);
                Paragraph paragraph = CreateParagraph("Document is incorrect.");
                // The paragraph is placed before the first node of the body, or appended when the
                // body is empty, so it always ends up first.
                if (section.Body.HasChildNodes)
                    section.Body.InsertBefore(
                        paragraph,
                        section.Body.FirstChild);
                else
                    section.Body.AppendChild(paragraph);
            }
            else
                AddWatermarkInternal(ContentWatermarkRegistry.CreateWatermark());
        }

        private static ZenbeMex.Saving.SaveOptions CreateProtectedSaveOptions(SaveFormat saveFormat, string password)
        {
            ArgumentChecker.NotNullOrEmpty(nameof(password), password);

            // Doc and Dot get binary-format options with the password; the OOXML family gets
            // strict-compliance options with the password; every other format yields null, which
            // Encrypt treats as unsupported.
            switch (saveFormat)
            {
                case SaveFormat.Doc:
                case SaveFormat.Dot:
                    return new DocSaveOptions(saveFormat)
                    {
                        Password = password
                    };
                case SaveFormat.Docx:
                case SaveFormat.Dotx:
                case SaveFormat.Docm:
                case SaveFormat.Dotm:
                case SaveFormat.FlatOpc:
                    return new OoxmlSaveOptions(saveFormat)
                    {
                        Password = password,
                        Compliance = OoxmlCompliance.Iso29500_2008_Strict
                    };
            }
            return null;
        }

        /// <summary>
        /// Covers the same OOXML formats as the protected variant but sets no password; Doc, Dot
        /// and all others return null and are saved in the plain format.
        /// </summary>
        private static ZenbeMex.Saving.SaveOptions CreateSaveOptions(SaveFormat saveFormat)
        {
            switch (saveFormat)
            {
                case SaveFormat.Docx:
                case SaveFormat.Dotx:
                case SaveFormat.Docm:
                case SaveFormat.Dotm:
                case SaveFormat.FlatOpc:
                    return new OoxmlSaveOptions(saveFormat)
                    {
                        Compliance = OoxmlCompliance.Iso29500_2008_Strict
                    };
            }
            return null;
        }

        private Paragraph CreateParagraph(string text)
        {
            // Builds a one-run paragraph owned by this document, in bold 10-point red Arial.
            Paragraph paragraphIncorrect = new Paragraph(GetDocument());
            Run runIncorrect = new Run(GetDocument(), text);
            runIncorrect.Font.Color = Color.Red;
            runIncorrect.Font.Size = 10;
            runIncorrect.Font.Name = "Arial";
            runIncorrect.Font.Bold = true;
            paragraphIncorrect.AppendChild(runIncorrect);

            return paragraphIncorrect;
        }

        private void CreateBodyIfNecessary(Section section)
        {
            if (section.Body == null)
                section.AppendChild(new Body(GetDocument()));
        }

        private Document LoadWordDocument(LoadOptions loadOptions)
        {
            // Reads the source stream with the given load options and the watermarker settings.
            return LongArrayTypeCache.LoadDocument(GetSource().GetStream(), loadOptions, GetSettings2());
        }

        private sealed partial class NodeFilterCache
        {
            /// <summary>
            /// Single shared filter instance whose IsMatch the stream save uses to test shapes.
            /// </summary>
            public static readonly NodeFilterCache Instance = new NodeFilterCache();
        }
    }
}
