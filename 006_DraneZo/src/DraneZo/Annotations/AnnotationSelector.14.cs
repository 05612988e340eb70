using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Update current and child fields
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Holds matches in visit order, duplicates included. Selected returns this same list, not
        /// a copy, so anything a caller adds to or removes from Selected changes it too.
        /// </summary>
        internal List<Annotation> Matches;
        /// <summary>
        /// This is the reference annotation. Only its runtime type is used, never its content. It
        /// is read on every visit, so changing it midway makes later visits match the new kind,
        /// while earlier matches stay in the list.
        /// </summary>
        internal Annotation Candidate;
        public AnnotationSelector()
        {
            // Candidate stays null here, and "null is T" is always false. No visit adds anything,
            // and Selected stays empty unless Candidate is set afterwards.
            Matches = new List<Annotation>();
        }
        /// <summary>
        /// Create instance of <see cref="AnnotationSelector"/>
        /// </summary>
        /// <param name="annotation">parent annotation for updating</param>
        public AnnotationSelector(Annotation annotation)
        {
            Matches = new List<Annotation>();
            // There is no null check, so a null annotation behaves like the parameterless
            // constructor.
            Candidate = annotation;
        }
        /// <summary>
        /// Current and child annotations. 
        /// </summary>
        public IList<Annotation> Selected { get { return Matches; } }

        /// <summary>
        /// Update link annotation
        /// </summary>
        /// <param name="link">link annotation</param>
        public void Visit(LinkAnnotation link)
        {
            // Each Visit tests the kind of Candidate, not of the argument. The argument is added
            // whenever Candidate's runtime type is, or derives from, this overload's type.
            // Matching is by kind, not identity, so Candidate itself is added too if it gets
            // visited.
            if (Candidate is LinkAnnotation)
            {
                // The argument is never checked, so a null link is added as null when the kinds
                // match. Visiting the same annotation twice adds it twice.
                Selected.Add(link);
            }
        }
        /// <summary>
        /// Update file attachment annotation
        /// </summary>
        /// <param name="attachment">file attachment annotation</param>
        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (Candidate is FileAttachmentAnnotation)
            {
                Selected.Add(attachment);
            }
        }
        /// <summary>
        /// Update text annotation
        /// </summary>
        /// <param name="text">text annotation</param>
        public void Visit(TextAnnotation text)
        {
            if (Candidate is TextAnnotation)
            {
                Selected.Add(text);
            }
        }
        /// <summary>
        /// Update redaction annotation
        /// </summary>
        /// <param name="redact">redaction annotation</param>
        public void Visit(RedactionAnnotation redact)
        {
            if (Candidate is RedactionAnnotation)
            {
                Selected.Add(redact);
            }
        }
        /// <summary>
        /// Update free text annotation
        /// </summary>
        /// <param name="freetext">free text annotation</param>
        public void Visit(FreeTextAnnotation freetext)
        {
            if (Candidate is FreeTextAnnotation)
            {
                Selected.Add(freetext);
            }
        }
        /// <summary>
        /// Update highlight annotation
        /// </summary>
        /// <param name="highlight">highlight annotation</param>
        public void Visit(HighlightAnnotation highlight)
        {
            if (Candidate is HighlightAnnotation)
            {
                Selected.Add(highlight);
            }
        }
        /// <summary>
        /// Update underline annotation
        /// </summary>
        /// <param name="underline">underline annotation</param>
        public void Visit(UnderlineAnnotation underline)
        {
            if (Candidate is UnderlineAnnotation)
            {
                Selected.Add(underline);
            }
        }
        /// <summary>
        /// Update strike out annotation
        /// </summary>
        /// <param name="strikeOut">strike out annotation</param>
        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (Candidate is StrikeOutAnnotation)
            {
                Selected.Add(strikeOut);
            }
        }
        /// <summary>
        /// Update squiggly annotation
        /// </summary>
        /// <param name="squiggly">squiggly annotation</param>
        public void Visit(SquigglyAnnotation squiggly)
        {
            if (Candidate is SquigglyAnnotation)
            {
                Selected.Add(squiggly);
            }
        }
        /// <summary>
        /// Update popup annotation
        /// </summary>
        /// <param name="popup">popup annotation</param>
        public void Visit(PopupAnnotation popup)
        {
            if (Candidate is PopupAnnotation)
            {
                Selected.Add(popup);
            }
        }
        /// <summary>
        /// Update Line annotation
        /// </summary>
        /// <param name="line">line annotation</param>
        public void Visit(LineAnnotation line)
        {
            if (Candidate is LineAnnotation)
            {
                Selected.Add(line);
            }
        }
        /// <summary>
        /// Update circle annotation
        /// </summary>
        /// <param name="circle">circle annotation</param>
        public void Visit(CircleAnnotation circle)
        {
            if (Candidate is CircleAnnotation)
            {
                Selected.Add(circle);
            }
        }
        /// <summary>
        /// Update square annotation
        /// </summary>
        /// <param name="square">square annotation</param>
        public void Visit(SquareAnnotation square)
        {
            if (Candidate is SquareAnnotation)
            {
                Selected.Add(square);
            }
        }
        /// <summary>
        /// Update ink annotation
        /// </summary>
        /// <param name="ink">ink annotation</param>
        public void Visit(InkAnnotation ink)
        {
            if (Candidate is InkAnnotation)
            {
                Selected.Add(ink);
            }
        }
        /// <summary>
        /// Update polyline annotation
        /// </summary>
        /// <param name="polyline">polyline annotation</param>
        public void Visit(PolylineAnnotation polyline)
        {
            if (Candidate is PolylineAnnotation)
            {
                Selected.Add(polyline);
            }
        }
        /// <summary>
        /// Update polygon annotation
        /// </summary>
        /// <param name="polygon">polygon annotation</param>
        public void Visit(PolygonAnnotation polygon)
        {
            if (Candidate is PolygonAnnotation)
            {
                Selected.Add(polygon);
            }
        }
        /// <summary>
        /// Update caret annotation
        /// </summary>
        /// <param name="caret">caret annotation</param>
        public void Visit(CaretAnnotation caret)
        {
            if (Candidate is CaretAnnotation)
            {
                Selected.Add(caret);
            }
        }
        /// <summary>
        /// Update stamp annotation
        /// </summary>
        /// <param name="stamp">stamp annotation</param>
        public void Visit(StampAnnotation stamp)
        {
            if (Candidate is StampAnnotation)
            {
                Selected.Add(stamp);
            }
        }
        /// <summary>
        /// Update widget and child annotations
        /// since widget field annotation is variable.
        /// Selected annotation variable type should be iherited from Annotation type.
        /// </summary>
        /// <param name="widget">widget annotation</param>
        public void Visit(WidgetAnnotation widget)
        {
            if (Candidate is WidgetAnnotation)
            {
                Selected.Add(widget);
            }
        }
        /// <summary>
        /// Update watermark annotation
        /// </summary>
        /// <param name="watermark">watermark annotation</param>
        public void Visit(WatermarkAnnotation watermark)
        {
            if (Candidate is WatermarkAnnotation)
            {
                Selected.Add(watermark);
            } 
        }
        /// <summary>
        /// Update movie annotation
        /// </summary>
        /// <param name="movie">movie annotation</param>
        public void Visit(MovieAnnotation movie)
        {
            if (Candidate is MovieAnnotation)
            {
                Selected.Add(movie);
            }
        }
        /// <summary>
        /// Update rich media annotation
        /// </summary>
        /// <param name="richMedia">rich media annotation</param>
        public void Visit(RichMediaAnnotation richMedia)
        {
            if (Candidate is RichMediaAnnotation)
            {
                Selected.Add(richMedia);
            } 
        }
        /// <summary>
        /// Update screen annotation
        /// </summary>
        public void Visit(ScreenAnnotation screen)
        {
            if (Candidate is ScreenAnnotation)
                Selected.Add(screen);
        }
        /// <summary>
        /// Update pdf3D annotation
        /// </summary>
        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (Candidate is PDF3DAnnotation)
                Selected.Add(pdf3D);
        }

        /// <summary>
        /// Color bar annotation update
        /// </summary>
        public void Visit(ColorBarAnnotation colorBar)
        {
            if (Candidate is ColorBarAnnotation)
                Selected.Add(colorBar);
        }

        /// <summary>
        /// Trim mark annotation update
        /// </summary>
        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (Candidate is TrimMarkAnnotation)
                Selected.Add(trimMark);
        }

        /// <summary>
        /// Bleed mark annotation update
        /// </summary>
        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (Candidate is BleedMarkAnnotation)
                Selected.Add(bleedMark);
        }

        /// <summary>
        /// Registration mark annotation update
        /// </summary>
        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (Candidate is RegistrationMarkAnnotation)
                Selected.Add(registrationMark);
        }

        /// <summary>
        /// Page Information Annotation update
        /// </summary>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (Candidate is PageInformationAnnotation)
                Selected.Add(pageInformation);
        }
    }
}
