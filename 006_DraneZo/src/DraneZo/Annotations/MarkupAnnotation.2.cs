/*
 * Keeps the state of a markup annotation, such as author title, subject, creation date, opacity,
 * rich text, popup, reply link and review state, as entries in the annotation's own dictionary
 * reached through hcei(), and moves that state to and from XFDF. The XFDF methods come in pairs:
 * attributes are written only for entries present in the dictionary and read back into the same
 * entries. Elements carry the rich text or plain contents and a popup. A reply link read from XFDF
 * is kept as a name and resolved later by matching it against the page's annotations. Review and
 * marked state live on a hidden text annotation that replies to this one, created on first use and
 * found again by FindReviewStateAnnotation. The Build*Operators helpers produce content-stream
 * operators for line endings, sized from the border width.
 */
namespace DraneZo.Annotations
{
    /// <summary>
    /// Base for annotations that carry authoring data; every constructor stamps a creation date if
    /// the dictionary has none yet.
    /// </summary>
    public abstract class MarkupAnnotation : Annotation, Annotation.AuthoredAnnotation
    {
        /// <summary>
        /// Cache for the popup resolved by the Popup getter, or set directly by its setter.
        /// </summary>
        private PopupAnnotation popup;
        /// <summary>
        /// Name of the replied-to annotation as read from XFDF, held until
        /// __ne55c9eeed33bdcebb142d472 matches it against the page's annotations.
        /// </summary>
        private string inReplyToName;
        /// <summary>
        /// Builds over an existing node, so a date that is already stored is kept, because
        /// InitializeCreationDate only adds one when the entry is missing.
        /// </summary>
        internal MarkupAnnotation(IFlowNode field, Document document) : base(field, document)
        {
            this.InitializeCreationDate();
        }

        public MarkupAnnotation(Document document) : base(document)
        {
            this.InitializeCreationDate();
        }

        protected MarkupAnnotation(Page page, Rectangle rect) : base(page, rect)
        {
            this.InitializeCreationDate();
        }

        /// <summary>
        /// Each optional attribute is written only when its dictionary entry exists, so absent
        /// values such as an unset opacity are not emitted with defaults. The reply link is written
        /// as the target's Name, which ReadXfdfAttributes stores in inReplyToName.
        /// </summary>
        protected internal override void WriteXfdfAttributes(System.Xml.XmlWriter writer)
        {
            base.WriteXfdfAttributes(writer);
            // Title returns whatever ReadStringItem gives for its key; the attribute is skipped
            // only when that is null.
            if (this.Title != null)
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844728507), this.Title);
            }
            if (this.hcei().Contains(StringTable5.Lookup(-845039177)))
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844182516), PdfUtilities.ReadStringItem(
                    this.hcei(), StringTable5.Lookup(-845039177)));
            }
            if (this.hcei().Contains(StringTable5.Lookup(-845047517)))
            {
                // Formatted with the hcdi provider, the same one ReadXfdfAttributes parses with,
                // so a value written here reads back unchanged.
                writer.WriteAttributeString(StringTable5.Lookup(-844954746), 
                    this.Opacity.ToString((System.IFormatProvider)this.hcdi));
            }
            if (this.hcei().Contains(StringTable5.Lookup(-844182503)))
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844710492), this.Subject);
            }
            if (this.InReplyTo != null)
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844182482), this.InReplyTo.Name);
            }
            if (this.hcei().Contains(StringTable5.Lookup(-844202205)))
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844182466), ReplyTypeConverter.GetReplyTypeLabel(
                    this.ReplyType));
            }
        }

        /// <summary>
        /// Rich text takes precedence: when it is present the plain contents are not written at
        /// all, and only one of the two elements appears.
        /// </summary>
        protected internal override void WriteXfdfElements(System.Xml.XmlWriter writer)
        {
            if (this.RichText != null)
            {
                writer.WriteStartElement(StringTable5.Lookup(-844182322));
                // WriteRaw emits the markup unescaped, after a quoted section and two fixed
                // substrings are stripped; plain contents, by contrast, go through WriteString and
                // are escaped.
                writer.WriteRaw(PdfUtilities.RemoveQuotedSection(this.RichText).Replace(StringTable5.Lookup(-844753817), string.Empty).Replace(StringTable5.Lookup(-844753847), string.Empty));
                writer.WriteEndElement();
            }
            else
            {
                if (this.Contents != null)
                {
                    writer.WriteStartElement(StringTable5.Lookup(-844760309));
                    writer.WriteString(this.Contents);
                    writer.WriteEndElement();
                }
            }
            if (this.Popup != null)
            {
                // The popup serialises itself into the same writer, nested after the text element.
                this.Popup.__n1563c06917cf4210d854e8b3(writer);
            }
        }

        /// <summary>
        /// Mirrors WriteXfdfAttributes; each attribute is applied only if the reader finds it. The
        /// value written under the date attribute goes back into the same dictionary entry
        /// InitializeCreationDate and CreationDate use.
        /// </summary>
        protected internal override void ReadXfdfAttributes(System.Xml.XmlReader reader)
        {
            base.ReadXfdfAttributes(reader);
            if (reader.MoveToAttribute(StringTable5.Lookup(-844728507)))
            {
                this.Title = reader.GetAttribute(StringTable5.Lookup(-844728507));
            }
            if (reader.MoveToAttribute(StringTable5.Lookup(-844182516)))
            {
                string value = reader.GetAttribute(StringTable5.Lookup(-844182516));
                // Stored verbatim as a string rather than through CreationDate, so the text from
                // the file is kept as written.
                this.hcei().Set(StringTable5.Lookup(-845039177), (PdfObject)new PdfString((INodeContainer)this.hcei(), value));
            }
            if (reader.MoveToAttribute(StringTable5.Lookup(-844954746)))
            {
                // double.Parse throws on text the hcdi provider cannot read; nothing here catches
                // it.
                this.Opacity = double.Parse(reader.GetAttribute(StringTable5.Lookup(-844954746)), (System.IFormatProvider)this.hcdi);
            }
            if (reader.MoveToAttribute(StringTable5.Lookup(-844710492)))
            {
                this.Subject = reader.GetAttribute(StringTable5.Lookup(-844710492));
            }
            if (reader.MoveToAttribute(StringTable5.Lookup(-844182482)))
            {
                // The reply target is not looked up here; only its name is kept and this
                // annotation is handed to hcdr.AddAnnotation for the later name lookup.
                this.inReplyToName = reader.GetAttribute(StringTable5.Lookup(-844182482));
                this.hcdr.AddAnnotation(this);
            }
            if (reader.MoveToAttribute(StringTable5.Lookup(-844182466)))
            {
                this.ReplyType = ReplyTypeConverter.ParseReplyType(reader.GetAttribute(StringTable5.Lookup(-844182466)));
            }
        }

        /// <summary>
        /// Resolves the name saved by ReadXfdfAttributes to the first annotation on the page with
        /// an equal Name. If none matches, InReplyTo is left as it was.
        /// </summary>
        internal override void __ne55c9eeed33bdcebb142d472()
        {
            foreach (Annotation annotation1 in this.hceq().Annotations)
            {
                if (!(annotation1.Name == this.inReplyToName))
                    continue;
                this.InReplyTo = annotation1;
                break;
            }
        }

        /// <summary>
        /// The table maps XFDF element names to their content strings. Rich text fills RichText and
        /// also appends its plain text to Contents; a plain contents element, if also present, then
        /// replaces Contents outright.
        /// </summary>
        protected internal override void ReadXfdfElements(System.Collections.Generic.Dictionary<string, string> table)
        {
            if (table.ContainsKey(StringTable5.Lookup(-844182322)))
            {
                string text = PdfUtilities.PassThroughText(table[StringTable5.Lookup(-844182322)]);
                // A fixed prefix is prepended when the text does not already start with the
                // expected one, so the stored value always begins with it.
                if (!text.StartsWith(StringTable5.Lookup(-844182298)))
                    text = StringTable5.Lookup(-844182294) + text;
                this.RichText = text;
                System.Xml.XmlTextReader xmlTextReader = new System.Xml.XmlTextReader((System.IO.TextReader) new System.IO.StringReader(text));
                // DTD processing is prohibited for this parse of rich text taken from the file.
                xmlTextReader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                string str = string.Empty;
                // Concatenates the text nodes of the markup, dropping tags, to produce a
                // plain-text form of the rich text.
                while (xmlTextReader.Read())
                {
                    if (xmlTextReader.NodeType == System.Xml.XmlNodeType.Text)
                        str += xmlTextReader.ReadString();
                }
                this.Contents += str;
            }
            if (table.ContainsKey(StringTable5.Lookup(-844760309)))
                this.Contents = table[StringTable5.Lookup(-844760309)];
            if (!table.ContainsKey(StringTable5.Lookup(-844182386)))
                return;
            System.Xml.XmlTextReader xmlTextReader1 = new System.Xml.XmlTextReader(
                (System.IO.TextReader) new System.IO.StringReader(
                    table[StringTable5.Lookup(-844182386)]));
            xmlTextReader1.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
            // Positions the reader on the first node before the popup reads its own data from it.
            xmlTextReader1.Read();
            // The popup is created on the same page, linked back to this annotation through its
            // own dictionary, and added to the page's annotations. Assigning Popup also stores the
            // popup's node in this dictionary, so the link runs both ways.
            this.Popup = new PopupAnnotation(this.hceq(), Rectangle.Trivial);
            this.Popup.hcei().Set(StringTable5.Lookup(-845035902), (PdfObject) this.hceh());
            this.hceq().Annotations.Add((Annotation) this.Popup);
            this.Popup.__n145c29d3ec567fd0a61bf9de(xmlTextReader1);
        }

        /// <summary>
        /// Adds the current local time as a PDF date string only when the entry is missing; it is a
        /// no-op when hcei() is null.
        /// </summary>
        private void InitializeCreationDate()
        {
            if (this.hcei() != null && !this.hcei().Contains(StringTable5.Lookup(-845039177)))
            {
                string str = PdfUtilities.FormatPdfDate(System.DateTime.Now);
                this.hcei().Add(StringTable5.Lookup(-845039177), (PdfObject) new PdfString((INodeContainer) this.hceh(), str) );
            }
        }

        public string Title
        {
            get
            {
                return PdfUtilities.ReadStringItem(this.hcei(), StringTable5.Lookup(-844883867));
            }
            // Null is stored as an empty string, so the entry is always written.
            set
            {
                string str = value == null ? string.Empty : value;
                this.hcei().Set(StringTable5.Lookup(-844883867), (PdfObject) new PdfString((INodeContainer) this.hceh(), str) );
                this.__n2175d07439da4a9c009de2d3(this);
            }
        }

        public string RichText
        {
            get
            {
                return ReadRichText(this.hcei());
            }
            // Unlike Title and Subject, null is passed through unchanged to the new PdfString.
            set
            {
                this.hcei().Set(StringTable5.Lookup(-844182382), (PdfObject)new PdfString((INodeContainer) this.hcei(), value));
                this.__nbd2d57a0bb38a9765c5fd93a();
            }
        }

        /// <summary>
        /// Static so any dictionary can be read. The entry may be a text string, read directly, or
        /// an Appearance stream, read to the end as text; any other type, or a missing entry, gives
        /// null.
        /// </summary>
        internal static string ReadRichText(INamedNodeCollection obj)
        {
            string str = default;
            if (obj.Contains(StringTable5.Lookup(-844182382)))
            {
                if ((object)obj.Get(StringTable5.Lookup(-844182382)) is ITextRange)
                {
                    return PdfUtilities.ReadStringItem(obj, StringTable5.Lookup(-844182382));
                }
                if ((object)obj.Get(StringTable5.Lookup(-844182382)) is Appearance)
                {
                    using (System.IO.StreamReader streamReader = new System.IO.StreamReader(PdfUtilities.ReadStreamItem(obj, StringTable5.Lookup(-844182382))))
                    {
                        str = streamReader.ReadToEnd();
                    }
                    return str;
                }
            }
            return null;
        }

        public System.DateTime CreationDate
        {
            get
            {
                // Without a stored date the getter returns DateTime.MinValue rather than throwing.
                if (this.hcei().Contains(StringTable5.Lookup(-845039177)))
                {
                    return PdfObjectFactory.fpye((ITextRange)(object)this.hcei().Get(StringTable5.Lookup(-845039177))).__n239081240f4a52041fe794af();
                }
                return System.DateTime.MinValue;
            }
            set
            {
                // Writes nothing when there is no dictionary; otherwise it replaces the entry or
                // adds it, depending on whether it already exists.
                if (this.hcei() != null)
                {
                    string str = PdfUtilities.FormatPdfDate(value);
                    if (this.hcei().Contains(StringTable5.Lookup(-845039177)))
                    {
                        this.hcei().Set(StringTable5.Lookup(-845039177), (PdfObject) new PdfString((INodeContainer) this.hceh(), str) );
                    }
                    else
                    {
                        this.hcei().Add(StringTable5.Lookup(-845039177), (PdfObject) new PdfString((INodeContainer) this.hceh(), str) );
                    }
                }
            }
        }

        public string Subject
        {
            get
            {
                return PdfUtilities.ReadStringItem(this.hcei(), StringTable5.Lookup(-844182503));
            }
            set
            {
                string str = value == null ? string.Empty : value;
                this.hcei().Set(StringTable5.Lookup(-844182503), (PdfObject) new PdfString((INodeContainer) this.hceh(), str) );
            }
        }

        public PopupAnnotation Popup
        {
            // Resolved lazily from the stored reference and cached in popup, so the dictionary is
            // consulted only until a popup is found. If no popup reference is stored, it stays
            // null.
            get
            {
                if (this.hceh() != null && this.popup == null && this.hcei().Contains(StringTable5.Lookup(-844187776)))
                {
                    this.popup = (PopupAnnotation)(object) Annotation.hcex(this.hcei().Get(StringTable5.Lookup(-844187776)).__nbad25f458777881a9093bb20(), this.hceq() );
                }
                return this.popup;
            }
            set
            {
                // The field and the dictionary entry are updated together, so later reads of the
                // getter return this instance.
                this.popup = value;
                this.hcei().Set(StringTable5.Lookup(-844187776), (PdfObject) this.popup.hceh());
            }
        }

        public double Opacity
        {
            get
            {
                // Falls back to 1 when no value is stored.
                return PdfUtilities.ReadDoubleItem(this.hcei(), StringTable5.Lookup(-845047517), 1d);
            }
            set
            {
                this.hcei().Set(StringTable5.Lookup(-845047517), (PdfObject)new PdfNumber(value));
                this.__nbd2d57a0bb38a9765c5fd93a();
            }
        }

        /// <summary>
        /// Returns the node held in the same entry that the InReplyTo setter writes, when the
        /// stored object passes __na9ba3e4f7fefeb85a82d1be0; otherwise it returns null.
        /// FindReviewStateAnnotation uses it to tell which annotation a text annotation replies to.
        /// </summary>
        internal IFlowNode GetPageHost()
        {
            IFlowNode field = null;
            if (this.hcei().Contains(StringTable5.Lookup(-844185754)))
            {
                PdfObject primitive = this.hcei().Get(StringTable5.Lookup(-844185754));
                if (primitive != null)
                {
                    if (primitive.__na9ba3e4f7fefeb85a82d1be0())
                    {
                        field = primitive.__nbad25f458777881a9093bb20();
                    }
                }
            }
            return field;
        }

        /// <summary>
        /// Tries three lookups in turn: a markup annotation whose node has the same GetDepth() as
        /// the referenced node; an annotation whose entry under a second key is the very same
        /// object as the stored reference; and an annotation whose Name equals that entry's string
        /// form. A PdfException during any lookup, or no match, yields null.
        /// </summary>
        public Annotation InReplyTo
        {
            get
            {
                Annotation result;
                try
                {
                    if (this.hcei().Contains(StringTable5.Lookup(-844185754)))
                    {
                        PdfObject primitive = this.hcei().Get(StringTable5.Lookup(-844185754));
                        if (primitive != null)
                        {
                            if (primitive.__na9ba3e4f7fefeb85a82d1be0())
                            {
                                // Only MarkupAnnotation instances are considered in this first
                                // pass; the later passes accept any annotation type.
                                int num = primitive.__nbad25f458777881a9093bb20().GetDepth();
                                foreach (Annotation annotation1 in this.hceq().Annotations)
                                {
                                    if (annotation1 is MarkupAnnotation && annotation1.hceh().GetDepth() == num)
                                    {
                                        return annotation1;
                                    }
                                }
                            }
                            foreach (Annotation annotation2 in this.hceq().Annotations)
                            {
                                if ((object)primitive == (object)annotation2.hcei().Get(StringTable5.Lookup(-844187939)))
                                {
                                    return annotation2;
                                }
                            }
                        }

                        // The third pass reads the referenced dictionary and compares its entry's
                        // ToString() with each annotation's Name.
                        INamedNodeCollection reference = this.hcei().Get(StringTable5.Lookup(-844185754)).__n60ce7a6f460d0f6727ed136b();
                        if (reference.Contains(StringTable5.Lookup(-844187939)))
                        {
                            if (reference[StringTable5.Lookup(-844187939)].__n2bc0fb4f47299868cbbc5282() != null ||
                                reference[StringTable5.Lookup(-844187939)].__n487f7410cdcd3a7db89440b4() != null)
                            {
                                string name = reference.Get(StringTable5.Lookup(-844187939)).ToString();
                                foreach (Annotation annotation3 in this.hceq().Annotations)
                                {
                                    if (annotation3.Name == name)
                                    {
                                        return annotation3;
                                    }
                                }
                            }
                        }
                    }
                    result = null;
                }
                catch (PdfException)
                {
                    result = null;
                }
                return result;
            }
            set
            {
                // Stores the target's node, which is what GetPageHost and the getter's first
                // lookup read back.
                this.hcei().Set(StringTable5.Lookup(-844185754), (PdfObject)value.hceh());
            }
        }

        public ReplyType ReplyType
        {
            get
            {
                // Read as text and parsed; the setter stores the converted key as a PdfName.
                return ReplyTypeConverter.ParseReplyType(PdfUtilities.ReadTextItem(this.hcei(), StringTable5.Lookup(-844202205)));
            }
            set
            {
                string value1 = ReplyTypeConverter.GetReplyTypeKey(value);
                this.hcei().Set(StringTable5.Lookup(-844202205), (PdfObject)new PdfName(value1));
            }
        }

        /// <summary>
        /// Resets the hidden state annotation to an undefined model and no state; the annotation
        /// itself stays on the page. If none exists, nothing is created.
        /// </summary>
        public void ClearState()
        {
            TextAnnotation textAnnotation = this.FindReviewStateAnnotation();
            if (textAnnotation != null)
            {
                textAnnotation.WriteStateModel(AnnotationStateModel.Undefined);
                textAnnotation.WriteAnnotationState(AnnotationState.None);
            }
        }

        /// <summary>
        /// Finds or creates the hidden state annotation, sets the Review model and records the
        /// state. Its Contents are rebuilt from a format string, the state's display name and
        /// userName, and its Title becomes userName.
        /// </summary>
        public void SetReviewState(AnnotationState state, string userName)
        {
            TextAnnotation textAnnotation = this.FindReviewStateAnnotation();
            if (textAnnotation == null)
            {
                textAnnotation = this.CreateReviewStateAnnotation();
            }
            textAnnotation.WriteStateModel(AnnotationStateModel.Review);
            // Marked and Unmarked belong to the model SetMarkedState uses, so under the Review
            // model they are recorded as None.
            if (state == AnnotationState.Marked || state == AnnotationState.Unmarked)
            {
                textAnnotation.WriteAnnotationState(AnnotationState.None);
            }
            else
            {
                textAnnotation.WriteAnnotationState(state);
            }
            textAnnotation.Contents = string.Format(StringTable5.Lookup(-844182375), AnnotationStateNames.gdhw(textAnnotation.ReadAnnotationState()), userName);
            textAnnotation.Title = userName;
        }

        public void SetReviewState(AnnotationState state)
        {
            // Uses this annotation's own Title as the user name.
            this.SetReviewState(state, this.Title);
        }

        /// <summary>
        /// Shares the single hidden state annotation with SetReviewState, so calling one overwrites
        /// the model and state the other stored. Contents and Title are left untouched.
        /// </summary>
        public void SetMarkedState(bool marked)
        {
            TextAnnotation textAnnotation = this.FindReviewStateAnnotation();
            if (textAnnotation == null)
            {
                textAnnotation = this.CreateReviewStateAnnotation();
            }
            textAnnotation.WriteStateModel(AnnotationStateModel.Marked);
            textAnnotation.WriteAnnotationState(marked ? AnnotationState.Marked : AnnotationState.Unmarked);
        }

        /// <summary>
        /// A read-only query: with no hidden state annotation it returns None and creates nothing.
        /// </summary>
        public AnnotationState GetState()
        {
            TextAnnotation textAnnotation = this.FindReviewStateAnnotation();
            if (textAnnotation == null)
            {
                return AnnotationState.None;
            }
            return textAnnotation.ReadAnnotationState();
        }

        /// <summary>
        /// Likewise returns Undefined without creating a state annotation.
        /// </summary>
        public AnnotationStateModel GetStateModel()
        {
            TextAnnotation textAnnotation = this.FindReviewStateAnnotation();
            if (textAnnotation == null)
            {
                return AnnotationStateModel.Undefined;
            }
            return textAnnotation.ReadStateModel();
        }

        /// <summary>
        /// The new text annotation has each property FindReviewStateAnnotation checks: ReplyType
        /// Reply, the Hidden flag and InReplyTo set to this. That lets a later lookup find it again
        /// rather than create a second one. It gets a fresh GUID as its Name and a closed popup
        /// sharing this annotation's flags, and both are appended to the page's annotations.
        /// </summary>
        private TextAnnotation CreateReviewStateAnnotation()
        {
            System.Guid guid = default;
            TextAnnotation textAnnotation = new TextAnnotation(this.hceq(), base.Rect)
            {
                ReplyType = DraneZo.Annotations.ReplyType.Reply,
                InReplyTo = this,
                Subject = StringTable5.Lookup(-844182348),
                Flags = base.Flags | AnnotationFlags.NoZoom | AnnotationFlags.NoRotate | AnnotationFlags.Hidden,
                Icon = TextIcon.Comment
            };
            TextAnnotation textAnnotation2 = textAnnotation;
            guid = System.Guid.NewGuid();
            textAnnotation2.Name = guid.ToString();
            PopupAnnotation popupAnnotation = new PopupAnnotation(this.hceq(), base.Rect);
            popupAnnotation.Open = false;
            popupAnnotation.Flags = base.Flags;
            popupAnnotation.Parent = textAnnotation;
            textAnnotation.Popup = popupAnnotation;
            this.hceq().Annotations.Add(textAnnotation);
            this.hceq().Annotations.Add(popupAnnotation);
            return textAnnotation;
        }

        /// <summary>
        /// Returns the first text annotation on the page that replies to this one, compared by
        /// GetDepth() of the host node, with ReplyType Reply and the Hidden flag set. Returns null
        /// if none qualifies.
        /// </summary>
        internal TextAnnotation FindReviewStateAnnotation()
        {
            TextAnnotation result = null;
            foreach (Annotation annotation in this.hceq().Annotations)
            {
                if (!(annotation is TextAnnotation))
                    continue;
                TextAnnotation textAnnotation = (TextAnnotation)annotation;
                if (textAnnotation.GetPageHost() != null && textAnnotation.GetPageHost().GetDepth() == this.hceh().GetDepth() && textAnnotation.ReplyType == DraneZo.Annotations.ReplyType.Reply && (textAnnotation.Flags & AnnotationFlags.Hidden) == AnnotationFlags.Hidden)
                {
                    result = textAnnotation;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds two or three strokes meeting at point1. The unit direction from point1 to point2
        /// is scaled to GetLineWidthFactor() × 4.5 and turned by each angle, given in degrees.
        /// Example: point1 (0,0), point2 (10,0), factor 2 gives the vector (9,0); with angles 30
        /// and −30 the offsets are about (7.79,−4.5) and (7.79,4.5), so the path is drawn from
        /// (7.79,4.5) to (0,0) to (7.79,−4.5). When convex is true, a last segment closes the
        /// triangle back to the first point.
        /// </summary>
        internal System.Collections.Generic.List<Operator> BuildArcOperators(Point point1, Point point2, double angle1, double angle2, bool convex)
        {
            System.Collections.Generic.List<Operator> list = new System.Collections.Generic.List<Operator>();
            angle1 = 3.1415926535897931 * angle1 / 180.0;
            angle2 = 3.1415926535897931 * angle2 / 180.0;
            double num = point2.X - point1.X;
            double num2 = point2.Y - point1.Y;
            double num3 = System.Math.Sqrt(num * num + num2 * num2);
            double num4 = this.GetLineWidthFactor() * 4.5;
            num = num4 * num / num3;
            num2 = num4 * num2 / num3;
            // Each pair applies x·cos + y·sin and −x·sin + y·cos, turning the vector by the given
            // angle.
            double num5 = num * System.Math.Cos(angle1) + num2 * System.Math.Sin(angle1);
            double num6 = (0.0 - num) * System.Math.Sin(angle1) + num2 * System.Math.Cos(angle1);
            double num7 = num * System.Math.Cos(angle2) + num2 * System.Math.Sin(angle2);
            double num8 = (0.0 - num) * System.Math.Sin(angle2) + num2 * System.Math.Cos(angle2);
            // A dash pattern on the border makes the ending dashed as well.
            if (this.Border != null && this.Border.Dash != null)
            {
                list.Add(new DraneZo.Operators.SetDash(this.Border.Dash.Pattern, 0));
            }
            list.Add(new DraneZo.Operators.MoveTo(point1.X + num7, point1.Y + num8));
            list.Add(new DraneZo.Operators.LineTo(point1.X, point1.Y));
            list.Add(new DraneZo.Operators.LineTo(point1.X + num5, point1.Y + num6));
            if (convex)
            {
                list.Add(new DraneZo.Operators.LineTo(point1.X + num7, point1.Y + num8));
            }
            list.Add(new DraneZo.Operators.Stroke());
            return list;
        }

        internal System.Collections.Generic.List<Operator> BuildSlashOperators(Point point1, Point point2)
        {
            // With −60° and 120° the two offsets point opposite ways, so the three points form one
            // straight slash through point1.
            return this.BuildArcOperators(point1, point2, -60d, 120d, false);
        }

        internal System.Collections.Generic.List<Operator> BuildButtOperators(Point point1, Point point2)
        {
            // With ±90° the offsets are perpendicular to the line, giving a short crossbar centred
            // on point1.
            return this.BuildArcOperators(point1, point2, 90d, -90d, false);
        }

        /// <summary>
        /// Twice the border width, or 2 when there is no border; every ending size is a multiple of
        /// this value.
        /// </summary>
        internal double GetLineWidthFactor()
        {
            int result = 2;
            if (this.Border != null)
            {
                // The integer product is computed before widening to double, so Width 1 gives 2.0.
                result = this.Border.Width*2;
            }
            return result;
        }

        internal System.Collections.Generic.List<Operator> BuildReverseArrowOperators(Point point1, Point point2, bool fourth)
        {
            // With ±150° the wings point away from point2, reversing the arrow's direction
            // compared with BuildOpenArrowOperators.
            return this.BuildArcOperators(point1, point2, 150.0, -150.0, fourth);
        }

        internal System.Collections.Generic.List<Operator> BuildOpenArrowOperators(Point point1, Point point2, bool fourth)
        {
            return this.BuildArcOperators(point1, point2, 30.0, -30.0, fourth);
        }

        /// <summary>
        /// The half side is the width factor × 1.5; for factor 2 the square runs from (x−3, y−3) to
        /// (x+3, y+3).
        /// </summary>
        internal System.Collections.Generic.List<Operator> BuildSquareOperators(Point point)
        {
            double num  = default;
            System.Collections.Generic.List<Operator> list = new System.Collections.Generic.List<Operator>();
            double num2 = this.GetLineWidthFactor() * 1.5;
            num = num2;
            list.Add(new DraneZo.Operators.MoveTo(point.X - num, point.Y - num));
            list.Add(new DraneZo.Operators.LineTo(point.X + num, point.Y - num));
            list.Add(new DraneZo.Operators.LineTo(point.X + num, point.Y + num));
            list.Add(new DraneZo.Operators.LineTo(point.X - num, point.Y + num));
            list.Add(new DraneZo.Operators.LineTo(point.X - num, point.Y - num));
            list.Add(new DraneZo.Operators.ClosePath());
            list.Add(new DraneZo.Operators.Stroke());
            return list;
        }

        /// <summary>
        /// The half diagonal equals the width factor, so the corners sit at x±factor and y±factor.
        /// </summary>
        internal System.Collections.Generic.List<Operator> BuildDiamondOperators(Point point)
        {
            double num  = default;
            System.Collections.Generic.List<Operator> list = new System.Collections.Generic.List<Operator>();
            double num2 = this.GetLineWidthFactor();
            num = num2;
            list.Add(new DraneZo.Operators.MoveTo(point.X - num, point.Y));
            list.Add(new DraneZo.Operators.LineTo(point.X, point.Y + num));
            list.Add(new DraneZo.Operators.LineTo(point.X + num, point.Y));
            list.Add(new DraneZo.Operators.LineTo(point.X, point.Y - num));
            list.Add(new DraneZo.Operators.LineTo(point.X - num, point.Y));
            list.Add(new DraneZo.Operators.ClosePath());
            list.Add(new DraneZo.Operators.Stroke());
            return list;
        }

        /// <summary>
        /// Draws a circle of radius factor × 1.5 around point as four cubic Bézier quarter arcs.
        /// They run counter-clockwise from (x+r, y) through the top, the left and the bottom back
        /// to the start.
        /// </summary>
        internal System.Collections.Generic.List<Operator> BuildCircleOperators(Point point)
        {
            double cx = default, cy = default;
            System.Collections.Generic.List<Operator> list = new System.Collections.Generic.List<Operator>();
            double num3 = this.GetLineWidthFactor() * 1.5;
            cx = num3;
            cy = num3;
            // 4/3·(√2−1) ≈ 0.5523 is the usual control-point distance, as a fraction of the
            // radius, for approximating a quarter circle with one cubic curve.
            double num5 = 1.3333333333333333 * (System.Math.Sqrt(2.0) - 1.0);
            double num6;
            double num7;
            double num8;
            double num9;
            double num10;
            double num11;
            double num12;
            double num13;
            double x = point.X;
            double y = point.Y;
            num6 = x + cx;
            num7 = y;
            num10 = num6;
            num11 = num7 + cy * num5;
            num8 = x;
            num9 = y + cy;
            num12 = num8 + cx * num5;
            num13 = num9;
            list.Add(new DraneZo.Operators.MoveTo(num6, num7));
            list.Add(new DraneZo.Operators.CurveTo(num10, num11, num12, num13, num8, num9));
            num6 = num8;
            num7 = num9;
            num8 = x - cx;
            num9 = y;
            num10 = num6 - cx * num5;
            num11 = num7;
            num12 = num8;
            num13 = num9 + cy * num5;
            list.Add(new DraneZo.Operators.CurveTo(num10, num11, num12, num13, num8, num9));
            num6 = num8;
            num7 = num9;
            num8 = x;
            num9 = y - cy;
            num10 = num6;
            num11 = num7 - cy * num5;
            num12 = num8 - cx * num5;
            num13 = num9;
            list.Add(new DraneZo.Operators.CurveTo(num10, num11, num12, num13, num8, num9));
            num6 = num8;
            num7 = num9;
            num8 = x + cx;
            num9 = y;
            num10 = num6 + cx * num5;
            num11 = num7;
            num12 = num8;
            num13 = num9 - cy * num5;
            list.Add(new DraneZo.Operators.CurveTo(num10, num11, num12, num13, num8, num9));
            list.Add(new DraneZo.Operators.ClosePath());
            list.Add(new DraneZo.Operators.Stroke());
            return list;
        }

        /// <summary>
        /// Circle, Square and Diamond are centred on point1 and ignore point2; the others use
        /// point2 only for direction. Closed arrows pass true so the triangle is closed. Unlisted
        /// values yield an empty list rather than null.
        /// </summary>
        internal System.Collections.Generic.List<Operator> GetLineEndingOperators(Point point1, Point point2, LineEnding leadingLine)
        {
            System.Collections.Generic.List<Operator> result = null;
            switch (leadingLine)
            {
                default:
                    result = new System.Collections.Generic.List<Operator>();
                    break;
                case LineEnding.OpenArrow:
                    result = this.BuildOpenArrowOperators(point1, point2, false);
                    break;
                case LineEnding.ClosedArrow:
                    result = this.BuildOpenArrowOperators(point1, point2, true);
                    break;
                case LineEnding.Circle:
                    result = this.BuildCircleOperators(point1);
                    break;
                case LineEnding.Square:
                    result = this.BuildSquareOperators(point1);
                    break;
                case LineEnding.Diamond:
                    result = this.BuildDiamondOperators(point1);
                    break;
                case LineEnding.Slash:
                    result = this.BuildSlashOperators(point1, point2);
                    break;
                case LineEnding.Butt:
                    result = this.BuildButtOperators(point1, point2);
                    break;
                case LineEnding.ROpenArrow:
                    result = this.BuildReverseArrowOperators(point1, point2, false);
                    break;
                case LineEnding.RClosedArrow:
                    result = this.BuildReverseArrowOperators(point1, point2, true);
                    break;
            }
            return result;
        }
    }
}
