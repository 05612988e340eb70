using System.IO;

/// <summary>
/// Reads metadata for a presentation stream, then opens the presentation and adds one part per
/// slide, each carrying the slide size and the 1-based slide number. When the license check fails,
/// at most three parts are added.
/// </summary>
internal sealed class PresentationThumbnailer : SlideGeneratorBase {
    public PresentationThumbnailer() {
    }

    public FileMetadata GenerateSlideThumbnails(Stream stream, FileDescriptor descriptor) {
        int slide;
        int count;
        FileMetadata metadata = NoteLoader.aqf(stream, descriptor);
        PresentationLoader3 options = new PresentationLoader3(descriptor.GetFormat(), descriptor.GetName(), false);
        using (PresentationLoader loader = new PresentationLoader(stream, options)) {
            count = loader.document.Slides.Count;
            if (!GalnoRas.Merger.License.CheckLicense() && count > 3) {
                count = 3;
            }

            for (slide = 1; slide <= count; slide++) {
                // Every part gets the same width and height, taken from the presentation-wide
                // slide size and truncated to int.
                DocumentPart part = new DocumentPart((int)loader.document.SlideSize.Size.Width, (int)loader.document.SlideSize.Size.Height, slide);
                metadata.GetParts().Add(part);
            }
        }

        return metadata;
    }
}
