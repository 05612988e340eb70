using System.Collections.Generic;
using DraneZo.Annotations;

namespace DraneZo.Annotations
{
	/// <summary>
	/// Annotation selector.
	/// </summary>
	public sealed class AnnotationSelector : IAnnotationVisitor
	{
		/// <summary>
		/// Matches pile up in the order they are visited. The list is never cleared, so reusing the
		/// selector for a second pass, or visiting one annotation twice, adds duplicates.
		/// </summary>
		internal List<Annotation> selectedItems;
		/// <summary>
		/// Only the run-time type of this example decides what is kept; its contents are never
		/// compared. When it is null, every "is" test below is false and nothing is selected.
		/// </summary>
		internal Annotation candidate;
		/// <summary>
		/// Initializes a new instance of the <see cref="AnnotationSelector"/> class.
		/// </summary>
		public AnnotationSelector()
		{
			// With no example annotation, candidate stays null, so every Visit adds nothing and
			// Selected stays empty.
			this.selectedItems = new List<Annotation>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AnnotationSelector"/> class.
		/// </summary>
		/// <param name="annotation">Annotation.</param>
		public AnnotationSelector(Annotation annotation)
		{
			this.selectedItems = new List<Annotation>();
			// A null annotation is not rejected; it behaves like the parameterless constructor.
			this.candidate = annotation;
		}

		/// <summary>
		/// Gets the selected.
		/// </summary>
		public IList<Annotation> Selected
		{
			// This is the live list, not a copy. Items a caller adds or removes here change the
			// same list later visits append to.
			get{ return this.selectedItems; }
		}

		/// <summary>
		/// Visits the link.
		/// </summary>
		/// <param name="link">Link.</param>
		public void Visit(LinkAnnotation link)
		{
			// Every Visit overload has this shape: the visited annotation is kept only when the
			// example is of the matching kind. The argument itself is never tested, so the
			// overload that runs fixes the kind. Because "is" also accepts derived types, an
			// example whose class derives from the tested class matches too. An example whose type
			// fits none of these classes selects nothing.
			if (this.candidate is LinkAnnotation)
			{
				// Selected returns the same list object as selectedItems, so adding through either
				// one is equivalent.
				Selected.Add(link);
			}
		}

		/// <summary>
		/// Visits the attachment.
		/// </summary>
		/// <param name="attachment">Attachment.</param>
		public void Visit(FileAttachmentAnnotation attachment)
		{
			if (this.candidate is FileAttachmentAnnotation)
			{
				Selected.Add(attachment);
			}
		}

		/// <summary>
		/// Visits the text.
		/// </summary>
		/// <param name="text">Text.</param>
		public void Visit(TextAnnotation text)
		{
			if (this.candidate is TextAnnotation)
			{
				Selected.Add(text);
			}
		}

		/// <summary>
		/// Visits the redact.
		/// </summary>
		/// <param name="redact">Redact.</param>
		public void Visit(RedactionAnnotation redact)
		{
			if (this.candidate is RedactionAnnotation)
			{
				Selected.Add(redact);
			}
		}

		/// <summary>
		/// Visits the freetext.
		/// </summary>
		/// <param name="freetext">Freetext.</param>
		public void Visit(FreeTextAnnotation freetext)
		{
			if (this.candidate is FreeTextAnnotation)
			{
				Selected.Add(freetext);
			}
		}

		/// <summary>
		/// Visits the highlight.
		/// </summary>
		/// <param name="highlight">Highlight.</param>
		public void Visit(HighlightAnnotation highlight)
		{
			if (this.candidate is HighlightAnnotation)
			{
				Selected.Add(highlight);
			}
		}

		/// <summary>
		/// Visits the underline.
		/// </summary>
		/// <param name="underline">Underline.</param>
		public void Visit(UnderlineAnnotation underline)
		{
			if (this.candidate is UnderlineAnnotation)
			{
				Selected.Add(underline);
			}
		}

		/// <summary>
		/// Visits the strike out.
		/// </summary>
		/// <param name="strikeOut">Strike out.</param>
		public void Visit(StrikeOutAnnotation strikeOut)
		{
			if (this.candidate is StrikeOutAnnotation)
			{
				Selected.Add(strikeOut);
			}
		}

		/// <summary>
		/// Visits the squiggly.
		/// </summary>
		/// <param name="squiggly">Squiggly.</param>
		public void Visit(SquigglyAnnotation squiggly)
		{
			if (this.candidate is SquigglyAnnotation)
			{
				Selected.Add(squiggly);
			}
		}

		/// <summary>
		/// Visits the popup.
		/// </summary>
		/// <param name="popup">Popup.</param>
		public void Visit(PopupAnnotation popup)
		{
			if (this.candidate is PopupAnnotation)
			{
				Selected.Add(popup);
			}
		}

		/// <summary>
		/// Visits the line.
		/// </summary>
		/// <param name="line">Line.</param>
		public void Visit(LineAnnotation line)
		{
			if (this.candidate is LineAnnotation)
			{
				Selected.Add(line);
			}
		}

		/// <summary>
		/// Visits the circle.
		/// </summary>
		/// <param name="circle">Circle.</param>
		public void Visit(CircleAnnotation circle)
		{
			if (this.candidate is CircleAnnotation)
			{
				Selected.Add(circle);
			}
		}

		/// <summary>
		/// Visits the square.
		/// </summary>
		/// <param name="square">Square.</param>
		public void Visit(SquareAnnotation square)
		{
			if (this.candidate is SquareAnnotation)
			{
				Selected.Add(square);
			}
		}

		/// <summary>
		/// Visits the ink.
		/// </summary>
		/// <param name="ink">Ink.</param>
		public void Visit(InkAnnotation ink)
		{
			if (this.candidate is InkAnnotation)
			{
				Selected.Add(ink);
			}
		}

		/// <summary>
		/// Visits the polyline.
		/// </summary>
		/// <param name="polyline">Polyline.</param>
		public void Visit(PolylineAnnotation polyline)
		{
			if (this.candidate is PolylineAnnotation)
			{
				Selected.Add(polyline);
			}
		}

		/// <summary>
		/// Visits the polygon.
		/// </summary>
		/// <param name="polygon">Polygon.</param>
		public void Visit(PolygonAnnotation polygon)
		{
			if (this.candidate is PolygonAnnotation)
			{
				Selected.Add(polygon);
			}
		}

		/// <summary>
		/// Visits the caret.
		/// </summary>
		/// <param name="caret">Caret.</param>
		public void Visit(CaretAnnotation caret)
		{
			if (this.candidate is CaretAnnotation)
			{
				Selected.Add(caret);
			}
		}

		/// <summary>
		/// Visits the stamp.
		/// </summary>
		/// <param name="stamp">Stamp.</param>
		public void Visit(StampAnnotation stamp)
		{
			if (this.candidate is StampAnnotation)
			{
				Selected.Add(stamp);
			}
		}

		/// <summary>
		/// Visits the widget.
		/// </summary>
		/// <param name="widget">Widget.</param>
		public void Visit(WidgetAnnotation widget)
		{
			if (this.candidate is WidgetAnnotation)
			{
				Selected.Add(widget);
			}
		}

		/// <summary>
		/// Visits the watermark.
		/// </summary>
		/// <param name="watermark">Watermark.</param>
		public void Visit(WatermarkAnnotation watermark)
		{
			if (this.candidate is WatermarkAnnotation)
			{
				Selected.Add(watermark);
			}
		}

		/// <summary>
		/// Visits the movie.
		/// </summary>
		/// <param name="movie">Movie.</param>
		public void Visit(MovieAnnotation movie)
		{
			if (this.candidate is MovieAnnotation)
			{
				Selected.Add(movie);
			}
		}

		/// <summary>
		/// Visits the rich media.
		/// </summary>
		/// <param name="richMedia">Rich media.</param>
		public void Visit(RichMediaAnnotation richMedia)
		{
			if (this.candidate is RichMediaAnnotation)
			{
				Selected.Add(richMedia);
			}
		}

		/// <summary>
		/// Visits the screen.
		/// </summary>
		/// <param name="screen">Screen.</param>
		public void Visit(ScreenAnnotation screen)
		{
			if (this.candidate is ScreenAnnotation)
			{
				Selected.Add(screen);
			}
		}

		/// <summary>
		/// Visits the PDF3 d.
		/// </summary>
		/// <param name="pdf3D">PDF3 d.</param>
		public void Visit(PDF3DAnnotation pdf3D)
		{
			if (this.candidate is PDF3DAnnotation)
			{
				Selected.Add(pdf3D);
			}
		}

		/// <summary>
		/// Visits the color bar.
		/// </summary>
		/// <param name="colorBar">Color bar.</param>
		public void Visit(ColorBarAnnotation colorBar)
		{
			if (this.candidate is ColorBarAnnotation)
			{
				Selected.Add(colorBar);
			}
		}

		/// <summary>
		/// Visits the trim mark.
		/// </summary>
		/// <param name="trimMark">Trim mark.</param>
		public void Visit(TrimMarkAnnotation trimMark)
		{
			if (this.candidate is TrimMarkAnnotation)
			{
				Selected.Add(trimMark);
			}
		}

		/// <summary>
		/// Visits the bleed mark.
		/// </summary>
		/// <param name="bleedMark">Bleed mark.</param>
		public void Visit(BleedMarkAnnotation bleedMark)
		{
			if (this.candidate is BleedMarkAnnotation)
			{
				Selected.Add(bleedMark);
			}
		}

		/// <summary>
		/// Visits the registration mark.
		/// </summary>
		/// <param name="registrationMark">Registration mark.</param>
		public void Visit(RegistrationMarkAnnotation registrationMark)
		{
			if (this.candidate is RegistrationMarkAnnotation)
			{
				Selected.Add(registrationMark);
			}
		}

		/// <summary>
		/// Visits the page information.
		/// </summary>
		/// <param name="pageInformation">Page information.</param>
		public void Visit(PageInformationAnnotation pageInformation)
		{
			if (this.candidate is PageInformationAnnotation)
			{
				Selected.Add(pageInformation);
			}
		}
	}
}
