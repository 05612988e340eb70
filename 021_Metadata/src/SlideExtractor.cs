using Aspose.Slides;
using System.Collections.Generic;

/// <summary>
/// Represents presentation document processor.
/// </summary>
internal sealed class SlideExtractor : MetadataNodeBase
{
    /// <summary>
    /// Presentation slide property factory
    /// </summary>
    private readonly SlideConverter presentationSlideFactory;

    /// <summary>
    /// Initializes a new instance of the <see cref="SlideExtractor" />.
    /// </summary>
    /// <param name="metadataStream">The metadata stream.</param>
    public SlideExtractor(PresentationDocument metadataStream)
        : base(metadataStream)
    {
        this.presentationSlideFactory = new SlideConverter();
    }

    /// <summary>
    /// Removes all hidden slides.
    /// </summary>
    public override void Execute()
    {
        // The loop runs backwards so that removing a slide does not shift the indexes of slides
        // not yet visited.
        for (int i = this.GetContainer().GetDocument().Slides.Count - 1; i >= 0; i--)
        {
            // The slide collection is fetched again on each pass because removals change it.
            var slide = this.GetContainer().GetDocument().Slides[i];

            if (slide.Hidden)
            {
                slide.Remove();
            }
        }
    }

    /// <summary>
    /// Gets slides with metadata.
    /// </summary>
    /// <returns>An array of presentation slides.</returns>
    public GalnoRas.Metadata.Formats.Document.PresentationSlide[] GetPresentationSlides()
    {
        ISlide slide;
        var presentationSlides = new List<GalnoRas.Metadata.Formats.Document.PresentationSlide>();
        foreach (var slideItem in this.GetContainer().GetDocument().Slides)
        {
            slide = slideItem;

            // Only hidden slides are converted. Visible slides are skipped here.
            if (!slide.Hidden)
            {
                continue;
            }

            // If gke fails for a slide, that slide is left out and the remaining slides are still
            // processed.
            try
            {
                presentationSlides.Add(this.presentationSlideFactory.gke(slide));
            }
            catch
            {
                // unable to create presentation slide with metadata
            }
        }

        // The method returns null, not an empty array, when no slide was converted.
        return presentationSlides.Count == 0 ? null : presentationSlides.ToArray();
    }
}
