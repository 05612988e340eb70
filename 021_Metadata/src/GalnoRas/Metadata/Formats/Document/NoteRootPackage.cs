/*
 * Exposes metadata for a Note-format document opened from a stream. The constructor wraps the
 * stream in a DocumentLoader, builds a DocumentStatisticsProvider over that same loader, and
 * registers two delegates, one for the inspection package and one for statistics, under tag names
 * that the public getters read back with GetValue. Page sizes, inspection data and previews all
 * come from the Page child nodes of the document the loader returns.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;

namespace GalnoRas.Metadata.Formats.Document
{
    public class NoteRootPackage : RootMetadataPackage
    {
        private readonly DocumentLoader _provider;
        private readonly bool _isEncrypted;
        private readonly DocumentStatisticsProvider _documentStatisticsExtractor;

        internal NoteRootPackage(Stream stream, LoadOptions loadOptions, bool isEncrypted)
            : base(stream)
        {
            // SupportsWriting returns this flag, so writing support follows the isEncrypted
            // argument.
            _isEncrypted = isEncrypted;
            _provider = new DocumentLoader(stream, loadOptions);
            _documentStatisticsExtractor = new DocumentStatisticsProvider(_provider);

            RegisterProperty(StringTable.GetTagName(-510286046), () => LoadInspectionPackage(), true);
            RegisterProperty(StringTable.GetTagName(-510287781), () => GetDocumentStatistics(), true);
        }

        public NoteInspectionPackage InspectionPackage => GetValue(StringTable.GetTagName(-510286046)).ToClass<NoteInspectionPackage>();

        public DocumentStatistics DocumentStatistics
        {
            get
            {
                // Throws a format exception when the document is not loaded; GetDocumentStatistics
                // also yields null in that state.
                ArgumentGuard.ThrowIfFalse(IsLoaded(), ExceptionFactory2.CreateFormatException());
                return GetValue(StringTable.GetTagName(-510287781)).ToClass<DocumentStatistics>();
            }
        }

        internal override bool SupportsWriting() => _isEncrypted;

        internal override FileTypePackage CreateFileType()
        {
            var one = FileFormat.Note;
            var fileExtension = StringTable.GetTagName(-510286022);
            return new FileTypePackage(one, fileExtension, GetFileExtension());
        }

        internal override ReadOnlyList<PageInfo> GetPages()
        {
            var pages = _provider.GetDocument().GetChildNodes<Aspose.Note.Page>();
            var pageInfos = new ReadOnlyList<PageInfo>();

            for (var i = 0; i < pages.Count; i++)
            {
                var page = pages[i];
                // Page numbers are 1-based, so index 0 becomes page 1; the cast truncates sizes,
                // e.g. a width of 595.9 becomes 595.
                pageInfos.AddItem(new PageInfo((int)page.PageLayoutSize.Width, (int)page.PageLayoutSize.Height, i + 1));
            }

            return pageInfos;
        }

        internal override PagePreviewer CreatePreview(PreviewOptions previewOptions) => new NotePreview(previewOptions, _provider.GetDocument());

        private DocumentStatistics GetDocumentStatistics() => IsLoaded()
            ? _documentStatisticsExtractor.GetStatistics()
            : null;

        private NoteInspectionPackage LoadInspectionPackage()
        {
            var package = new NoteInspectionPackage();
            var pages = _provider.GetDocument().GetChildNodes<Aspose.Note.Page>();
            // The array is sized to the page count so slot i holds the data of page i; a document
            // with no pages gives an empty array.
            var notePages = new NotePage[pages.Count];

            for (int i = 0; i < pages.Count; i++)
            {
                var page = new NotePage();

                page.SetAuthor(pages[i].Author);
                page.SetTitle(pages[i].Title.TitleText.Text);
                page.SetCreationTime(pages[i].CreationTime);
                page.SetLastModificationTime(pages[i].LastModifiedTime);

                notePages[i] = page;
            }

            package.SetPages(notePages);

            return package;
        }
    }
}
