/*
 * Exports one slide on its own and translates presentation load options into Aspose.Slides layout
 * settings. ExportSingleSlide builds a fresh presentation holding only the chosen slide, with that
 * slide's layout master copied across. It hands the presentation to the caller's writer delegate
 * and then disposes it.
 */
using System.Collections.Generic;
using System.IO;
using Aspose.Slides;
using Aspose.Slides.Export;
using GalnoRas.Conversion.Options.Load;

internal static class SlideExporter
{
    public static void ExportSingleSlide(IDocument document, Stream stream, int slideNumber, PresentationWriter save)
    {
        // The cast throws InvalidCastException if the document is not a
        // ProtectedPresentationLoader.
        var presentationEx = (ProtectedPresentationLoader)document;
        using (var presentationWithNote = DocumentLoader2.CreatePresentation())
        {
            // A new presentation starts with a blank slide; removing it leaves only the cloned
            // slide in the output.
            presentationWithNote.Slides.RemoveAt(0);

            // slideNumber is 1-based, so slide 3 reads index 2.
            var currentSlide = presentationEx.GetDocument().Slides[slideNumber - 1];

            var originalSlideLayoutMaster = currentSlide.LayoutSlide.MasterSlide;
            // The master is cloned first so the slide can be added against a master that exists in
            // the new presentation.
            var sourceSlideLayout = presentationWithNote.Masters.AddClone(originalSlideLayoutMaster);
            presentationWithNote.Slides.AddClone(currentSlide, sourceSlideLayout, true);

            // The writer runs before the using block disposes the presentation, so it must finish
            // writing within the call.
            save(stream, presentationWithNote);
        }
    }

    public static NotesCommentsLayoutingOptions BuildNotesCommentsOptions(PresentationLoadOptions loadOptions)
    {
        var pptLoadOptionsCommentPositions = new Dictionary<PresentationCommentsPosition, CommentsPositions>
        {
            { PresentationCommentsPosition.Bottom, CommentsPositions.Bottom },
            { PresentationCommentsPosition.Right, CommentsPositions.Right }
        };

        var notesPositions = new Dictionary<PresentationNotesPosition, NotesPositions>
        {
            { PresentationNotesPosition.BottomFull, NotesPositions.BottomFull },
            { PresentationNotesPosition.BottomTruncated, NotesPositions.BottomTruncated },
            { PresentationNotesPosition.None, NotesPositions.None },
        };

        // Any CommentsPosition other than Bottom or Right falls back to the default of the target
        // enum. Any NotesPosition outside the three mapped values does the same.
        return new NotesCommentsLayoutingOptions
        {
            CommentsPosition = pptLoadOptionsCommentPositions.ContainsKey(loadOptions.CommentsPosition) ? pptLoadOptionsCommentPositions[loadOptions.CommentsPosition] : default,
            NotesPosition = notesPositions.ContainsKey(loadOptions.NotesPosition) ? notesPositions[loadOptions.NotesPosition] : default
        };
    }

    public delegate void PresentationWriter(Stream stream, Presentation presentation);
}
