/*
 * Adds the markup entries shared by annotation subclasses: title, rich text, creation date,
 * subject, popup, opacity, reply target and reply type, each read from and written to the
 * annotation's engine dictionary under its own key. The XFDF hooks move the same entries between
 * that dictionary and XML. The attribute writer and reader call the base class first and then
 * handle this level's keys, while the element hooks exchange contents, rich text and a nested
 * popup. A popup read from XML is created, linked back through its Parent entry and added to the
 * page before it reads its own XML.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using DraneZo;
using DraneZo.InteractiveFeatures;
using DorroNix;
using PdfConversion;
using PdfModel;


namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Base class for XFDF annotations
	/// </summary>
	public abstract class MarkupAnnotation
		: Annotation
	{
		/// <summary>
		/// Cached popup object, filled lazily by the Popup getter or directly by its setter; once
		/// set, it is returned without rereading the dictionary.
		/// </summary>
		private PopupAnnotation popupAnnotation_0;

		internal MarkupAnnotation(IAnnotationDictionary interface14_1, Document document_1) 
			: base(interface14_1, document_1)
		{	
		}

		/// <summary>
		/// Protected constructor
		/// </summary>
		/// <param name="page">Page where annotation is on</param>
		/// <param name="rect">Rectangle</param>
		protected MarkupAnnotation(Page page, Rectangle rect) 
			: base(page, rect) 
		{
		}

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>	
		public string Title
		{
			get
			{
				return PdfDictionaryHelper.smethod_0(this.GetEngineDictionary(), "T");
			}

			set
			{
				// Null is stored as an empty string, so a cleared title still leaves a T entry in
				// the dictionary.
				string string_ = value == null ? string.Empty : value;
				this.GetEngineDictionary().imethod_46("T", new PdfString((IPdfContext)this.GetEngineObject(), string_));
			}
		}

        /// <summary>
        /// Gets or sets the rich text.
        /// </summary>
        /// <value>The rich text.</value>
		public string RichText
		{
			get
			{
				// An IDateValue entry is read through the same string helper as Title, and a
				// stream entry is read to the end as text; an absent RC entry, or one of any other
				// kind, gives null.
				if (this.GetEngineDictionary().imethod_47("RC"))
				{
					if (this.GetEngineDictionary().imethod_43("RC") is IDateValue)
					{
						return PdfDictionaryHelper.smethod_0(this.GetEngineDictionary(), "RC");
					}

                    if (this.GetEngineDictionary().imethod_43("RC") is ns5.IPdfStream)
                    {
                        using (StreamReader reader = new StreamReader(PdfDictionaryHelper.smethod_2(this.GetEngineDictionary(), "RC")))
                        {
                            return reader.ReadToEnd();
                        }
                    }  
                }
				    
                return null;
			}
			
			set
			{
				this.GetEngineDictionary().imethod_46("RC", new PdfString((IPdfContext)this.GetEngineDictionary(), value));
			}
		}

        /// <summary>
        /// Gets the creation date.
        /// </summary>
        /// <value>The creation date.</value>
		public DateTime CreationDate
		{
			get
			{
				// Without a CreationDate entry the getter returns DateTime.MinValue rather than
				// failing. There is no setter; XFDF import writes the entry directly.
				if (this.GetEngineDictionary().imethod_47("CreationDate"))
				{
					return PdfObjectFactory.smethod_41((IDateValue)this.GetEngineDictionary().imethod_43("CreationDate")).imethod_0();
				}

                return DateTime.MinValue;
			}
		}

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>The subject.</value>
		public string Subject
		{
 			get
			{
				return PdfDictionaryHelper.smethod_0(this.GetEngineDictionary(), "Subj");
 			}

			set
			{
				string string_ = value == null ? string.Empty : value;
				this.GetEngineDictionary().imethod_46("Subj", new PdfString((IPdfContext)this.GetEngineObject(), string_));
			}
		}

        /// <summary>
        /// Gets or sets the popup.
        /// </summary>
        /// <value>The popup.</value>
		public PopupAnnotation Popup
		{
			get
			{
				// Lookup runs only while nothing is cached and an engine object exists; if the
				// dictionary has no Popup entry the field stays null and the lookup is repeated on
				// the next call.
				if (this.GetEngineObject() != null && this.popupAnnotation_0 == null)
				{
					if (this.GetEngineDictionary().imethod_47("Popup"))
					{
						this.popupAnnotation_0 = (PopupAnnotation) Annotation.CreateFromDictionary(this.GetEngineDictionary().imethod_43("Popup").imethod_22(), this.GetPage2());						
					}

					return this.popupAnnotation_0;
				}

				return this.popupAnnotation_0;
			}
			
			set
			{
				this.popupAnnotation_0 = value;
				// The field and the dictionary entry are updated together, so the cached object
				// and the stored reference name the same popup.
				this.GetEngineDictionary().imethod_46("Popup", this.popupAnnotation_0.GetEngineObject());
			}
		}

        /// <summary>
        /// Gets or sets the opacity.
        /// </summary>
        /// <value>The opacity.</value>
		public double Opacity
		{
			get
			{
				// An absent CA entry reads as 1.0, fully opaque.
				return PdfDictionaryHelper.smethod_7(this.GetEngineDictionary(), "CA", 1.0);
			}
			
			set
			{
				this.GetEngineDictionary().imethod_46("CA", new PdfNumber(value));
                // Among this class's setters, only this one raises the change notification.
                this.NotifyChanged();
			}
		}

        /// <summary>
        /// Gets or sets the in reply to.
        /// </summary>
        /// <value>The in reply to.</value>
		public Annotation InReplyTo
		{
			get
			{
				try
				{
					// The reply target is found by name: the NM value of the IRT dictionary is
					// matched against the Name of each annotation on the same page, and the first
					// match is returned. No match on this page yields null, and so does an
					// ApplicationException thrown during the lookup.
					if (this.GetEngineDictionary().imethod_47("IRT"))
					{
						IPdfDictionary dict = this.GetEngineDictionary().imethod_43("IRT").imethod_18();
						string name = dict.imethod_43("NM").ToString();

						foreach (Annotation annotation in this.GetPage2().Annotations)
						{
							if (annotation.Name == name)
							{
								return annotation;
							}
						}
					}
				}
                catch (ApplicationException) { }

				return null;
			}
			
			set
			{
				// Stores a reference to the target's engine object, not its name; the getter
				// resolves it back through the name.
				this.GetEngineDictionary().imethod_46("IRT", value.GetEngineObject());
			}
		}

        /// <summary>
        /// Gets or sets the type of the reply.
        /// </summary>
        /// <value>The type of the reply.</value>
		public ReplyType ReplyType
		{
			get
			{
                // RT is read as a name and mapped through the reply-type converter; the setter
                // writes the converted value back as a PDF name.
                return ReplyTypeConverter.smethod_2(PdfDictionaryHelper.smethod_1(this.GetEngineDictionary(), "RT"));
			}
			
			set
			{
				string string_ = ReplyTypeConverter.smethod_0(value);
				this.GetEngineDictionary().imethod_46("RT", new PdfName(string_));
			}
		}

		/// <summary>
		/// Writes the XFDF attributes of the annotation.
		/// </summary>
		/// <param name="writer">The XML writer.</param>
		protected internal override void WriteXfdfAttributes(XmlWriter writer)
		{
			// Base attributes go first, and every attribute here must precede WriteXfdfElements,
			// because XmlWriter takes no attributes after an element's content.
			base.WriteXfdfAttributes(writer);

			if (this.Title != null)
			{
				writer.WriteAttributeString("title", this.Title);
			}

            if (this.GetEngineDictionary().imethod_47("CreationDate"))
            {
                // The creation date is copied as the stored string rather than through
                // CreationDate, so its text form is kept unchanged.
                writer.WriteAttributeString("creationdate", PdfDictionaryHelper.smethod_0(this.GetEngineDictionary(), "CreationDate"));
            }

            if (this.GetEngineDictionary().imethod_47("CA"))
            {
                // Invariant culture keeps the decimal point as '.', so 0.5 is written as "0.5",
                // matching the parse in ReadXfdfAttributes.
                writer.WriteAttributeString("opacity", this.Opacity.ToString(base.invariantCulture));
            }

            if (this.GetEngineDictionary().imethod_47("Subj"))
            {
                writer.WriteAttributeString("subject", this.Subject);
            }
		}

		/// <summary>
		/// Writes the XFDF elements of the annotation.
		/// </summary>
		/// <param name="writer">The XML writer.</param>
		protected internal override void WriteXfdfElements(XmlWriter writer)
		{
			// Rich text takes precedence, so plain contents are not written when it exists. The
			// XML declaration that ReadXfdfElements prepends is stripped, along with CR and LF
			// characters, and the rest is written raw so its markup becomes child XML rather than
			// escaped text.
			if (RichText != null)
			{
				writer.WriteStartElement("contents-richtext");
                writer.WriteRaw(RichText.Replace(@"<?xml version=""1.0""?>", "").Replace("\r", "").Replace("\n", ""));
				writer.WriteEndElement();
			}
			else
                if (Contents != null)
            {
                writer.WriteStartElement("contents");
                writer.WriteString(Contents);
                writer.WriteEndElement();
            }
            // The popup is nested inside this annotation's element through its own WriteXml.
            if (Popup != null) { 
                Popup.WriteXml(writer);
            }

		}
       
		/// <summary>
		/// Reads the XFDF attributes of the annotation.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		protected internal override void ReadXfdfAttributes(XmlReader reader)
		{
			base.ReadXfdfAttributes(reader);
			
            if (reader.MoveToAttribute("title"))
            {
                this.Title = reader.GetAttribute("title");
            }

            if (reader.MoveToAttribute("creationdate"))
            {
                string string_ = reader.GetAttribute("creationdate");
                // The imported creation date is stored verbatim as a string, matching how the
                // writer copies it out.
                this.GetEngineDictionary().imethod_46("CreationDate", new PdfString((IPdfContext)this.GetEngineDictionary(), string_));
            }


			if(reader.MoveToAttribute("opacity"))
			{
                // Parsing uses invariant culture, and a value that is not a number makes
                // double.Parse throw; the Opacity setter also raises the change notification.
                this.Opacity = double.Parse(reader.GetAttribute("opacity"), base.invariantCulture);
			}

			if(reader.MoveToAttribute("subject"))
			{
                this.Subject = reader.GetAttribute("subject");
			}
		}
        /// <summary>Reads the XFDF elements.</summary>
        /// <param name="table">The table.</param>
		protected internal override void ReadXfdfElements(Hashtable table)
		{
            // if there is a rich-text content, use it

			if(table.ContainsKey("contents-richtext"))
			{
				string richText = (string)table["contents-richtext"];
                // The declaration prepended here is the one WriteXfdfElements removes on export.
                this.RichText = @"<?xml version=""1.0""?>" + richText;
				XmlTextReader xmlReader = new XmlTextReader(new StringReader(richText));
				// With no resolver, external references in the rich text are not fetched while it
				// is scanned.
				xmlReader.XmlResolver = null;
				// Each text node is appended to Contents, so "<body><p>Hi</p><p>there</p></body>"
				// adds "Hithere" with no separator, on top of any contents already set.
				while (xmlReader.Read())
				{
                    if (xmlReader.NodeType == XmlNodeType.Text)
                    {
                        this.Contents += xmlReader.ReadString();
                    }
				}
			}
            if (table.ContainsKey("contents"))
            {
                // A plain contents element, if also present, replaces the text gathered from rich
                // text because it is applied afterwards.
                this.Contents = (string)table["contents"];
            }

			if(table.ContainsKey("popup"))
			{
				// create popup
				XmlTextReader reader = new XmlTextReader(new StringReader((string)table["popup"]));
				reader.XmlResolver = null;
				// Moves the reader onto the popup element so the popup's ReadXml can read its
				// attributes.
				reader.Read();

                // The popup starts with a trivial rectangle, gets its Parent set to this
                // annotation and is added to the page before ReadXml fills in its values from the
                // XML.
                this.Popup = new PopupAnnotation(this.GetPage2(), Rectangle.Trivial);
                this.Popup.GetEngineDictionary().imethod_46("Parent", this.GetEngineObject());
				this.GetPage2().Annotations.Add(this.Popup);
                    
                this.Popup.ReadXml(reader);
			}
		}
	}

}
