/*
 * Exposes a link annotation's action, destination and highlighting mode as properties backed by
 * its engine dictionary. Action and destination are built from their dictionary entries on first
 * read and cached in fields. Their setters replace the cache and write or remove the matching
 * entry. Highlighting has no cache: each get and set converts directly between the stored name and
 * the enum.
 */
namespace DraneZo.Annotations
{
	public sealed class LinkAnnotation : Annotation
	{
		private PdfAction action;

		private IAppointment destination;

		public PdfAction Action
		{
			get
			{
				// The action is built only when none is cached and the dictionary holds the entry.
				// A null dictionary or a missing key yields null, and a cached action is not
				// rebuilt after later dictionary edits.
				if (action == null && GetEngineDictionary() != null && GetEngineDictionary().ContainsKey(ResourceStrings.GetString(936650765)))
				{
					action = PdfAction.Create(GetEngineDictionary().GetValue(ResourceStrings.GetString(936650765)).ToDictionary());
				}
				return action;
			}
			set
			{
				action = value;
				// Removing the entry on null matters: the getter would otherwise rebuild the old
				// action from the dictionary on the next read.
				if (value == null)
				{
					if (GetEngineDictionary().ContainsKey(ResourceStrings.GetString(936650765)))
					{
						GetEngineDictionary().Remove(ResourceStrings.GetString(936650765));
					}
				}
				else if (value.GetEngineObject() == null)
				{
					GetEngineDictionary().Set(ResourceStrings.GetString(936650765), (IDocumentObject)action.GetEngineObject());
				}
				else
				{
					GetEngineDictionary().Set(ResourceStrings.GetString(936650765), (IDocumentObject)value.GetEngineObject());
				}
			}
		}

		public IAppointment Destination
		{
			get
			{
				// Same lazy caching as Action: a missing entry or dictionary gives null, and the
				// first built destination is kept.
				if (destination == null && GetEngineDictionary() != null && GetEngineDictionary().ContainsKey(ResourceStrings.GetString(936620565)))
				{
					destination = DestinationFactory.Create(GetEngineDictionary().GetValue(ResourceStrings.GetString(936620565)));
				}
				return destination;
			}
			set
			{
				destination = value;
				// A null destination removes the stored entry. One that is neither explicit nor named
				// only replaces the cached field and leaves the stored dictionary entry unchanged.
				if (value == null)
				{
					if (GetEngineDictionary().ContainsKey(ResourceStrings.GetString(936620565)))
					{
						GetEngineDictionary().Remove(ResourceStrings.GetString(936620565));
					}
				}
				else if (destination is ExplicitDestination)
				{
					GetEngineDictionary().Set(ResourceStrings.GetString(936620565), (IDocumentObject)((ExplicitDestination)destination).GetDestinationArray());
				}
				else if (destination is NamedDestination)
				{
					GetEngineDictionary().Update(ResourceStrings.GetString(936620565), ((NamedDestination)destination).GetNameObject());
				}
			}
		}

		/// <summary>
		/// Double dispatch: the call resolves to the visitor's overload for link annotations.
		/// </summary>
		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		public HighlightingMode Highlighting
		{
			get
			{
				return HighlightConverter.ToMode(DictionaryHelper.GetName(GetEngineDictionary(), ResourceStrings.GetString(936799090)));
			}
			set
			{
				GetEngineDictionary().Update(ResourceStrings.GetString(936799090), new PdfName(HighlightConverter.ToName(value)));
			}
		}

		public override AnnotationType AnnotationType => AnnotationType.Link;

		/// <summary>
		/// Link annotations report no popup support.
		/// </summary>
		internal override bool IsPopupSupported()
		{
			return false;
		}
	}
}
