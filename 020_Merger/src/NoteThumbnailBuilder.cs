/*
 * Builds file metadata for a OneNote document that lists one part per page, giving each part the
 * page's layout size and a 1-based page number.
 */
using System;
using System.IO;
using System.Collections.Generic;

internal sealed class NoteThumbnailBuilder : SlideGeneratorBase
{
    public NoteThumbnailBuilder()
    {
    }

    public FileMetadata CreateThumbnails(System.IO.Stream source, FileDescriptor descriptor)
    {
        int index;
        int count;
        FileMetadata metadata = NoteLoader.CreateMetadata(source, descriptor);
        LoadConfig config = new LoadConfig(descriptor.GetFormat(), descriptor.GetName(), false);
        OneNoteDocument document = new OneNoteDocument(source, config);
        try
        {
            List<Aspose.Note.Page> pages = document.document.GetChildNodes<Aspose.Note.Page>();
            count = pages.Count;
            // Without a valid license, only the first three pages are listed.
            if (!GalnoRas.Merger.License.CheckLicense() && count > 3)
            {
                count = 3;
            }

            for (index = 0; index < count; index++)
            {
                System.Drawing.SizeF size = pages[index].PageLayoutSize;
                // Width and height are truncated to int, so 595.9 becomes 595. The third argument
                // numbers pages from 1.
                DocumentPart part = new DocumentPart((int) size.Width, (int) size.Height, index + 1);
                metadata.GetParts().Add(part);
            }
        }
        finally
        {
            ((IDisposable) document).Dispose();
        }

        return metadata;
    }
}
