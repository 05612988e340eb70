/*
 * Moves one slide of a presentation to a new position and returns the presentation saved, without
 * encryption, to a rewound memory stream in the requested format.
 */
using Aspose.Slides;
using System.IO;
#pragma warning disable 1591

// Summary:
// Represents PowerPoint document.
internal sealed class SlideReorderer : IDocumentProcessor
{
    public SlideReorderer()
    {
    }

    public Stream MovePage(Stream stream, RangeOptions options)
    {
        PresentationLoader3 loadOptions = new PresentationLoader3(options.GetFormat(), options.GetName());

        Presentation presentation = new PresentationLoader(stream, loadOptions).document;

        // GetIndex and GetCount are both 1-based: index 3 with count 1 makes the third slide the
        // first.
        ISlide slide = presentation.Slides[options.GetIndex() - 1];
        presentation.Slides.Reorder(options.GetCount() - 1, slide);

        presentation.ProtectionManager.RemoveEncryption();
        PresentationHelper.Prepare(presentation);
        // Encryption is removed again after Prepare, as the last change before saving.
        presentation.ProtectionManager.RemoveEncryption();

        Aspose.Slides.Export.SaveFormat saveFormat = FormatMapper3.GetSlidesSaveFormat(options.GetFormat());

        MemoryStream result = new MemoryStream();
        presentation.Save(result, saveFormat);
        result.Position = 0;

        return result;
    }
}
#pragma warning restore 1591
