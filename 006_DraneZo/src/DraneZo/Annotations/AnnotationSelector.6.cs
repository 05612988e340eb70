using System.Collections.Generic;

namespace DraneZo.Annotations;

/// <summary>
/// Provides a visitor implementation that collects visited annotations
/// whose kind matches the annotation given at construction.
/// </summary>
public sealed class AnnotationSelector : IAnnotationVisitor
{
    /// <summary>
    /// The list keeps visit order and accepts duplicates, so an annotation visited twice is added
    /// twice. Selected hands out this same instance rather than a copy, so a change made through
    /// either name shows in both. Nothing in this class ever clears the list, so a selector reused
    /// across several walks accumulates the results of all of them.
    /// </summary>
    internal List<Annotation> SelectedAnnotations;

    /// <summary>
    /// Only the runtime type of the sample is read; its contents are never looked at. Because "is"
    /// also accepts derived types, a sample whose type derives from one of the visited types passes
    /// that type's check as well.
    /// </summary>
    private readonly Annotation sample;

    /// <summary>
    /// Initializes a new instance of the <see cref="AnnotationSelector"/> class.
    /// </summary>
    public AnnotationSelector()
    {
        // Here the sample stays null. "null is T" is false for every T, so no Visit call adds
        // anything and Selected always stays empty.
        SelectedAnnotations = new List<Annotation>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AnnotationSelector"/> class.
    /// </summary>
    /// <param name="annotation">The annotation.</param>
    public AnnotationSelector(Annotation annotation)
    {
        SelectedAnnotations = new List<Annotation>();
        // A null annotation passed here behaves like the parameterless constructor: nothing is
        // ever selected.
        sample = annotation;
    }

    /// <summary>
    /// Gets the IList of selected annotations.
    /// </summary>
    public IList<Annotation> Selected => SelectedAnnotations;

    /// <summary>
    /// Visits the specified <see cref="T:DraneZo.Annotations.LinkAnnotation" /> object.
    /// </summary>
    /// <param name="link">The link annotation.</param>
    public void Visit(LinkAnnotation link)
    {
        // The visited object itself is never type-tested here. Which overload gets invoked decides
        // its kind, and the sample's type decides whether that kind is wanted. Every method below
        // repeats this check with its own type.
        if (sample is LinkAnnotation)
        {
            // Adds through Selected, which returns the same list as SelectedAnnotations. A null
            // argument becomes a null entry, since List<T> accepts null for reference types.
            Selected.Add(link);
        }
    }

    /// <summary>
    /// Visits the specified <see cref="T:DraneZo.Annotations.FileAttachmentAnnotation" /> object.
    /// </summary>
    /// <param name="attachment">The file attachment annotation.</param>
    public void Visit(FileAttachmentAnnotation attachment)
    {
        if (sample is FileAttachmentAnnotation)
        {
            Selected.Add(attachment);
        }
    }

    /// <summary>
    /// Visits the specified <see cref="T:DraneZo.Annotations.TextAnnotation" /> object.
    /// </summary>
    /// <param name="text">The text annotation.</param>
    public void Visit(TextAnnotation text)
    {
        if (sample is TextAnnotation)
        {
            Selected.Add(text);
        }
    }

    /// <summary>
    /// Visits the specified <see cref="T:DraneZo.Annotations.RedactionAnnotation" /> object.
    /// </summary>
    /// <param name="redact">The redact annotation.</param>
    public void Visit(RedactionAnnotation redact)
    {
        if (sample is RedactionAnnotation)
        {
            Selected.Add(redact);
        }
    }

    /// <summary>
    /// Visits the specified <see cref="T:DraneZo.Annotations.FreeTextAnnotation" /> object.
    /// </summary>
    /// <param name="freetext">The free text annotation.</param>
    public void Visit(FreeTextAnnotation freetext)
    {
        if (sample is FreeTextAnnotation)
        {
            Selected.Add(freetext);
        }
    }

    /// <summary>
    /// Visits the specified <see cref="T:DraneZo.Annotations.HighlightAnnotation" /> object.
    /// </summary>
    /// <param name="highlight">The highlight annotation.</param>
    public void Visit(HighlightAnnotation highlight)
    {
        if (sample is HighlightAnnotation)
        {
            Selected.Add(highlight);
        }
    }

    /// <summary>
    /// Visits the specified <see cref="T:DraneZo.Annotations.UnderlineAnnotation" /> object.
    /// </summary>
    /// <param name="underline">The underline annotation.</param>
    public void Visit(UnderlineAnnotation underline)
    {
        if (sample is UnderlineAnnotation)
        {
            Selected.Add(underline);
        }
    }

    /// <summary>
    /// Visits the specified <see cref="T:DraneZo.Annotations.StrikeOutAnnotation" /> object.
    /// </summary>
    /// <param name="strikeOut">The strikeout annotation.</param>
    public void Visit(StrikeOutAnnotation strikeOut)
    {
        if (sample is StrikeOutAnnotation)
        {
            Selected.Add(strikeOut);
        }
    }

    /// <summary>
    /// Visits the specified <see cref="T:DraneZo.Annotations.SquigglyAnnotation" /> object.
    /// </summary>
    /// <param name="squiggly">The squiggly annotation.</param>
    public void Visit(SquigglyAnnotation squiggly)
    {
        if (sample is SquigglyAnnotation)
        {
            Selected.Add(squiggly);
        }
    }

    /// <summary>
    /// Visits the specified <see cref="T:DraneZo.Annotations.PopupAnnotation" /> object.
    /// </summary>
    /// <param name="popup">The popup element.</param>
    public void Visit(PopupAnnotation popup)
    {
        if (sample is PopupAnnotation)
        {
            Selected.Add(popup);
        }
    }

    /// <summary>
    /// Visits the specified line.
    /// </summary>
    /// <param name="line">The line annotation.</param>
    public void Visit(LineAnnotation line)
    {
        if (sample is LineAnnotation)
        {
            Selected.Add(line);
        }
    }

    /// <summary>
    /// Visits the specified circle annotation.
    /// </summary>
    /// <param name="circle">The circle annotation.</param>
    public void Visit(CircleAnnotation circle)
    {
        if (sample is CircleAnnotation)
        {
            Selected.Add(circle);
        }
    }

    /// <summary>
    /// Visits the specified square annotation.
    /// </summary>
    /// <param name="square">The square annotation.</param>
    public void Visit(SquareAnnotation square)
    {
        if (sample is SquareAnnotation)
        {
            Selected.Add(square);
        }
    }

    /// <summary>
    /// Visits the specified ink annotation.
    /// </summary>
    /// <param name="ink">The ink annotation.</param>
    public void Visit(InkAnnotation ink)
    {
        if (sample is InkAnnotation)
        {
            Selected.Add(ink);
        }
    }

    /// <summary>
    /// Visits the specified polyline annotation.
    /// </summary>
    /// <param name="polyline">The polyline annotation.</param>
    public void Visit(PolylineAnnotation polyline)
    {
        if (sample is PolylineAnnotation)
        {
            Selected.Add(polyline);
        }
    }

    /// <summary>
    /// Visits the specified polygon annotation.
    /// </summary>
    /// <param name="polygon">The polygon annotation.</param>
    public void Visit(PolygonAnnotation polygon)
    {
        if (sample is PolygonAnnotation)
        {
            Selected.Add(polygon);
        }
    }

    /// <summary>
    /// Visits the specified caret annotation.
    /// </summary>
    /// <param name="caret">The caret annotation.</param>
    public void Visit(CaretAnnotation caret)
    {
        if (sample is CaretAnnotation)
        {
            Selected.Add(caret);
        }
    }

    /// <summary>
    /// Visits the specified stamp.
    /// </summary>
    /// <param name="stamp">The stamp annotation.</param>
    public void Visit(StampAnnotation stamp)
    {
        if (sample is StampAnnotation)
        {
            Selected.Add(stamp);
        }
    }

    /// <summary>
    /// Visits the specified widget.
    /// </summary>
    /// <param name="widget">The widget annotation.</param>
    public void Visit(WidgetAnnotation widget)
    {
        if (sample is WidgetAnnotation)
        {
            Selected.Add(widget);
        }
    }

    /// <summary>
    /// Visits the specified watermark.
    /// </summary>
    /// <param name="watermark">The watermark annotation.</param>
    public void Visit(WatermarkAnnotation watermark)
    {
        if (sample is WatermarkAnnotation)
        {
            Selected.Add(watermark);
        }
    }

    /// <summary>
    /// Visits the specified movie.
    /// </summary>
    /// <param name="movie">The movie annotation.</param>
    public void Visit(MovieAnnotation movie)
    {
        if (sample is MovieAnnotation)
        {
            Selected.Add(movie);
        }
    }

    /// <summary>
    /// Visits the specified RichMedia.
    /// </summary>
    /// <param name="richMedia">The media annotation.</param>
    public void Visit(RichMediaAnnotation richMedia)
    {
        if (sample is RichMediaAnnotation)
        {
            Selected.Add(richMedia);
        }
    }

    /// <summary>
    /// Visits the specified Screen annotation.
    /// </summary>
    /// <param name="screen">The screen annotation.</param>
    public void Visit(ScreenAnnotation screen)
    {
        if (sample is ScreenAnnotation)
        {
            Selected.Add(screen);
        }
    }

    /// <summary>
    /// Visits the specified PDF3D.
    /// </summary>
    /// <param name="pdf3D">The pdf3D annotation.</param>
    public void Visit(PDF3DAnnotation pdf3D)
    {
        if (sample is PDF3DAnnotation)
        {
            Selected.Add(pdf3D);
        }
    }

    /// <summary>
    /// Visits the specified colorbar.
    /// </summary>
    /// <param name="colorBar">The colorBar annotation.</param>
    public void Visit(ColorBarAnnotation colorBar)
    {
        if (sample is ColorBarAnnotation)
        {
            Selected.Add(colorBar);
        }
    }

    /// <summary>
    /// Visits the specified TrimMark.
    /// </summary>
    /// <param name="trimMark">The trimMark annotation.</param>
    public void Visit(TrimMarkAnnotation trimMark)
    {
        if (sample is TrimMarkAnnotation)
        {
            Selected.Add(trimMark);
        }
    }

    /// <summary>
    /// Visits the specified BleedMark.
    /// </summary>
    /// <param name="bleedMark">The bleedMark annotation.</param>
    public void Visit(BleedMarkAnnotation bleedMark)
    {
        if (sample is BleedMarkAnnotation)
        {
            Selected.Add(bleedMark);
        }
    }

    /// <summary>
    /// Visits the specified RegistrationMark.
    /// </summary>
    /// <param name="registrationMark">The registrationMark annotation.</param>
    public void Visit(RegistrationMarkAnnotation registrationMark)
    {
        if (sample is RegistrationMarkAnnotation)
        {
            Selected.Add(registrationMark);
        }
    }

    /// <summary>
    /// Visits the specified pageInformation.
    /// </summary>
    /// <param name="pageInformation">The pageInformation annotation.</param>
    public void Visit(PageInformationAnnotation pageInformation)
    {
        if (sample is PageInformationAnnotation)
        {
            Selected.Add(pageInformation);
        }
    }
}
