/*
 * Swaps two pages of a note document. It loads the stream using the range's format and name,
 * copies every page into a new document in order, and exchanges the pages at the range's start and
 * end positions. The result is then trimmed and written back in the same format.
 */
using System.IO;

namespace GalnoRas.Merger
{
    class PageReorderer : DocumentWriter, IStreamProcessor
    {
        public PageReorderer()
        {
        }

        public Stream Process(Stream stream, PageRange range)
        {
            LoadConfig loadConfig = new LoadConfig(range.GetFormat(), range.GetName());
            OneNoteDocument source = new OneNoteDocument(stream, loadConfig);

            var pages = ((Aspose.Note.CompositeNodeBase)source.document)
              .GetChildNodes<Aspose.Note.Page>();

            var result = new Aspose.Note.Document();

            Aspose.Note.Page target;

            foreach (var page in pages)
            {
                // Page numbers are 1-based, so start 2 and end 4 over five pages give the order 1,
                // 4, 3, 2, 5, while equal start and end leave the order unchanged; a number
                // outside 1 to the page count makes the indexer throw.
                if (page == pages[range.GetStartPage() - 1])
                {
                    target = pages[range.GetEndPage() - 1];
                }
                else if (page == pages[range.GetEndPage() - 1])
                {
                    target = pages[range.GetStartPage() - 1];
                }
                else
                {
                    target = page;
                }

                // Deep clones are appended, so the new document never takes nodes away from the
                // source.
                result.AppendChild(target.Clone(true));
            }

            DocumentWriter.TrimPages(result);

            return DocumentWriter.WriteToStream(result, range.GetFormat());
        }

    }
}
