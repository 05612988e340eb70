namespace DraneZo.Annotations
{
	/// <summary>
	/// The Uri annotation realizing a functionality of the hyper-text link in a PDF document
	/// </summary>
	public sealed class LinkAnnotation : Annotation
	{
		private PdfAction action;

		private IAppointment destination;

		/// <summary>
		/// Gets/sets action associated with link annotation.
		/// </summary>
		public PdfAction Action
		{
			get
			{
				// Cached lazily: the stored entry is parsed only while the field is null, so later
				// direct edits to the dictionary are not seen once the cache is set.
				if ((action == null) && GetDictionary() != null && GetDictionary().Contains(StringTable.Get(516020193)))
				{
					action = PdfAction.FromNode(GetDictionary().Get(StringTable.Get(516020193)).GetOwner2());
				}
				return action;
			}

			set
			{
				action = value;
				// Null clears both the cache and the stored entry.
				if (value == null)
				{
					if (GetDictionary().Contains(StringTable.Get(516020193)))
					{
						GetDictionary().Remove(StringTable.Get(516020193));
					}
				}
				else
				{
					if (value.GetDocumentNode() == null)
					{
						GetDictionary().Put(StringTable.Get(516020193), action.GetDocumentNode());
					}
					else
					{
						GetDictionary().Put(StringTable.Get(516020193), value.GetDocumentNode());
					}
				}
			}
		}

		/// <summary>
		/// Gets/sets destination view.
		/// </summary>
		public IAppointment Destination
		{
			get
			{
				if ((destination == null) && GetDictionary() != null && GetDictionary().Contains(StringTable.Get(516312755)))
				{
					destination = DestinationFactory.Create(GetDictionary().Get(StringTable.Get(516312755)));
				}
				return destination;
			}

			set
			{
				destination = value;
				// Only explicit and named destinations are written back; null removes the stored
				// entry, and any other type changes only the cached field.
				if (value == null)
				{
					if (GetDictionary().Contains(StringTable.Get(516312755)))
					{
						GetDictionary().Remove(StringTable.Get(516312755));
					}
				}
				else if (destination is ExplicitDestination)
				{
					GetDictionary().Put(StringTable.Get(516312755), ((ExplicitDestination)destination).GetDestinationArray());
				}
				else if (destination is NamedDestination)
				{
					GetDictionary().Set(StringTable.Get(516312755), ((NamedDestination)destination).GetNameObject());
				}
			}
		}

		/// <summary>
		/// Accepts the specified selector.
		/// </summary>
		/// <param name="visitor">The selector.</param>
		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		/// <summary>
		/// Gets/sets highlighting mode of link annotation.
		/// </summary>
		public HighlightingMode Highlighting
		{
			get
			{
				// Not cached, unlike Action and Destination: read from the dictionary on every
				// call.
				return HighlightingConverter.ToHighlightingMode(StreamCopier.GetNameValue(GetDictionary(), StringTable.Get(516134016)));
			}

			set
			{
				GetDictionary().Set(StringTable.Get(516134016), new PdfName(HighlightingConverter.ToName(value)));
			}
		}

		/// <summary>
		/// Gets annotation type.
		/// </summary>
		public override AnnotationType AnnotationType => DraneZo.Annotations.AnnotationType.Link;

		internal override bool IsInteractiveOnly()
		{
			return false;
		}
	}
}
