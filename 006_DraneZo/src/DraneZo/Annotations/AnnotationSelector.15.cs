using System.Collections.Generic;

namespace DraneZo.Annotations;

/// <summary>
/// Represents a selector object for visual PDF annotations.
/// </summary>
public sealed class AnnotationSelector : IAnnotationVisitor
{
    /// <summary>
    /// This is the same list object that Selected exposes. Anything a caller adds or removes
    /// through Selected changes this list directly. Each constructor creates it, so it is never
    /// null after construction.
    /// </summary>
    internal List<Annotation> CollectedAnnotations;

    /// <summary>
    /// The sample annotation whose kind decides what gets selected. It stays null after the
    /// parameterless constructor, and every "is" test is false on null, so nothing is selected
    /// until this field is assigned. It is not readonly, so code in this assembly may set or change
    /// it after construction. Annotations already collected are not filtered again when it changes.
    /// </summary>
    internal Annotation Source;

    /// <summary>
    /// Initializes a new instance of the <see cref="AnnotationSelector" /> class.
    /// </summary>
    public AnnotationSelector()
    {
        // Without a sample annotation this selector collects nothing. The list is still created so
        // Selected can be read and returns an empty list.
        CollectedAnnotations = new List<Annotation>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AnnotationSelector" /> class with an initial annotation to bound to selection.
    /// </summary>
    /// <param name="annotation">An initial annotation object.</param>
    public AnnotationSelector(Annotation annotation)
    {
        CollectedAnnotations = new List<Annotation>();
        // The sample is kept by reference, not copied. If the sample is itself visited, it passes
        // its own type test and is added to the list like any other match.
        Source = annotation;
    }

    /// <summary>
    /// Gets the list of selected annotation items.
    /// </summary>
    public IList<Annotation> Selected => CollectedAnnotations;

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.LinkAnnotation"/> object.
    /// </summary>
    /// <param name="link">A <see cref="T:DraneZo.Annotations.LinkAnnotation"/> object.</param>
    public void Visit(LinkAnnotation link)
    {
        // The test looks only at the runtime type of Source. The visited annotation's own
        // properties are never compared. Because "is" also matches derived types, a Source whose
        // type derives from LinkAnnotation selects links as well. A null Source never matches.
        // Every other Visit method follows this same pattern for its own type.
        if (Source is LinkAnnotation)
        {
            // Each call adds again with no duplicate check, so visiting the same annotation twice
            // lists it twice. Items keep the order in which they were visited.
            Selected.Add(link);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.FileAttachmentAnnotation" /> annotation.
    /// </summary>
    /// <param name="attachment">A <see cref="T:DraneZo.Annotations.FileAttachmentAnnotation" /> object.</param>
    public void Visit(FileAttachmentAnnotation attachment)
    {
        // Only the sample's runtime type matters here. Any FileAttachmentAnnotation that is
        // visited gets selected, whatever it contains.
        if (Source is FileAttachmentAnnotation)
        {
            Selected.Add(attachment);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.TextAnnotation"/> annotation.
    /// </summary>
    /// <param name="text">A <see cref="T:DraneZo.Annotations.TextAnnotation"/> object.</param>
    public void Visit(TextAnnotation text)
    {
        if (Source is TextAnnotation)
        {
            Selected.Add(text);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.RedactionAnnotation"/> annotation.
    /// </summary>
    /// <param name="redact">A <see cref="T:DraneZo.Annotations.RedactionAnnotation"/> object.</param>
    public void Visit(RedactionAnnotation redact)
    {
        if (Source is RedactionAnnotation)
        {
            Selected.Add(redact);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.FreeTextAnnotation"/> annotation.
    /// </summary>
    /// <param name="freetext">A <see cref="T:DraneZo.Annotations.FreeTextAnnotation"/> object.</param>
    public void Visit(FreeTextAnnotation freetext)
    {
        if (Source is FreeTextAnnotation)
        {
            Selected.Add(freetext);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.HighlightAnnotation"/> annotation.
    /// </summary>
    /// <param name="highlight">A <see cref="T:DraneZo.Annotations.HighlightAnnotation"/> object.</param>
    public void Visit(HighlightAnnotation highlight)
    {
        if (Source is HighlightAnnotation)
        {
            Selected.Add(highlight);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.UnderlineAnnotation"/> annotation.
    /// </summary>
    /// <param name="underline">A <see cref="T:DraneZo.Annotations.UnderlineAnnotation"/> object.</param>
    public void Visit(UnderlineAnnotation underline)
    {
        if (Source is UnderlineAnnotation)
        {
            Selected.Add(underline);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.StrikeOutAnnotation" /> object.
    /// </summary>
    /// <param name="strikeOut">A <see cref="T:DraneZo.Annotations.StrikeOutAnnotation" /> object.</param>
    public void Visit(StrikeOutAnnotation strikeOut)
    {
        if (Source is StrikeOutAnnotation)
        {
            Selected.Add(strikeOut);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.SquigglyAnnotation"/> annotation.
    /// </summary>
    /// <param name="squiggly">A <see cref="T:DraneZo.Annotations.SquigglyAnnotation"/> object.</param>
    public void Visit(SquigglyAnnotation squiggly)
    {
        if (Source is SquigglyAnnotation)
        {
            Selected.Add(squiggly);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.PopupAnnotation"/> annotation.
    /// </summary>
    /// <param name="popup">A <see cref="T:DraneZo.Annotations.PopupAnnotation"/> object.</param>
    public void Visit(PopupAnnotation popup)
    {
        if (Source is PopupAnnotation)
        {
            Selected.Add(popup);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.LineAnnotation"/> annotation.
    /// </summary>
    /// <param name="line">A <see cref="T:DraneZo.Annotations.LineAnnotation"/> object.</param>
    public void Visit(LineAnnotation line)
    {
        if (Source is LineAnnotation)
        {
            Selected.Add(line);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.CircleAnnotation"/> annotation.
    /// </summary>
    /// <param name="circle">A <see cref="T:DraneZo.Annotations.CircleAnnotation"/> object.</param>
    public void Visit(CircleAnnotation circle)
    {
        if (Source is CircleAnnotation)
        {
            Selected.Add(circle);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.SquareAnnotation"/> annotation.
    /// </summary>
    /// <param name="square">A <see cref="T:DraneZo.Annotations.SquareAnnotation"/> object.</param>
    public void Visit(SquareAnnotation square)
    {
        if (Source is SquareAnnotation)
        {
            Selected.Add(square);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.InkAnnotation"/> annotation.
    /// </summary>
    /// <param name="ink">A <see cref="T:DraneZo.Annotations.InkAnnotation"/> object.</param>
    public void Visit(InkAnnotation ink)
    {
        if (Source is InkAnnotation)
        {
            Selected.Add(ink);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.PolylineAnnotation"/> annotation.
    /// </summary>
    /// <param name="polyline">A <see cref="T:DraneZo.Annotations.PolylineAnnotation"/> object.</param>
    public void Visit(PolylineAnnotation polyline)
    {
        if (Source is PolylineAnnotation)
        {
            Selected.Add(polyline);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.PolygonAnnotation" /> annotation.
    /// </summary>
    /// <param name="polygon">A <see cref="T:DraneZo.Annotations.PolygonAnnotation" /> object.</param>
    public void Visit(PolygonAnnotation polygon)
    {
        if (Source is PolygonAnnotation)
        {
            Selected.Add(polygon);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.CaretAnnotation"/> annotation.
    /// </summary>
    /// <param name="caret">A <see cref="T:DraneZo.Annotations.CaretAnnotation"/> object.</param>
    public void Visit(CaretAnnotation caret)
    {
        if (Source is CaretAnnotation)
        {
            Selected.Add(caret);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.StampAnnotation"/> annotation.
    /// </summary>
    /// <param name="stamp">A <see cref="T:DraneZo.Annotations.StampAnnotation"/> object.</param>
    public void Visit(StampAnnotation stamp)
    {
        if (Source is StampAnnotation)
        {
            Selected.Add(stamp);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.WidgetAnnotation"/> annotation.
    /// </summary>
    /// <param name="widget">A <see cref="T:DraneZo.Annotations.WidgetAnnotation"/> object.</param>
    public void Visit(WidgetAnnotation widget)
    {
        if (Source is WidgetAnnotation)
        {
            Selected.Add(widget);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.WatermarkAnnotation"/> annotation.
    /// </summary>
    /// <param name="watermark">A <see cref="T:DraneZo.Annotations.WatermarkAnnotation"/> object.</param>
    public void Visit(WatermarkAnnotation watermark)
    {
        if (Source is WatermarkAnnotation)
        {
            Selected.Add(watermark);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.MovieAnnotation"/> annotation.
    /// </summary>
    /// <param name="movie">A <see cref="T:DraneZo.Annotations.MovieAnnotation"/> object.</param>
    public void Visit(MovieAnnotation movie)
    {
        if (Source is MovieAnnotation)
        {
            Selected.Add(movie);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.RichMediaAnnotation"/> annotation.
    /// </summary>
    /// <param name="richMedia">A <see cref="T:DraneZo.Annotations.RichMediaAnnotation"/> object.</param>
    public void Visit(RichMediaAnnotation richMedia)
    {
        // Unlike the other Visit methods, this one also checks its argument, so a null richMedia
        // is never added even when Source is a RichMediaAnnotation.
        if (Source is RichMediaAnnotation && richMedia != null)
        {
            Selected.Add(richMedia);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.ScreenAnnotation"/> annotation.
    /// </summary>
    /// <param name="screen">A <see cref="T:DraneZo.Annotations.ScreenAnnotation"/> object.</param>
    public void Visit(ScreenAnnotation screen)
    {
        if (Source is ScreenAnnotation)
        {
            Selected.Add(screen);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.PDF3DAnnotation"/> annotation.
    /// </summary>
    /// <param name="pdf3D">A <see cref="T:DraneZo.Annotations.PDF3DAnnotation"/> object.</param>
    public void Visit(PDF3DAnnotation pdf3D)
    {
        if (Source is PDF3DAnnotation)
        {
            Selected.Add(pdf3D);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.ColorBarAnnotation"/> annotation.
    /// </summary>
    /// <param name="colorBar">A <see cref="T:DraneZo.Annotations.ColorBarAnnotation" /> object.</param>
    public void Visit(ColorBarAnnotation colorBar)
    {
        if (Source is ColorBarAnnotation)
        {
            Selected.Add(colorBar);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.TrimMarkAnnotation"/> annotation.
    /// </summary>
    /// <param name="trimMark">A <see cref="T:DraneZo.Annotations.TrimMarkAnnotation" /> object.</param>
    public void Visit(TrimMarkAnnotation trimMark)
    {
        if (Source is TrimMarkAnnotation)
        {
            Selected.Add(trimMark);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.BleedMarkAnnotation"/> annotation.
    /// </summary>
    /// <param name="bleedMark">A <see cref="T:DraneZo.Annotations.BleedMarkAnnotation" /> object.</param>
    public void Visit(BleedMarkAnnotation bleedMark)
    {
        if (Source is BleedMarkAnnotation)
        {
            Selected.Add(bleedMark);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.RegistrationMarkAnnotation"/> annotation.
    /// </summary>
    /// <param name="registrationMark">A <see cref="T:DraneZo.Annotations.RegistrationMarkAnnotation" /> object.</param>
    public void Visit(RegistrationMarkAnnotation registrationMark)
    {
        if (Source is RegistrationMarkAnnotation)
        {
            Selected.Add(registrationMark);
        }
    }

    /// <summary>
    /// Selects a <see cref="T:DraneZo.Annotations.PageInformationAnnotation"/> annotation.
    /// </summary>
    /// <param name="pageInformation">A <see cref="T:DraneZo.Annotations.PageInformationAnnotation"/> object.</param>
    public void Visit(PageInformationAnnotation pageInformation)
    {
        if (Source is PageInformationAnnotation)
        {
            Selected.Add(pageInformation);
        }
    }
}
