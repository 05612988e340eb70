using System;

namespace DraneZo.Annotations
{
	/// <summary>
	/// Represents class of link annotation.
	/// </summary>
	public sealed class LinkAnnotation : Annotation
	{
		/// <summary>
		/// Cached action, filled lazily from the "A" entry on first read and replaced on every set.
		/// </summary>
		private PdfAction action;

		private IAppointment destination;

        /// <summary>
        /// Gets or sets a link action.
        /// </summary>
        public PdfAction Action
		{
			get
			{
				// The dictionary is parsed only while nothing is cached, so a value set earlier is
				// returned without rereading "A".
				if (action == null && GetDictionary() != null && GetDictionary().Contains("A"))
				{
					action = PdfAction.Create(GetDictionary().Get("A").GetDictionary());
				}
				return action;
			}
			set
			{
				action = value;
				if (value == null)
				{
					// Clearing "A" keeps a later read from rebuilding the old action out of the
					// dictionary.
					if (GetDictionary().Contains("A"))
					{
						GetDictionary().Remove("A");
					}
				}
				else if (value.GetPdfObject() == null)
				{
					GetDictionary().Set("A", action.GetPdfObject());
				}
				else
				{
					GetDictionary().Set("A", value.GetPdfObject());
				}
			}
		}

		/// <summary>
		/// Gets or sets a location
		/// to which the link should bring the user when it is activated.
		/// If null, destination will be inherited from parent.
		/// </summary>
		public IAppointment Destination
		{
			get
			{
				// Like Action, "Dest" is parsed once and then served from the cache.
				if (destination == null && GetDictionary() != null && GetDictionary().Contains("Dest"))
				{
					destination = DestinationFactory.Create(GetDictionary().Get("Dest"));
				}
				return destination;
			}
			set
			{
				destination = value;
				// Only explicit and named destinations are written to "Dest"; null removes it, and
				// any other value is kept only in the cached field.
				if (value == null)
				{
					if (GetDictionary().Contains("Dest"))
					{
						GetDictionary().Remove("Dest");
					}
				}
				else if (destination is ExplicitDestination)
				{
					GetDictionary().Set("Dest", ((ExplicitDestination)destination).ToPdfObject());
				}
				else if (destination is NamedDestination)
				{
					GetDictionary().Add("Dest", ((NamedDestination)destination).ToPdfObject());
				}
			}
		}

        /// <summary>
        /// Allows element to be proceeded with AbsorbedVisitor and serves as bridge like it should be done in statically typed language.
        /// </summary>
        /// <param name="visitor"> AnnotationSelector </param>
        public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		/// <summary>
		/// Gets or sets a LinkAnnotation's highlighting mode. (How the state of display is represented on click)
		/// </summary>
		public HighlightingMode Highlighting
		{
			get
			{
				// Read from "H" on every access rather than cached.
				return HighlightingConverter.ToMode(Diagnostics2.GetNameValue(GetDictionary(), "H"));
			}
			set
			{
				GetDictionary().Add("H", new NameObject(HighlightingConverter.ToName(value)));
			}
		}

        /// <summary>
        /// Gets Link Annotation type.
        /// </summary>
        public override AnnotationType AnnotationType
		{
			get
			{
				return AnnotationType.Link;
			}
		}

        internal override bool SupportsAppearance()
		{
			return false;
		}
	}
}
