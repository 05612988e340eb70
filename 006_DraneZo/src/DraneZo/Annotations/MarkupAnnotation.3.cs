/*
 * Implements the common behaviour of markup annotations. It reads and writes their XFDF attributes
 * and elements and exposes dictionary-backed properties: title, subject, creation date, opacity,
 * rich text, popup, reply target and reply type. It also keeps a review or marked state in a
 * hidden text-annotation reply and builds content-stream operators for line endings. Most
 * properties read and write keys of the collection returned by hcko(), so XFDF import goes through
 * the same setters callers use. An imported inreplyto name is held in a field and matched against
 * the annotations of hckw() by __naac97071e85e632cb0f8d4a5. Every state method goes through
 * FindReviewReply, and every line-ending builder sizes its shape from GetScaledBorderWidth.
 */
using DraneZo.Operators;
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// MarkupAnnotation class is the base class for annotation types that
    /// enable user to add comments and opinions to a PDF document. Implements
    /// DraneZo.Annotations.Annotation.
    /// </summary>
    public abstract class MarkupAnnotation : DraneZo.Annotations.Annotation, DraneZo.Annotations.Annotation.abuz
    {
        /// <summary>
        /// Cached popup; the Popup getter fills it on first access from the Popup key, and the
        /// setter overwrites it together with that key.
        /// </summary>
        private PopupAnnotation popup;
        /// <summary>
        /// Name taken from an XFDF inreplyto attribute; it stays here until
        /// __naac97071e85e632cb0f8d4a5 looks for an annotation whose Name equals it.
        /// </summary>
        private string inReplyToName;

        /// <summary>
        /// Every constructor ends with SetDefaultCreationDate, so a wrapped dictionary that already
        /// has CreationDate keeps it, while one without it gets the current local time.
        /// </summary>
        internal MarkupAnnotation(IContentStream2 pdfDictionary, DraneZo.Document document)
        : base(pdfDictionary, document)
        {
            this.SetDefaultCreationDate();
        }

        public MarkupAnnotation(DraneZo.Document document)
        : base(document)
        {
            this.SetDefaultCreationDate();
        }

        protected MarkupAnnotation(DraneZo.Page page, DraneZo.Rectangle rect)
        : base(page, rect)
        {
            this.SetDefaultCreationDate();
        }

        /// <summary>
        /// Writes the base attributes first, then each markup attribute only when its source is
        /// present. A missing title, date, opacity, subject, reply target or reply type leaves the
        /// attribute out rather than writing an empty value.
        /// </summary>
        protected internal override void WriteXfdfAttributes(System.Xml.XmlWriter writer)
        {
            base.WriteXfdfAttributes(writer);

            if (this.Title != null)
            {
                writer.WriteAttributeString("title", this.Title);
            }

            // The test is on the key itself, so a creation date set by SetDefaultCreationDate
            // during construction is always written.
            if (this.hcko().__n2df2806579443dbb33beeca3("CreationDate"))
            {
                writer.WriteAttributeString("creationdate", DictionaryHelper.cdqs(this.hcko(), "CreationDate"));
            }

            if (this.hcko().__n2df2806579443dbb33beeca3("CA"))
            {
                // Opacity is formatted with hcjo, the same provider ReadXfdfAttributes passes to
                // Double.Parse, so the text round-trips between export and import.
                writer.WriteAttributeString("opacity", this.Opacity.ToString(this.hcjo));
            }

            if (this.hcko().__n2df2806579443dbb33beeca3("Subj"))
            {
                writer.WriteAttributeString("subject", this.Subject);
            }

            if (this.InReplyTo != null)
            {
                // InReplyTo runs its full lookup here, and the attribute carries the target's
                // Name, which is the value ReadXfdfAttributes later stores in inReplyToName.
                writer.WriteAttributeString("inreplyto", this.InReplyTo.Name);
            }

            if (this.hcko().__n2df2806579443dbb33beeca3("RT"))
            {
                // Written with ReplyTypeConverter.fyjt, while the RT dictionary entry is written
                // with fyjs; ReadXfdfAttributes reads the attribute back with fyju.
                writer.WriteAttributeString("replyType", ReplyTypeConverter.fyjt(this.ReplyType));
            }
        }

        /// <summary>
        /// Rich text takes priority: when RichText is set, Contents is not written at all. The
        /// popup, if any, writes its own markup after the text element.
        /// </summary>
        protected internal override void WriteXfdfElements(System.Xml.XmlWriter writer)
        {
            if (this.RichText != null)
            {
                writer.WriteStartElement("bdy:richText");
                // The XML declaration is removed and &apos; turned back into an apostrophe before
                // the text is written raw, so the rich body is nested as markup rather than
                // escaped text.
                writer.WriteRaw(DictionaryHelper.cdso(this.RichText).Replace("<?xml version=\"1.0\"?>", string.Empty).Replace("&apos;", "'"));
                writer.WriteEndElement();
            }
            else if (this.Contents != null)
            {
                writer.WriteStartElement("contents-richtext");
                // Plain contents go through WriteString, so the XmlWriter escapes characters such
                // as < and &.
                writer.WriteString(this.Contents);
                writer.WriteEndElement();
            }

            if (this.Popup != null)
            {
                this.Popup.__ncefea74a214127c3939efaf0(writer);
            }
        }

        /// <summary>
        /// Each attribute is applied only when MoveToAttribute finds it, so absent attributes leave
        /// the current values, including the default creation date, untouched.
        /// </summary>
        protected internal override void ReadXfdfAttributes(XmlReader reader)
        {
            base.ReadXfdfAttributes(reader);
            if (reader.MoveToAttribute("title"))
            {
                this.Title = reader.GetAttribute("title");
            }

            if (reader.MoveToAttribute("creationdate"))
            {
                string creationDateStr = reader.GetAttribute("creationdate");
                // The date string is stored as read, without conversion through DateTime, so its
                // original text is kept.
                this.hcko().__n0b2088b2941d5cfd5cadc479("CreationDate", new PdfString((INodeBase)this.hcko(), creationDateStr));
            }

            if (reader.MoveToAttribute("opacity"))
            {
                // Double.Parse throws a FormatException when the attribute is not a number under
                // hcjo; nothing here catches it.
                this.Opacity = Double.Parse(reader.GetAttribute("opacity"), this.hcjo);
            }

            if (reader.MoveToAttribute("subject"))
            {
                this.Subject = reader.GetAttribute("subject");
            }

            // The reply target cannot be bound here, because the named annotation may not exist
            // yet. Only the name is stored, and the annotation is handed to Document2.hebc.
            if (reader.MoveToAttribute("inreplyto"))
            {
                this.inReplyToName = reader.GetAttribute("inreplyto");
                Document2.hebc(this);
            }

            if (reader.MoveToAttribute("replyType"))
            {
                this.ReplyType = ReplyTypeConverter.fyju(reader.GetAttribute("replyType"));
            }
        }

        /// <summary>
        /// Scans the annotations of hckw() and sets InReplyTo to the first one whose Name equals
        /// inReplyToName. When none matches, InReplyTo is left as it was. A null inReplyToName
        /// matches annotations whose Name is null.
        /// </summary>
        internal override void __naac97071e85e632cb0f8d4a5()
        {
            foreach (DraneZo.Annotations.Annotation annot in this.hckw().Annotations)
            {
                if (annot.Name == this.inReplyToName)
                {
                    this.InReplyTo = annot;
                    return;
                }
            }
        }

        /// <summary>
        /// Handles bdy:richText, contents-richtext and popup entries in that order, so a
        /// contents-richtext entry replaces any text gathered from the rich body.
        /// </summary>
        protected internal override void ReadXfdfElements(System.Collections.Generic.Dictionary<string, string> table)
        {
            if (table.ContainsKey("bdy:richText"))
            {
                string value = DictionaryHelper.cdsq(table["bdy:richText"]);

                // A declaration is prepended when missing, because RichText is kept with one and
                // WriteXfdfElements strips exactly that string on export.
                if (!value.StartsWith("<?xml"))
                {
                    value = "<?xml version=\"1.0\"?>" + value;
                }

                this.RichText = value;

                // DTD processing is prohibited, so input containing a DOCTYPE makes Read throw
                // instead of expanding entities.
                XmlTextReader xmlreader = new XmlTextReader(new StringReader(value));
                xmlreader.DtdProcessing = DtdProcessing.Prohibit;
                string content = string.Empty;
                // Concatenates every text node in document order. For example, a body <p>Hi
                // <b>there</b></p> gives "Hi there", which is appended to Contents; a null
                // Contents simply becomes the gathered text.
                while (xmlreader.Read())
                {
                    if (xmlreader.NodeType == XmlNodeType.Text)
                    {
                        content += xmlreader.ReadString();
                    }
                }

                this.Contents += content;
            }

            if (table.ContainsKey("contents-richtext"))
            {
                this.Contents = table["contents-richtext"];
            }

            if (table.ContainsKey("popup"))
            {
                // Read is called once so the reader sits on the popup's first node before
                // __n86a2db227d1b8c7d585f6512 consumes it.
                XmlTextReader xmlreader = new XmlTextReader(new StringReader(table["popup"]));
                xmlreader.DtdProcessing = DtdProcessing.Prohibit;
                xmlreader.Read();
                // The popup is created with Rectangle.Trivial; its real values come from the XFDF
                // data read after it is linked and added.
                this.Popup = new PopupAnnotation(this.hckw(), Rectangle.Trivial);
                // The Parent key is set to this annotation's hckn() before the popup is added to
                // the annotations of hckw(), so the popup points back to its owner.
                this.Popup.hcko().__n0b2088b2941d5cfd5cadc479("Parent", this.hckn());
                this.hckw().Annotations.Add(this.Popup);
                this.Popup.__n86a2db227d1b8c7d585f6512(xmlreader);
            }
        }

        /// <summary>
        /// Only fills in a missing date, so reading an existing PDF never overwrites a stored
        /// CreationDate. A null hcko() skips the step entirely.
        /// </summary>
        private void SetDefaultCreationDate()
        {
            // set creation date if it's not set
            if (((this.hcko() != null) && (!this.hcko().__n2df2806579443dbb33beeca3("CreationDate"))))
            {
                // Uses DateTime.Now, so the stamp is in local time, formatted as text by
                // DictionaryHelper.cdru.
                string displayStr = DictionaryHelper.cdru(DateTime.Now);
                this.hcko().__n015ae0946d4d309b01699e0f("CreationDate", new PdfString((INodeBase)this.hckn(), displayStr));
            }
        }

        /// <summary>
        /// Gets or sets Title of the annotation. Corresponds to T key.
        /// A null value is stored as an empty string.
        /// </summary>
        public string Title
        {
            // Read straight from the T key on each access; nothing is cached.
            get { return DictionaryHelper.cdqs(this.hcko(), "T"); }
            set
            {
                // A null title is stored as an empty string rather than removing the T key, so the
                // key is present after any assignment.
                string v = value == null ? string.Empty : value;
                this.hcko().__n0b2088b2941d5cfd5cadc479("T", new PdfString((INodeBase)this.hckn(), v));
                // After the key is written, this annotation is passed to
                // __ne89caf9caab6b4ebefc38982.
                this.__ne89caf9caab6b4ebefc38982(this);
            }
        }

        /// <summary>
        /// Gets or sets the rich text string that shall be displayed in the pop-up window when the annotation is opened.
        /// Denotes PDF 1.6 (and later) "RC" key.
        /// </summary>
        public string RichText
        {
            // Delegates to GetRichTextContent, so RC stored either as a string or as a stream is
            // returned as text, and null when RC is absent.
            get { return GetRichTextContent(this.hcko()); }
            set
            {
                // Unlike Title and Subject, a null value is not mapped to empty; it is passed into
                // the PdfString as is. After writing, __n6392c5c36768a72822fd4068 is called, as
                // the Opacity setter also does.
                this.hcko().__n0b2088b2941d5cfd5cadc479("RC", new PdfString((INodeBase)this.hcko(), value));
                this.__n6392c5c36768a72822fd4068();
            }
        }

        /// <summary>
        /// Static so it can read RC from any collection, not only this annotation's. It returns the
        /// text of an IDocumentNode value, reads an IBranchNode value to its end through a
        /// StreamReader, and returns null for any other kind or a missing key.
        /// </summary>
        internal static string GetRichTextContent(INamedObjectCollection appearanceDict)
        {
            if (appearanceDict.__n2df2806579443dbb33beeca3("RC"))
            {
                if (appearanceDict.__n85d06b0286da354e233fcb2b("RC") is IDocumentNode)
                {
                    return DictionaryHelper.cdqs(appearanceDict, "RC");
                }
                else if (appearanceDict.__n85d06b0286da354e233fcb2b("RC") is IBranchNode)
                {
                    // The using block disposes the reader, and with it the stream cdqu returns,
                    // once the whole text has been read.
                    using (StreamReader sr = new StreamReader(DictionaryHelper.cdqu(appearanceDict, "RC")))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets or sets the creation date of the annotation.
        /// Corresponds to CreationDate key.
        /// If no value exists, returns DateTime.MinValue.
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                // Without a CreationDate key the getter returns DateTime.MinValue rather than
                // throwing, so callers can test for that value.
                if (this.hcko().__n2df2806579443dbb33beeca3("CreationDate"))
                {
                    return PdfObjectFactory.gcti((IDocumentNode)this.hcko().__n85d06b0286da354e233fcb2b("CreationDate")).__nb2ad29ba93a5c32eaf47706f();
                }

                return DateTime.MinValue;
            }

            set
            {
                // A null hcko() makes the setter do nothing. Otherwise an existing key is replaced
                // through __n0b2088b2941d5cfd5cadc479, and a missing one is added through
                // __n015ae0946d4d309b01699e0f, the same call SetDefaultCreationDate uses.
                if (this.hcko() != null)
                {
                    string displayStr = DictionaryHelper.cdru(value);
                    if (this.hcko().__n2df2806579443dbb33beeca3("CreationDate"))
                    {
                        this.hcko().__n0b2088b2941d5cfd5cadc479("CreationDate", new PdfString((INodeBase)this.hckn(), displayStr));
                        return;
                    }

                    this.hcko().__n015ae0946d4d309b01699e0f("CreationDate", new PdfString((INodeBase)this.hckn(), displayStr));
                }
            }
        }

        /// <summary>
        /// Gets or sets Subject of the annotation. Corresponds to Subj key.
        /// A null value is stored as an empty string.
        /// </summary>
        public string Subject
        {
            // Read from the Subj key on each access; the XFDF writer emits it only when Subj
            // exists.
            get { return DictionaryHelper.cdqs(this.hcko(), "Subj"); }
            set
            {
                // A null subject is stored as an empty string, the same rule as Title.
                string v = value == null ? string.Empty : value;
                this.hcko().__n0b2088b2941d5cfd5cadc479("Subj", new PdfString((INodeBase)this.hckn(), v));
            }
        }

        /// <summary>
        /// Gets or sets PopupAnnotation instance defining location for popup window for editing text
        /// of MarkupAnnotation.
        /// Corresponds to Popup key.
        /// </summary>
        public PopupAnnotation Popup
        {
            get
            {
                // When hckn() is null, or a popup is already cached, the cached field is returned
                // as is. This means a null hckn() never triggers a dictionary lookup.
                if (((this.hckn() == null) || (this.popup != null)))
                {
                    return this.popup;
                }

                if (this.hcko().__n2df2806579443dbb33beeca3("Popup"))
                {
                    // Wraps the Popup entry's GetDocument() as an annotation through
                    // Annotation.hcld and caches it, so later calls return the same instance.
                    this.popup = (PopupAnnotation)Annotation.hcld(this.hcko().__n85d06b0286da354e233fcb2b("Popup").GetDocument(), this.hckw());
                }

                return this.popup;
            }

            set
            {
                // The field and the Popup key are updated together. Assigning null throws a
                // NullReferenceException when the setter calls popup.hckn().
                this.popup = value;
                this.hcko().__n0b2088b2941d5cfd5cadc479("Popup", this.popup.hckn());
            }
        }

        /// <summary>
        /// Gets or sets the constant opacity value to be used in painting the annotation. 
        /// This value applies to all visible elements of the annotation in its closed state
        /// (including its background and border) but not to the popup window that appears when
        /// the annot is opened.
        /// </summary>
        public double Opacity
        {
            // With no CA key, 1 is used, matching the PDF default of fully opaque.
            get { return DictionaryHelper.cdqz(this.hcko(), "CA", 1); }
            set
            {
                // The value is stored unchanged; nothing here clamps it to the 0 to 1 range.
                this.hcko().__n0b2088b2941d5cfd5cadc479("CA", new PdfNumber(value));
                this.__n6392c5c36768a72822fd4068();
            }
        }

        /// <summary>
        /// Returns IRT's GetDocument() only when the entry reports IsString(); an absent IRT, a
        /// null entry or a non-string entry gives null. FindReviewReply relies on this to compare
        /// replies against this annotation.
        /// </summary>
        internal IContentStream2 GetInReplyToReference()
        {
            IContentStream2 annotDict = null;
            if (this.hcko().__n2df2806579443dbb33beeca3("IRT"))
            {
                IDocumentObject pdfObject = this.hcko().__n85d06b0286da354e233fcb2b("IRT");
                if (pdfObject != null)
                {
                    if (pdfObject.IsString())
                    {
                        annotDict = pdfObject.GetDocument();
                    }
                }
            }

            return annotDict;
        }

        /// <summary>
        /// Gets or sets the annotation of which current markup annotation
        /// is a reply to.
        /// </summary>
        public DraneZo.Annotations.Annotation InReplyTo
        {
            // Tries three matches against the annotations of hckw(), returning the first hit.
            // First, when IRT IsString(), it looks for a MarkupAnnotation whose hckn().GetLength()
            // equals that of IRT's document. Second, it looks for an annotation whose P entry is
            // the same object as IRT. Third, it reads P through IRT's proxy and compares P's text
            // with annotation Names. Any PdfException, or no match, gives null.
            get
            {
                try
                {
                    if (this.hcko().__n2df2806579443dbb33beeca3("IRT"))
                    {
                        IDocumentObject irt = this.hcko().__n85d06b0286da354e233fcb2b("IRT");

                        if ((irt != null))
                        {
                            if (irt.IsString())
                            {
                                int inReplyToDict = irt.GetDocument().GetLength();
                                foreach (DraneZo.Annotations.Annotation annot in this.hckw().Annotations)
                                {
                                    if (annot is MarkupAnnotation)
                                    {
                                        if (annot.hckn().GetLength() == inReplyToDict)
                                        {
                                            return annot;
                                        }
                                    }
                                }
                            }

                            foreach (DraneZo.Annotations.Annotation annot in this.hckw().Annotations)
                            {
                                if (irt == annot.hcko().__n85d06b0286da354e233fcb2b("P"))
                                {
                                    return annot;
                                }
                            }
                        }

                        INamedObjectCollection irtDictProxy = this.hcko().__n85d06b0286da354e233fcb2b("IRT").__nce988007bbac7410c647fb11();

                        if (irtDictProxy.__n2df2806579443dbb33beeca3("P"))
                        {
                            // The name comparison runs only when P carries an action or
                            // attributes. When neither applies, the getter falls through to null.
                            if (irtDictProxy["P"].GetAction() != null || irtDictProxy["P"].GetAttributes() != null)
                            {
                                string replyToName = irtDictProxy.__n85d06b0286da354e233fcb2b("P").ToString();
                                foreach (DraneZo.Annotations.Annotation annot in this.hckw().Annotations)
                                {
                                    if (annot.Name == replyToName)
                                    {
                                        return annot;
                                    }
                                }
                            }
                        }
                    }

                    return null;
                }
                catch (PdfException)
                {
                    return null;
                }
            }

            set
            {
                // Stores the target's hckn() under IRT. A null value throws a
                // NullReferenceException here, because nothing removes the key.
                this.hcko().__n0b2088b2941d5cfd5cadc479("IRT", value.hckn());
            }
        }

        /// <summary>
        /// Gets or sets type of reply set for current annotation. Associated with "RT" PDF entry.
        /// </summary>
        public DraneZo.Annotations.ReplyType ReplyType
        {
            // RT is read as a name with cdqt and converted by fyju. The setter writes a PdfName
            // built with fyjs, so both directions go through ReplyTypeConverter.
            get { return ReplyTypeConverter.fyju(DictionaryHelper.cdqt(this.hcko(), "RT")); }
            set
            {
                string typeAsStr = ReplyTypeConverter.fyjs(value);
                this.hcko().__n0b2088b2941d5cfd5cadc479("RT", new PdfName(typeAsStr));
            }
        }

        /// <summary>
        /// Resets the hidden reply to model Undefined and state None but keeps it in the annotation
        /// list. When there is no reply, the call does nothing.
        /// </summary>
        public void ClearState()
        {
            TextAnnotation stateAnnot = this.FindReviewReply();
            if (stateAnnot != null)
            {
                stateAnnot.hdah(AnnotationStateModel.Undefined);
                stateAnnot.hdaf(AnnotationState.None);
            }
        }

        /// <summary>
        /// Finds or creates the hidden reply, sets model Review and the state, then rewrites its
        /// Contents from a resource format string with the state text and userName. It also makes
        /// userName the reply's Title.
        /// </summary>
        public void SetReviewState(AnnotationState state, string userName)
        {
            TextAnnotation stateAnnot = this.FindReviewReply();
            if (stateAnnot == null)
            {
                stateAnnot = this.CreateStateAnnotation();
            }

            stateAnnot.hdah(AnnotationStateModel.Review);
            // Marked and Unmarked belong to the Marked model, so under Review they are stored as
            // None rather than kept.
            if ((state == AnnotationState.Marked) || (state == AnnotationState.Unmarked))
            {
                stateAnnot.hdaf(AnnotationState.None);
            }
            else
            {
                stateAnnot.hdaf(state);
            }

            // The text is formatted from hdae(), the state as stored, so Marked or Unmarked passed
            // in appears as None.
            stateAnnot.Contents = string.Format(ResourceStrings.ezih(937212022), StateFormatter.enfz(stateAnnot.hdae()), userName);

            stateAnnot.Title = userName;
        }

        public void SetReviewState(AnnotationState state)
        {
            // Uses this annotation's own Title as the author, which is an empty string rather than
            // null once Title has been assigned.
            SetReviewState(state, this.Title);
        }

        /// <summary>
        /// Shares the single hidden reply with SetReviewState, so switching to the Marked model
        /// replaces a review state held there, and the reverse also holds. Unlike SetReviewState,
        /// it leaves Contents and Title unchanged.
        /// </summary>
        public void SetMarkedState(bool marked)
        {
            TextAnnotation stateAnnot = this.FindReviewReply();
            if (stateAnnot == null)
            {
                stateAnnot = this.CreateStateAnnotation();
            }

            stateAnnot.hdah(AnnotationStateModel.Marked);
            stateAnnot.hdaf(marked ? AnnotationState.Marked : AnnotationState.Unmarked);
        }

        /// <summary>
        /// Without a hidden reply, this reports None rather than creating one; only the setters
        /// create it.
        /// </summary>
        public AnnotationState GetState()
        {
            TextAnnotation stateAnnot = this.FindReviewReply();
            if (stateAnnot != null)
            {
                return stateAnnot.hdae();
            }

            return AnnotationState.None;
        }

        /// <summary>
        /// Without a hidden reply, this reports Undefined, the same value ClearState writes.
        /// </summary>
        public AnnotationStateModel GetStateModel()
        {
            TextAnnotation stateAnnot = this.FindReviewReply();
            if (stateAnnot != null)
            {
                return stateAnnot.hdag();
            }

            return AnnotationStateModel.Undefined;
        }

        /// <summary>
        /// Builds the hidden reply that carries state. Name is a fresh GUID, so repeated creation
        /// never collides by name. ReplyType Reply, InReplyTo this and the Hidden flag mirror the
        /// conditions FindReviewReply checks.
        /// </summary>
        private TextAnnotation CreateStateAnnotation()
        {
            TextAnnotation stateAnnot = new TextAnnotation(this.hckw(), this.Rect);
            stateAnnot.Name = Guid.NewGuid().ToString();
            stateAnnot.ReplyType = DraneZo.Annotations.ReplyType.Reply;
            stateAnnot.InReplyTo = this;
            stateAnnot.Subject = ResourceStrings.ezih(937211929);
            // Copies this annotation's flags and adds NoZoom, NoRotate and Hidden, so the reply
            // never shows as a separate note.
            stateAnnot.Flags = this.Flags | AnnotationFlags.NoZoom | AnnotationFlags.NoRotate | AnnotationFlags.Hidden;
            stateAnnot.Icon = TextIcon.Comment;

            // The popup takes the same rectangle and the original flags, without the added Hidden.
            // It starts closed and names the state reply as its Parent.
            PopupAnnotation popupAnnot = new PopupAnnotation(this.hckw(), this.Rect);
            popupAnnot.Open = false;
            popupAnnot.Flags = this.Flags;
            popupAnnot.Parent = stateAnnot;

            stateAnnot.Popup = popupAnnot;

            // The reply is added before its popup, and both go into the annotations of hckw() that
            // InReplyTo and FindReviewReply search.
            this.hckw().Annotations.Add(stateAnnot);
            this.hckw().Annotations.Add(popupAnnot);

            return stateAnnot;
        }

        /// <summary>
        /// Returns the first TextAnnotation that passes all of these tests: its IRT reference has
        /// the same GetLength() as this annotation's hckn(), its ReplyType is Reply, and its Hidden
        /// flag is set. Visible replies are ignored, and null is returned when nothing matches.
        /// </summary>
        internal TextAnnotation FindReviewReply()
        {
            TextAnnotation historyAnnot = null;

            foreach (DraneZo.Annotations.Annotation pageAnnot in this.hckw().Annotations)
            {
                if (pageAnnot is TextAnnotation)
                {
                    TextAnnotation textAnnot = (TextAnnotation)pageAnnot;

                    if ((textAnnot.GetInReplyToReference() != null)
                        && (textAnnot.GetInReplyToReference().GetLength() == this.hckn().GetLength())
                        && (textAnnot.ReplyType == DraneZo.Annotations.ReplyType.Reply)
                        && ((textAnnot.Flags & AnnotationFlags.Hidden) == AnnotationFlags.Hidden))
                    {
                        historyAnnot = textAnnot;
                        break;
                    }
                }
            }

            return historyAnnot;
        }

        /// <summary>
        /// Draws two wings meeting at start. Both angles are turned from degrees into radians. The
        /// unit direction toward end is scaled to 4.5 times GetScaledBorderWidth and rotated once
        /// by each angle. With no border, start (0,0), end (10,0) and angles 30 and -30, the size
        /// is 9, and the path runs from (7.79,4.5) to (0,0) to (7.79,-4.5).
        /// </summary>
        internal List<Operator> BuildArrowOperators(Point start, Point end, double arrowAngle, double backArrowAngle, bool closed)
        {
            List<Operator> arrowOprs = new List<Operator>();
            arrowAngle = (Math.PI * arrowAngle) / 180;
            backArrowAngle = (Math.PI * backArrowAngle) / 180;

            double deltaX = end.X - start.X;
            double deltaY = end.Y - start.Y;
            // When start equals end, d is zero and the divisions below give NaN offsets under
            // double arithmetic.
            double d = Math.Sqrt((deltaX * deltaX) + (deltaY * deltaY));
            double arrowSize = this.GetScaledBorderWidth() * 4.5;
            deltaX = (arrowSize * deltaX) / d;
            deltaY = (arrowSize * deltaY) / d;
            double fromFirstX = (deltaX * Math.Cos(arrowAngle)) + (deltaY * Math.Sin(arrowAngle));
            double fromFirstY = (-deltaX * Math.Sin(arrowAngle)) + (deltaY * Math.Cos(arrowAngle));
            double fromSecondX = (deltaX * Math.Cos(backArrowAngle)) + (deltaY * Math.Sin(backArrowAngle));
            double fromSecondY = (-deltaX * Math.Sin(backArrowAngle)) + (deltaY * Math.Cos(backArrowAngle));

            // The border's dash pattern is applied from phase 0 so wings match a dashed line; a
            // solid or missing border adds no SetDash.
            if ((this.Border != null) && (this.Border.Dash != null))
            {
                arrowOprs.Add(new Operators.SetDash(this.Border.Dash.Pattern, 0));
            }

            arrowOprs.Add(new Operators.MoveTo(start.X + fromSecondX, start.Y + fromSecondY));
            arrowOprs.Add(new Operators.LineTo(start.X, start.Y));
            arrowOprs.Add(new Operators.LineTo(start.X + fromFirstX, start.Y + fromFirstY));
            // For closed heads, an extra segment returns to the first wing point; the path is
            // stroked, not filled.
            if (closed)
            {
                arrowOprs.Add(new Operators.LineTo(start.X + fromSecondX, start.Y + fromSecondY));
            }

            arrowOprs.Add(new Operators.Stroke());

            return arrowOprs;
        }

        /// <summary>
        /// With -60 and 120 degrees the wings point in opposite directions. A size 9 along +X gives
        /// (-4.5,-7.79), (0,0), (4.5,7.79): one straight stroke through start, tilted 60 degrees
        /// from the line.
        /// </summary>
        internal List<Operator> BuildSlashOperators(Point start, Point end)
        {
            return this.BuildArrowOperators(start, end, -60, 120, false);
        }

        /// <summary>
        /// With 90 and -90 degrees the wings are perpendicular to the line. Size 9 along +X gives
        /// (0,9) to (0,-9), an 18-unit bar through start.
        /// </summary>
        internal List<Operator> BuildButtOperators(Point start, Point end)
        {
            return this.BuildArrowOperators(start, end, 90, -90, false);
        }

        /// <summary>
        /// Returns 2 without a border and twice Border.Width otherwise. A width of 3 gives 6, so
        /// arrows measure 27 and square and circle half-sizes are 9.
        /// </summary>
        internal double GetScaledBorderWidth()
        {
            int arrowRatio = 2;
            if (this.Border != null)
            {
                arrowRatio = this.Border.Width * 2;
            }

            return arrowRatio;
        }

        /// <summary>
        /// With 150 and -150 degrees, the wings point away from end. Size 9 along +X gives
        /// (-7.79,4.5), (0,0), (-7.79,-4.5), a head opening outward.
        /// </summary>
        internal List<Operator> BuildReversedArrowOperators(Point start, Point end, bool closed)
        {
            return this.BuildArrowOperators(start, end, 150, -150, closed);
        }

        internal List<Operator> BuildArrowHeadOperators(Point start, Point end, bool closed)
        {
            return this.BuildArrowOperators(start, end, 30, -30, closed);
        }

        /// <summary>
        /// Strokes a square centered on the given point with half-size 1.5 times
        /// GetScaledBorderWidth. That is a 6 by 6 square when there is no border. It is drawn
        /// counter-clockwise from the lower-left corner and closed.
        /// </summary>
        internal List<Operator> BuildSquareOperators(Point end)
        {
            List<Operator> arrowOprs = new List<Operator>();

            double halfsize = this.GetScaledBorderWidth() * 1.5d;

            arrowOprs.Add(new Operators.MoveTo(end.X - halfsize, end.Y - halfsize));
            arrowOprs.Add(new Operators.LineTo(end.X + halfsize, end.Y - halfsize));
            arrowOprs.Add(new Operators.LineTo(end.X + halfsize, end.Y + halfsize));
            arrowOprs.Add(new Operators.LineTo(end.X - halfsize, end.Y + halfsize));
            arrowOprs.Add(new Operators.LineTo(end.X - halfsize, end.Y - halfsize));
            arrowOprs.Add(new Operators.ClosePath());
            arrowOprs.Add(new Operators.Stroke());

            return arrowOprs;
        }

        /// <summary>
        /// The diamond's half-diagonal is GetScaledBorderWidth itself, 2 without a border, so it is
        /// smaller than the square or circle for the same width.
        /// </summary>
        internal List<Operator> BuildDiamondOperators(Point end)
        {
            List<Operator> arrowOprs = new List<Operator>();

            double halfsize = this.GetScaledBorderWidth();

            arrowOprs.Add(new Operators.MoveTo(end.X - halfsize, end.Y));
            arrowOprs.Add(new Operators.LineTo(end.X, end.Y + halfsize));
            arrowOprs.Add(new Operators.LineTo(end.X + halfsize, end.Y));
            arrowOprs.Add(new Operators.LineTo(end.X, end.Y - halfsize));
            arrowOprs.Add(new Operators.LineTo(end.X - halfsize, end.Y));
            arrowOprs.Add(new Operators.ClosePath());
            arrowOprs.Add(new Operators.Stroke());

            return arrowOprs;
        }

        /// <summary>
        /// Approximates a circle with four cubic Bezier quarter-arcs. The radius is 1.5 times
        /// GetScaledBorderWidth, 3 without a border. The path starts at the rightmost point and
        /// runs counter-clockwise. Each control point lies about 0.5523 times the radius along the
        /// tangent.
        /// </summary>
        internal List<Operator> BuildCircleOperators(Point end)
        {
            List<Operator> arrowOprs = new List<Operator>();

            // Magic number to approximate a given circular arc by a cubic Bezier curve:
            // sqrt(2) - 1 multiplied by (4/3);
            double arc = (4d / 3) * ((Math.Sqrt(2d) - 1));
            double ex = end.X;
            double ey = end.Y;

            double halfsize = this.GetScaledBorderWidth() * 1.5d;

            double rx = halfsize;
            double ry = halfsize;

            double x1 = 0.0, y1 = 0.0, x2 = 0.0, y2 = 0.0;

            double x3 = ex + rx, y3 = ey;
            arrowOprs.Add(new Operators.MoveTo(x3, y3));
            x1 = x3;
            y1 = y3 + (ry * arc);
            x2 = ex + (rx * arc);
            y2 = ey + ry;
            arrowOprs.Add(new Operators.CurveTo(x1, y1, x2, y2, ex, ey + ry));
            x1 = ex - (rx * arc);
            y1 = ey + ry;
            x2 = ex - rx;
            y2 = ey + (ry * arc);
            arrowOprs.Add(new Operators.CurveTo(x1, y1, x2, y2, ex - rx, ey));
            x1 = ex - rx;
            y1 = ey - (ry * arc);
            x2 = ex - (rx * arc);
            y2 = ey - ry;
            arrowOprs.Add(new Operators.CurveTo(x1, y1, x2, y2, ex, ey - ry));
            x1 = ex + (rx * arc);
            y1 = ey - ry;
            x2 = ex + rx;
            y2 = ey - (ry * arc);
            arrowOprs.Add(new Operators.CurveTo(x1, y1, x2, y2, ex + rx, ey));
            arrowOprs.Add(new Operators.ClosePath());
            arrowOprs.Add(new Operators.Stroke());

            return arrowOprs;
        }

        /// <summary>
        /// Selects the builder for a LineEnding. Circle, Square and Diamond are centered on start,
        /// and the others use end only for direction. Any unlisted style gives an empty list rather
        /// than null, so callers can always append the result.
        /// </summary>
        internal List<Operator> BuildLineEndingOperators(Point start, Point end, LineEnding style)
        {
            List<Operator> arrowOprs = null;
            switch (style)
            {
                case LineEnding.OpenArrow:
                    arrowOprs = this.BuildArrowHeadOperators(start, end, false);
                    break;
                case LineEnding.ClosedArrow:
                    arrowOprs = this.BuildArrowHeadOperators(start, end, true);
                    break;
                case LineEnding.Circle:
                    arrowOprs = this.BuildCircleOperators(start);
                    break;
                case LineEnding.Square:
                    arrowOprs = this.BuildSquareOperators(start);
                    break;
                case LineEnding.Diamond:
                    arrowOprs = this.BuildDiamondOperators(start);
                    break;
                case LineEnding.Slash:
                    arrowOprs = this.BuildSlashOperators(start, end);
                    break;
                case LineEnding.Butt:
                    arrowOprs = this.BuildButtOperators(start, end);
                    break;
                case LineEnding.ROpenArrow:
                    arrowOprs = this.BuildReversedArrowOperators(start, end, false);
                    break;
                case LineEnding.RClosedArrow:
                    arrowOprs = this.BuildReversedArrowOperators(start, end, true);
                    break;
                default:
                    arrowOprs = new List<Operator>();
                    break;
            }

            return arrowOprs;
        }
    }
}
