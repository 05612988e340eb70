/*
 * Models a note annotation on a page, which adds an open flag, an icon name and a review state
 * paired with a state model to the markup entries it inherits, all kept in the engine dictionary.
 * WriteXml and ReadXml move these to and from a "text" XFDF element, calling the shared markup
 * attribute and element hooks around the note-specific attributes. Accept hands the note to the
 * AnnotationSelector's matching Visit overload, and the public constructor marks a new dictionary
 * with the Text subtype.
 */
using DraneZo;

using DorroNix;
using PdfConversion;
using PdfModel;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Represents a text note (sometimes called a sticky note)
	/// attached to a point in a PDF document.
	/// </summary>
	public sealed class TextAnnotation
		: MarkupAnnotation
	{
        /// <summary>
        /// Whether note popup is opened or closed.
        /// </summary>
        public bool Open
		{
			get
			{
                // A missing Open entry reads as false, so a note is closed unless the dictionary
                // says otherwise.
                return PdfDictionaryHelper.smethod_8(this.GetEngineDictionary(), "Open", false);
			}
			
			set
			{
				this.GetEngineDictionary().imethod_46("Open", new PdfBoolean(value));
			}
		}

        /// <summary>
        /// Gets or sets the name of the icon.
        /// </summary>
        /// <value>The name of the icon.</value>
		public DraneZo.TextIcon Icon
		{
			get
			{
                // The icon is stored as a PDF name and mapped to and from TextIcon through the
                // icon-name converter.
                return IconNameConverter.smethod_1(PdfDictionaryHelper.smethod_1(this.GetEngineDictionary(), "Name"));
			}
			
			set
			{
                this.GetEngineDictionary().imethod_46("Name", new PdfName(IconNameConverter.smethod_0(value)));
			}
		}

		internal override void WriteXml(System.Xml.XmlWriter xmlWriter_0)
		{
			// All attributes are emitted before WriteXfdfElements writes child elements, because
			// XmlWriter does not accept attributes after content. Each optional attribute appears
			// only when its dictionary entry exists, except inreplyto, which depends on the reply
			// target being found on this page.
			xmlWriter_0.WriteStartElement("text");
			this.WriteXfdfAttributes(xmlWriter_0);
            if (this.GetEngineDictionary().imethod_47("Name"))
            {
                xmlWriter_0.WriteAttributeString("icon", IconNameConverter.smethod_0(this.Icon));
            }

            if (this.GetEngineDictionary().imethod_47("State"))
            {
                xmlWriter_0.WriteAttributeString("state", AnnotationStateConverter.smethod_0(this.State));
            }

            if (this.GetEngineDictionary().imethod_47("StateModel"))
            {
                xmlWriter_0.WriteAttributeString("statemodel", StateModelConverter.smethod_0(this.GetStateModel()));
            }

            if (this.InReplyTo != null)
            {
                // The reply target is exported by its Name, which ReadXml resolves back against
                // the page's annotations.
                xmlWriter_0.WriteAttributeString("inreplyto", this.InReplyTo.Name);
            }

            if (this.GetEngineDictionary().imethod_47("RT"))
            {
                xmlWriter_0.WriteAttributeString("replyType", ReplyTypeConverter.smethod_1(this.ReplyType));
            }

            this.WriteXfdfElements(xmlWriter_0);
			xmlWriter_0.WriteEndElement();
		}
        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>

		public AnnotationState State
		{
			get
			{
                // State is interpreted only when a StateModel entry exists; without one the result
                // is Undefined even if a State entry is present. With a model but no State entry,
                // a Marked model reads as Unmarked and a Review model as None, so StateModel
                // Review with no State gives None.
                string objA = PdfDictionaryHelper.smethod_0(this.GetEngineDictionary(), "StateModel");

                if (objA != null)
                {
                    string objB = PdfDictionaryHelper.smethod_0(this.GetEngineDictionary(), "State");

                    if (objB == null)
                    {
                        if (objA == "Marked")
                        {
                            return AnnotationState.Unmarked;
                        }

                        if (objA == "Review")
                        {
                            return AnnotationState.None;
                        }

                        return AnnotationState.Undefined;
                    }

                    // Recognized state strings map to their enum values, and any other string
                    // gives Undefined.
                    switch (objB)
                    {
                        case "Marked":
                            return AnnotationState.Marked;

                        case "Unmarked":
                            return AnnotationState.Unmarked;

                        case "Accepted":
                            return AnnotationState.Accepted;

                        case "Rejected":
                            return AnnotationState.Rejected;

                        case "Cancelled":
                            return AnnotationState.Cancelled;

                        case "Completed":
                            return AnnotationState.Completed;

                        case "None":
                            return AnnotationState.None;

                        default:
                            return AnnotationState.Undefined;
                    }
                }

                return AnnotationState.Undefined;
			}
			
			set
			{
				string string_ = AnnotationStateConverter.smethod_0(value);
				// State is written as a PDF string, not a name, and StateModel is left untouched,
				// so a state set without a model still reads back as Undefined.
				this.GetEngineDictionary().imethod_46("State", new PdfString((PdfModel.IPdfContext) this.GetEngineDictionary(), string_));
			}
		}

		internal override void ReadXml(System.Xml.XmlReader xmlReader_0)
		{
			// Shared markup attributes are read first, while the reader is still on the element's
			// attributes; the element contents are read last through XfdfReader.GetElements.
			this.ReadXfdfAttributes(xmlReader_0);
			
            if (xmlReader_0.MoveToAttribute("icon"))
            {
                this.Icon = IconNameConverter.smethod_1(xmlReader_0.GetAttribute("icon"));
            }

            if (xmlReader_0.MoveToAttribute("state")) {
                this.State = AnnotationStateConverter.smethod_1(xmlReader_0.GetAttribute("state"));
            }

            if (xmlReader_0.MoveToAttribute("statemodel"))
            {
                this.SetStateModel(StateModelConverter.smethod_1(xmlReader_0.GetAttribute("statemodel")));
            }

			// The reply target is matched by Name only among annotations already on the page when
			// this note is read; with no match InReplyTo is left unset.
			if(xmlReader_0.MoveToAttribute("inreplyto"))
			{
				string string_ = xmlReader_0.GetAttribute("inreplyto");

				foreach(Annotation annotation in this.GetPage2().Annotations)
				{
					if(annotation.Name == string_)
					{
                        this.InReplyTo = annotation;
						break;
					}
				}
			}

            if (xmlReader_0.MoveToAttribute("replyType"))
            {
                this.ReplyType = ReplyTypeConverter.smethod_2(xmlReader_0.GetAttribute("replyType"));
            }

            this.ReadXfdfElements(XfdfReader.GetElements(xmlReader_0));
		}

		/// <summary>
		/// Accepts the visitor to process this annotation.
		/// </summary>
		/// <param name="visitor">The visitor.</param>
		public override void Accept(AnnotationSelector visitor)
		{
            // Passing this as a TextAnnotation selects the Visit(TextAnnotation) overload, which
            // adds the note only when the selector's target is also a TextAnnotation.
            visitor.Visit(this);
		}

		internal TextAnnotation(IAnnotationDictionary annotDict, Document document)
			: base(annotDict, document)
		{
		}

		/// <summary>
		/// Creates new text annotation.
		/// </summary>
		/// <param name="page">The page where annotation is on.</param>
		/// <param name="rect">Top left and right bottom corners coordinates of the rect.</param>
		public TextAnnotation(Page page, Rectangle rect)
			: base(page, rect)
		{
			// Subtype Text marks the new dictionary as a note annotation.
			this.GetEngineDictionary().imethod_50("Subtype", new PdfName("Text"));
		}

        /// <summary>
        /// StateModel is stored as a PDF string and mapped through the state-model converter in
        /// both directions; the State getter reads the same entry to decide how State is
        /// interpreted.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal AnnotationStateModel GetStateModel()
        {
            return StateModelConverter.smethod_1(PdfDictionaryHelper.smethod_0(this.GetEngineDictionary(), "StateModel"));
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal void SetStateModel(AnnotationStateModel annotationStateModel_0)
        {
            this.GetEngineDictionary().imethod_46("StateModel", new PdfString((PdfModel.IPdfContext) this.GetEngineDictionary(), StateModelConverter.smethod_0(annotationStateModel_0)));
        }
	}

}
