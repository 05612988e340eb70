using DraneZo.Annotations;
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// This class defines selection service for annotation visitor
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// The list of selected annotation
        /// </summary>
        internal List<Annotation> SelectedAnnotations;
        /// <summary>
        /// The annotation for annotation check
        /// </summary>
        internal Annotation TargetAnnotation;

        /// <summary>
        /// ctor
        /// </summary>
        public AnnotationSelector()
        {
            // With this constructor TargetAnnotation stays null. "null is T" is false for every
            // type, so no Visit call adds anything and Selected stays empty unless the internal
            // field is assigned before visiting.
            SelectedAnnotations = new List<Annotation>();
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="annotation">The annotation whose kind is selected</param>
        public AnnotationSelector(Annotation annotation)
        {
            // The Visit methods add through Selected, so the list must exist before any visit or
            // they would throw NullReferenceException.
            SelectedAnnotations = new List<Annotation>();
            // The Visit methods consult only the runtime type of this annotation, never its
            // content. Passing null behaves like the parameterless constructor: nothing is
            // selected.
            TargetAnnotation = annotation;
        }

        /// <summary>
        /// Return the list of selected annotation by visitor
        /// </summary>
        public IList<Annotation> Selected
        {
            // This returns the internal list itself, not a copy, so a caller's changes to it and
            // later visits affect the same list. Items stay in visit order and keep accumulating,
            // so one selector reused over several documents collects the matches of all of them.
            get { return SelectedAnnotations; }
        }

        /// <summary>
        /// Visit method for LinkAnnotation
        /// </summary>
        /// <param name="link">The visited annotation</param>
        public void Visit(LinkAnnotation link)
        {
            // The test is on the target's type, not on the visited annotation's. Every overload
            // follows this pattern, so the overloads whose parameter type the target is an
            // instance of add their argument. Because "is" is also true for derived types, a
            // target whose type derives from a parameter type selects that kind as well. A target
            // that is an instance of none of these types selects nothing.
            if (this.TargetAnnotation is LinkAnnotation)
            {
                // There is no duplicate check, so visiting the same annotation twice adds it
                // twice. The target itself is added too when it is among the visited annotations.
                Selected.Add(link);
            }
        }

        /// <summary>
        /// Visit method for FileAttachmentAnnotation
        /// </summary>
        /// <param name="attachment">The visited attachment</param>
        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (this.TargetAnnotation is FileAttachmentAnnotation)
            {
                Selected.Add(attachment);
            }
        }

        /// <summary>
        /// Visit method for TextAnnotation
        /// </summary>
        /// <param name="text">The visited annotation</param>
        public void Visit(TextAnnotation text)
        {
            if (this.TargetAnnotation is TextAnnotation)
            {
                Selected.Add(text);
            }
        }

        /// <summary>
        /// Visit method for RedactionnAnnotation
        /// </summary>
        /// <param name="redact">The visited annotation</param>
        public void Visit(RedactionAnnotation redact)
        {
            if (this.TargetAnnotation is RedactionAnnotation)
            {
                Selected.Add(redact);
            }
        }

        /// <summary>
        /// Visit method for FreetextAnnotation
        /// </summary>
        /// <param name="freetext">The visited annotation</param>
        public void Visit(FreeTextAnnotation freetext)
        {
            if (this.TargetAnnotation is FreeTextAnnotation)
            {
                Selected.Add(freetext);
            }
        }

        /// <summary>
        /// Visit method for HighlightAnnotation
        /// </summary>
        /// <param name="highlight">The visited annotation</param>
        public void Visit(HighlightAnnotation highlight)
        {
            if (this.TargetAnnotation is HighlightAnnotation)
            {
                Selected.Add(highlight);
            }
        }

        /// <summary>
        /// Visit method for UnderlineAnnotation
        /// </summary>
        /// <param name="underline">The visited annotation</param>
        public void Visit(UnderlineAnnotation underline)
        {
            if (this.TargetAnnotation is UnderlineAnnotation)
            {
                Selected.Add(underline);
            }
        }

        /// <summary>
        /// Visit method for StrikeOutAnnotation
        /// </summary>
        /// <param name="strikeOut">The visited annotation</param>
        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (this.TargetAnnotation is StrikeOutAnnotation)
            {
                Selected.Add(strikeOut);
            }
        }

        /// <summary>
        /// Visit method for SquigglyAnnotation
        /// </summary>
        /// <param name="squiggly">The visited annotation</param>
        public void Visit(SquigglyAnnotation squiggly)
        {
            if (this.TargetAnnotation is SquigglyAnnotation)
            {
                Selected.Add(squiggly);
            }
        }

        /// <summary>
        /// Visit method for PopupAnnotation
        /// </summary>
        /// <param name="popup">The visited annotation</param>
        public void Visit(PopupAnnotation popup)
        {
            if (this.TargetAnnotation is PopupAnnotation)
            {
                Selected.Add(popup);
            }
        }

        /// <summary>
        /// Visit method for LineAnnotation
        /// </summary>
        /// <param name="line">The visited annotation</param>
        public void Visit(LineAnnotation line)
        {
            if (this.TargetAnnotation is LineAnnotation)
            {
                Selected.Add(line);
            }
        }

        /// <summary>
        /// Visit method for CircleAnnotation
        /// </summary>
        /// <param name="circle">The visited annotation</param>
        public void Visit(CircleAnnotation circle)
        {
            if (this.TargetAnnotation is CircleAnnotation)
            {
                Selected.Add(circle);
            }
        }

        /// <summary>
        /// Visit method for SquareAnnotation
        /// </summary>
        /// <param name="square">The visited annotation</param>
        public void Visit(SquareAnnotation square)
        {
            if (this.TargetAnnotation is SquareAnnotation)
            {
                Selected.Add(square);
            }
        }

        /// <summary>
        /// Visit method for InkAnnotation
        /// </summary>
        /// <param name="ink">The visited annotation</param>
        public void Visit(InkAnnotation ink)
        {
            if (this.TargetAnnotation is InkAnnotation)
            {
                Selected.Add(ink);
            }
        }

        /// <summary>
        /// Visit method for PolylineAnnotation
        /// </summary>
        /// <param name="polyline">The visited annotation</param>
        public void Visit(PolylineAnnotation polyline)
        {
            if (this.TargetAnnotation is PolylineAnnotation)
            {
                Selected.Add(polyline);
            }
        }

        /// <summary>
        /// Visit method for PolygonAnnotation
        /// </summary>
        /// <param name="polygon">The visited annotation</param>
        public void Visit(PolygonAnnotation polygon)
        {
            if (this.TargetAnnotation is PolygonAnnotation)
            {
                Selected.Add(polygon);
            }
        }

        /// <summary>
        /// Visit method for CaretAnnotation
        /// </summary>
        /// <param name="caret">The visited annotation</param>
        public void Visit(CaretAnnotation caret)
        {
            if (this.TargetAnnotation is CaretAnnotation)
            {
                Selected.Add(caret);
            }
        }

        /// <summary>
        /// Visit method for StampAnnotation
        /// </summary>
        /// <param name="stamp">The visited annotation</param>
        public void Visit(StampAnnotation stamp)
        {
            if (this.TargetAnnotation is StampAnnotation)
            {
                Selected.Add(stamp);
            }
        }

        /// <summary>
        /// Visit method for WidgetAnnotation
        /// </summary>
        /// <param name="widget">The visited annotation</param>
        public void Visit(WidgetAnnotation widget)
        {
            if (this.TargetAnnotation is WidgetAnnotation)
            {
                Selected.Add(widget);
            }
        }

        /// <summary>
        /// Visit method for WatermarkAnnotation
        /// </summary>
        /// <param name="watermark">The visited annotation</param>
        public void Visit(WatermarkAnnotation watermark)
        {
            if (this.TargetAnnotation is WatermarkAnnotation)
            {
                Selected.Add(watermark);
            }
        }

        /// <summary>
        /// Visit method for MovieAnnotation
        /// </summary>
        /// <param name="movie">The visited annotation</param>
        public void Visit(MovieAnnotation movie)
        {
            if (this.TargetAnnotation is MovieAnnotation)
            {
                Selected.Add(movie);
            }
        }

        /// <summary>
        /// Visit method for RichMediaAnnotation
        /// </summary>
        /// <param name="richMedia">The visited annotation</param>
        public void Visit(RichMediaAnnotation richMedia)
        {
            if (this.TargetAnnotation is RichMediaAnnotation)
            {
                Selected.Add(richMedia);
            }
        }

        /// <summary>
        /// Visit method for ScreenAnnotation
        /// </summary>
        /// <param name="screen">The visited annotation</param>
        public void Visit(ScreenAnnotation screen)
        {
            if (this.TargetAnnotation is ScreenAnnotation)
            {
                Selected.Add(screen);
            }
        }

        /// <summary>
        /// Visit method for PDF3DAnnotation
        /// </summary>
        /// <param name="pdf3D">The visited annotation</param>
        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (this.TargetAnnotation is PDF3DAnnotation)
            {
                Selected.Add(pdf3D);
            }
        }

        /// <summary>
        /// Visit method for ColorBarAnnotation
        /// </summary>
        /// <param name="colorBar">The visited annotation</param>
        public void Visit(ColorBarAnnotation colorBar)
        {
            if (this.TargetAnnotation is ColorBarAnnotation)
            {
                Selected.Add(colorBar);
            }
        }

        /// <summary>
        /// Visit method for TrimMarkAnnotation
        /// </summary>
        /// <param name="trimMark">The visited annotation</param>
        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (this.TargetAnnotation is TrimMarkAnnotation)
            {
                Selected.Add(trimMark);
            }
        }

        /// <summary>
        /// Visit method for BleedMarkAnnotation
        /// </summary>
        /// <param name="bleedMark">The visited annotation</param>
        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (this.TargetAnnotation is BleedMarkAnnotation)
            {
                Selected.Add(bleedMark);
            }
        }

        /// <summary>
        /// Visit method for RegistrationMarkAnnotation
        /// </summary>
        /// <param name="registrationMark">The visited annotation</param>
        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (this.TargetAnnotation is RegistrationMarkAnnotation)
            {
                Selected.Add(registrationMark);
            }
        }

        /// <summary>
        /// Visit method for PageInformationAnnotation
        /// </summary>
        /// <param name="pageInformation">The visited annotation</param>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (this.TargetAnnotation is PageInformationAnnotation)
            {
                Selected.Add(pageInformation);
            }
        }

    }
}
