using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents a markup annotation.
    /// </summary>
    public abstract class MarkupAnnotation : Annotation, Annotation.TitledAnnotation
    {
        PopupAnnotation? popup;
        string? replyName;

        internal MarkupAnnotation(IChannelState dictionary, Document document) : base(dictionary, document)
        {
            SetDefaultCreationDate();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MarkupAnnotation"/> class.
        /// </summary>
        public MarkupAnnotation(Document document) : base(document)
        {
            SetDefaultCreationDate();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MarkupAnnotation"/> class.
        /// </summary>
        /// <param name="page">The page of annotation.</param>
        /// <param name="rect">The location on a page (using default user space.)</param>
        protected MarkupAnnotation(Page page, Rectangle rect) : base(page, rect)
        {
            SetDefaultCreationDate();
        }

        /// <summary>
        /// Save attributes.
        /// </summary>
        /// <param name="writer">Writer.</param>
        protected internal override void WriteXfdfAttributes(XmlWriter writer)
        {
            base.WriteXfdfAttributes(writer);

            if (Title != null)
                writer.WriteAttributeString("title", Title);
            // M is written as its stored string, not reformatted through CreationDate.
            if (Dictionary.ContainsKey("M"))
                writer.WriteAttributeString(StringDecoder2.GetString(1581206496), CommonHelpers.GetStringEntry(Dictionary, "M"));
            // Opacity is written only when CA is present, so the default of 1 is not emitted. It
            // uses the same FormatProvider that ReadXfdfAttributes parses with.
            if (Dictionary.ContainsKey("CA")) //opacity
                writer.WriteAttributeString("opacity", Opacity.ToString(FormatProvider));
            if (Dictionary.ContainsKey("Subj"))
                writer.WriteAttributeString("subject", Subject);

            // The reply target is written by its Name, which is what ReadXfdfAttributes stores and
            // resolves.
            if (InReplyTo != null)
                writer.WriteAttributeString("inreplyto", InReplyTo.Name);

            if (Dictionary.ContainsKey("RT"))
                writer.WriteAttributeString("replyType", ReplyTypeConverter.GetReplyTypeLabel(ReplyType));
        }

        /// <summary>
        /// Save elements.
        /// </summary>
        /// <param name="writer">Writer.</param>
        protected internal override void WriteXfdfElements(XmlWriter writer)
        {
            // Rich text takes precedence: plain contents are written only when there is no rich
            // text.
            if (RichText != null)
            {
                writer.WriteStartElement("contents-richtext");
                // WriteRaw writes the text unescaped, so the rich text must be a well-formed XML
                // fragment. The XHTML body wrapper is removed only when it matches this exact
                // string.
                writer.WriteRaw(CommonHelpers.RemoveQuotedSection(RichText).Replace("<body xmlns=\"http://www.w3.org/1999/xhtml\" xfa:contentType=\"text/html\" xfa:APIVersion=\"Acrobat:21.3.20284.0\">", string.Empty).Replace("</body>", string.Empty));
                writer.WriteEndElement();
            }
            else
            {
                if (Contents != null)
                {
                    writer.WriteStartElement("contents");
                    writer.WriteString(Contents);
                    writer.WriteEndElement();
                }
            }

            if (Popup != null)
                Popup.WriteXfdfContent(writer);
        }

        /// <summary>
        /// Load attributes.
        /// </summary>
        /// <param name="reader">Reader</param>
        protected internal override void ReadXfdfAttributes(XmlReader reader)
        {
            base.ReadXfdfAttributes(reader);

            if (reader.MoveToAttribute("title"))
                Title = reader.GetAttribute("title");
            if (reader.MoveToAttribute(StringDecoder2.GetString(1581206496)))
            {
                string date = reader.GetAttribute(StringDecoder2.GetString(1581206496));
                Dictionary.AddChild("M", new EncodedText2((DocumentContext)Dictionary, date));
            }
            if (reader.MoveToAttribute("opacity"))
                Opacity = double.Parse(reader.GetAttribute("opacity"), FormatProvider);
            if (reader.MoveToAttribute("subject"))
                Subject = reader.GetAttribute("subject");
            if (reader.MoveToAttribute("inreplyto"))
            {
                // Only the target's name is kept here; ResolveInReplyToReference later matches it
                // against annotation names on the page.
                replyName = reader.GetAttribute("inreplyto");
                DocumentSource2.AddAnnotation(this);
            }
            if (reader.MoveToAttribute("replyType"))
                ReplyType = ReplyTypeConverter.ParseReplyType(reader.GetAttribute("replyType"));
        }

        /// <summary>
        /// Takes the first annotation on this page whose Name equals replyName. When none matches,
        /// InReplyTo is left unchanged.
        /// </summary>
        internal override void ResolveInReplyToReference()
        {
            Annotation? defAnnot = null;
            foreach (Annotation annot in Page.Annotations)
            {
                if (annot.Name == replyName)
                {
                    defAnnot = annot;
                    break;
                }
            }
            if (defAnnot != null)
                InReplyTo = defAnnot;
        }

        /// <summary>
        /// Read elements.
        /// </summary>
        /// <param name="table">Table</param>
        protected internal override void ReadXfdfElements(Dictionary<string, string> table)
        {
            if (table.ContainsKey("contents-richtext"))
            {
                string str_rtext = CommonHelpers.PassThrough(table["contents-richtext"]);
                // A fragment without a body element gets the XHTML body wrapper, so RichText
                // always starts with a body tag.
                if (!str_rtext.StartsWith("<body"))
                    str_rtext = @"<body xmlns=""http://www.w3.org/1999/xhtml"" xmlns:xfa=""http://www.xfa.org/schema/xfa-data/1.0/"" xfa:contentType=""text/html"" xfa:APIVersion=""Acrobat:21.3.20284.0"" >" + str_rtext + "</body>";

                RichText = str_rtext;

                // Prohibit makes a DTD in the rich text raise an exception instead of being
                // processed.
                var xmlReader = new XmlTextReader(new StringReader(str_rtext)) { DtdProcessing = DtdProcessing.Prohibit };
                string strcontent = string.Empty;

                // Only text nodes are kept, so markup is dropped and adjacent runs are joined with
                // no separator.
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Text)
                        strcontent += xmlReader.ReadString();
                }
                
                // The extracted text is appended to any existing Contents rather than replacing
                // it.
                Contents += strcontent;
            }

            // A plain contents element overwrites the text taken from rich text when both are
            // present.
            if (table.ContainsKey("contents"))
                Contents = table["contents"];

            if (table.ContainsKey("popup"))
            {
                var xmlReader = new XmlTextReader(new StringReader(table["popup"])) { DtdProcessing = DtdProcessing.Prohibit };
                // Positions the reader on the popup element before ReadXfdfContent consumes it.
                xmlReader.Read();

                // The popup starts with a trivial rectangle, linked back through P to this
                // annotation's object and added to the page; its own XFDF content then supplies
                // its attributes.
                Popup = new PopupAnnotation(Page, Rectangle.Trivial);
                Popup.Dictionary.AddChild("P", (IStreamObject)EngineObject);
                Page.Annotations.Add(Popup);

                //restore XFDF
                Popup.ReadXfdfContent(xmlReader);
            }
        }

        /// <summary>
        /// Every constructor calls this. An existing M entry, for example from a loaded file, is
        /// kept; otherwise M gets the current local time.
        /// </summary>
        private void SetDefaultCreationDate()
        {
            if (Dictionary != null && !Dictionary.ContainsKey("M"))
            {
                string creationDate = CommonHelpers.FormatPdfDate(DateTime.Now);
                Dictionary.SetChild("M", new EncodedText2((DocumentContext)EngineObject, creationDate));
            }
        }

        /// <summary>
        /// Gets or sets the text label that is displayed in the title bar of the annotation's popup window when opened and active.
        /// </summary>
        public string? Title
        {
            get
            {
                var str = CommonHelpers.GetStringEntry(Dictionary, "T");
                return str;
            }
            set
            {
                // Null is stored as an empty string, so reading back after setting null returns ""
                // rather than null.
                string str = value ?? string.Empty;
                Dictionary.AddChild("T", new EncodedText2((DocumentContext)EngineObject, str));
                MarkChanged(this);
            }
        }

        /// <summary>
        /// Gets or sets the rich contents
        /// </summary>
        public string? RichText
        {
            get => ReadRichTextContent(Dictionary);
            set
            {
                Dictionary.AddChild("RC", new EncodedText2((DocumentContext)Dictionary, value));
                SetModified();
            }
        }

        /// <summary>
        /// RC may be a text string or a stream; a stream is read whole as text. A missing RC, any
        /// other type or a null dictionary gives null.
        /// </summary>
        internal static string? ReadRichTextContent(INamedValueMap dictionary)
        {
            if (dictionary == null)
                return null;

            if (dictionary.ContainsKey("RC"))
            {
                if (dictionary.GetChild("RC") is ITextCursor)
                {
                    return CommonHelpers.GetStringEntry(dictionary, "RC");
                }
                else if (dictionary.GetChild("RC") is PdfStream)
                {
                    using (var reader = new StreamReader(CommonHelpers.GetStreamEntry(dictionary, "RC")))
                        return reader.ReadToEnd();
                }
            }
            return null;
        }

        /// <summary>
        /// Gets or sets the date and time when the annotation was created. 
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                // Without M the date is DateTime.MinValue.
                if (Dictionary.ContainsKey("M"))
                    return PdfObjectFactory.CreateStringTimestamp((ITextCursor)Dictionary.GetChild("M")).ToDateTime();
                return DateTime.MinValue;
            }
            set
            {
                //check M value
                if (Dictionary != null)
                {
                    string creationDate = CommonHelpers.FormatPdfDate(value);

                    if (Dictionary.ContainsKey("M"))
                        Dictionary.AddChild("M", new EncodedText2((DocumentContext)EngineObject, creationDate));
                    else
                        Dictionary.SetChild("M", new EncodedText2((DocumentContext)EngineObject, creationDate));
                }
            }
        }

        /// <summary>
        /// Gets or sets the text representing the subject of the annotation.
        /// </summary>
        public string? Subject
        {
            get => CommonHelpers.GetStringEntry(Dictionary, "Subj");
            set
            {
                // As with Title, null is stored as an empty string.
                string str = value ?? string.Empty;
                Dictionary.AddChild("Subj", new EncodedText2((DocumentContext)EngineObject, str));
            }
        }

        /// <summary>
        /// Gets or sets the popup annotation associated with this annotation. The default value is null (no popup). To remove existing <see cref="PopupAnnotation"/>, set this property to null.
        /// </summary>
        public PopupAnnotation? Popup
        {
            // The field caches the popup. /Popup is read from the dictionary only while the cache
            // is empty and an engine object exists.
            get
            {
                //we must synchronize object in Dictionary and our field
                if (EngineObject == null || popup != null)
                    return popup;

                if (Dictionary.ContainsKey("Popup"))
                    popup = (PopupAnnotation)GetAnnotation(Dictionary.GetChild("Popup").GetWav(), Page);
                return popup;
            }
            set
            {
                popup = value;
                Dictionary.AddChild("Popup", (IStreamObject)popup.EngineObject);
            }
        }

        /// <summary>
        /// Gets or sets the marked annotation's constant alpha opacity value. The opacity is in the range of 0 (fully transparent) to 1 (no transparency). The default value is 1.
        /// </summary>
        public double Opacity
        {
            // Returns 1 when CA is absent. The setter stores the value as given, without clamping
            // to the 0 to 1 range.
            get => CommonHelpers.GetDoubleEntry(Dictionary, "CA", 1);
            set
            {
                Dictionary.AddChild("CA", new NumericValue4(value));
                SetModified();
            }
        }

        /// <summary>
        /// Returns the referenced object only when IRT is an indirect reference; a direct IRT value
        /// gives null.
        /// </summary>
        internal IChannelState? GetInReplyToObject()
        {
            IChannelState? root = null;
            if (Dictionary.ContainsKey("IRT"))
            {
                IStreamObject? rootDict = Dictionary.GetChild("IRT");
                if (rootDict != null)
                {
                    if (rootDict.HasWav())
                        root = rootDict.GetWav();
                }
            }
            return root;
        }

        /// <summary>
        /// Gets or sets the annotation in which current markup annotation is a reply.
        /// </summary>
        public Annotation? InReplyTo
        {
            set
            {
                Dictionary.AddChild("IRT", (IStreamObject)value.EngineObject);
            }
            // Three lookups, in order: by the IRT reference's object number among markup
            // annotations on this page, then by comparing IRT with each annotation's NM entry,
            // then by the NM name inside an IRT dictionary. Any PdfException yields null.
            get
            {
                try
                {
                    if (Dictionary.ContainsKey("IRT"))
                    {
                        IStreamObject? irt = Dictionary.GetChild("IRT");
                        if (irt != null)
                        {
                            if (irt.HasWav())
                            {
                                int num = irt.GetWav().GetObjectNumber();
                                foreach (Annotation annot in Page.Annotations)
                                {
                                    if ((annot is MarkupAnnotation) && annot.EngineObject.GetObjectNumber() == num)
                                        return annot;
                                }
                            }
                            foreach (Annotation annot in Page.Annotations)
                            {
                                if (irt == annot.Dictionary.GetChild("NM"))
                                    return annot;
                            }
                        }

                        // Reached when neither object-number nor NM matching found a target; IRT
                        // is read as a dictionary carrying NM.
                        INamedValueMap ob = Dictionary.GetChild("IRT").AsDictionary();
                        if (ob.ContainsKey("NM"))
                        {
                            if (ob["NM"].GetEpg() != null || ob["NM"].GetYuv() != null)
                            {
                                string str = ob.GetChild("NM").ToString();
                                foreach (Annotation annot in Page.Annotations)
                                {
                                    if (annot.Name == str)
                                        return annot;
                                }
                            }
                        }
                    }
                }
                catch (PdfException)
                {
                    return null;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets the reply type that specifies the relationship between this annotation and the one specified by the InReplyTo property. The default value is DraneZo.Annotations.ReplyType.Reply.
        /// Possible values: DraneZo.Annotations.ReplyType.Reply(default value), DraneZo.Annotations.ReplyType.Group.
        /// </summary>
        public ReplyType ReplyType
        {
            get
            {
                return ReplyTypeConverter.ParseReplyType(CommonHelpers.GetTextEntry(Dictionary, "RT"));
            }
            set
            {
                string val = ReplyTypeConverter.GetReplyTypeName(value);
                Dictionary.AddChild("RT", new PathReference(val));
            }
        }

        /// <summary>
        /// Resets the annotation state to the default.
        /// </summary>
        /// <remarks>
        /// If the current annotation has a replied annotation of type annotation state with a sub type tm annotation state model, 
        /// the annotation state and annotation state model will be reset to undefined.
        /// </remarks>
        public void ClearState()
        {
            // When there is no state root this does nothing. An existing root is kept, only reset.
            TextAnnotation? textRoot = FindReplyAnnotation();
            if (textRoot != null)
            {
                textRoot.SetStateModel(AnnotationStateModel.Undefined);
                textRoot.SetState(AnnotationState.None);
            }
        }

        /// <summary>
        /// Sets the current annotation state and the annotation state and annotation state model to review.
        /// </summary>
        /// <param name="state">Set the current annotation state.</param>
        /// <param name="userName">Set the user name for the of the annotation state text.</param>
        /// <remarks>
        /// If the current annotation has a replied annotation of type annotation state and a sub type tm annotation state model, 
        /// set the annotation state to the specified state and the annotation state model to review.
        /// </remarks>
        public void SetReviewState(AnnotationState state, string userName)
        {
            TextAnnotation? textRoot = FindReplyAnnotation() ?? CreateAnnotationStateRootAnnotation();

            textRoot.SetStateModel(AnnotationStateModel.Review);

            // Marked and Unmarked belong to the Marked model, so under the Review model they are
            // stored as None.
            if (state == AnnotationState.Marked || state == AnnotationState.Unmarked)
                textRoot.SetState(AnnotationState.None);
            else
                textRoot.SetState(state);

            // The text is the state's name, then " by ", then the user name. The same user name
            // becomes the root's title.
            textRoot.Contents = string.Format(@"{0} by {1}", AnnotationStateNames.ToName(textRoot.GetState()), userName);
            textRoot.Title = userName;
        }
        /// <summary>
        /// Sets the current annotation state and the annotation state and annotation state model to review.
        /// </summary>
        /// <param name="state">Set the current annotation state.</param>
        /// <remarks>
        /// If the current annotation has a replied annotation of type annotation state and a sub type tm annotation state model, 
        /// set the annotation state to the specified state and the annotation state model to review.
        /// </remarks>
        public void SetReviewState(AnnotationState state)
        {
            // Uses this annotation's Title as the user name. When Title is null, string.Format
            // renders it as empty.
            SetReviewState(state, Title);
        }

        /// <summary>
        /// Sets the current annotation state and the annotation state and annotation state model to marked.
        /// </summary>
        /// <param name="marked">Marks or unmarks the annotation state.</param>
        /// <remarks>
        /// If the current annotation has a replied annotation of type annotation state and a sub type tm annotation state model, 
        /// set the annotation state to the specified state and the annotation state model to review.
        /// </remarks>
        public void SetMarkedState(bool marked)
        {
            TextAnnotation? textRoot = FindReplyAnnotation() ?? CreateAnnotationStateRootAnnotation();

            textRoot.SetStateModel(AnnotationStateModel.Marked);
            textRoot.SetState(marked ? AnnotationState.Marked : AnnotationState.Unmarked);
        }

        /// <summary>
        /// Gets the current annotation state.
        /// </summary>
        /// <returns>The current annotation state.</returns>
        /// <remarks>
        /// If the current annotation has a replied annotation of type annotation state, 
        /// the current annotation state will be get from the replied annotation state.
        /// </remarks>
        public AnnotationState GetState()
        {
            // Without a state root the state is None; GetStateModel likewise reports Undefined.
            TextAnnotation? textRoot = FindReplyAnnotation();
            if (textRoot == null)
                return AnnotationState.None;

            return textRoot.GetState();
        }

        /// <summary>
        /// Gets the current annotation state model.
        /// </summary>
        /// <returns>The current annotation state model.</returns>
        /// <remarks>
        /// If the current annotation has a replied annotation of type annotation state, 
        /// the current annotation state model will be get from the replied annotation state model.
        /// </remarks>
        public AnnotationStateModel GetStateModel()
        {
            TextAnnotation? textRoot = FindReplyAnnotation();
            if (textRoot == null)
                return AnnotationStateModel.Undefined;

            return textRoot.GetStateModel();
        }

        private TextAnnotation CreateAnnotationStateRootAnnotation()
        {
            TextAnnotation textRoot = new TextAnnotation(Page, this.Rect)
            {
                ReplyType = ReplyType.Reply,
                InReplyTo = this,
                Subject = "State model",
                Flags = this.Flags | AnnotationFlags.NoZoom | AnnotationFlags.NoRotate | AnnotationFlags.Hidden,
                Icon = TextIcon.Comment,
                Name = Guid.NewGuid().ToString()
            };
            // The popup copies this annotation's flags, not the Hidden-extended ones, and both
            // objects are added to the page.
            var popup = new PopupAnnotation(Page, Rect) { Open = false, Flags = Flags, Parent = textRoot };
            textRoot.Popup = popup;
            Page.Annotations.Add(textRoot);
            Page.Annotations.Add(popup);
            return textRoot;
        }

        /// <summary>
        /// The state holder is the first TextAnnotation on this page whose IRT points to this
        /// annotation's object number, whose ReplyType is Reply and which has the Hidden flag.
        /// Visible replies are ignored, so ordinary comment replies are never taken as state.
        /// Returns null when none matches.
        /// </summary>
        internal TextAnnotation? FindReplyAnnotation()
        {
            TextAnnotation? textRoot = null;
            //find text root annot
            foreach (Annotation annot in Page.Annotations)
            {
                if ((annot is TextAnnotation) == false)
                    continue;
                TextAnnotation textAnnot = (TextAnnotation)annot;
                if (textAnnot.GetInReplyToObject() == null || textAnnot.GetInReplyToObject().GetObjectNumber() != this.EngineObject.GetObjectNumber())
                    continue;
                if (textAnnot.ReplyType != ReplyType.Reply || (textAnnot.Flags & AnnotationFlags.Hidden) != AnnotationFlags.Hidden)
                    continue;
                textRoot = textAnnot;
                break;
            }
            return textRoot;
        }

        internal List<Operator> BuildArrowOperators(Point p1, Point p2, double alpha1, double alpha2, bool close)
        {
            List<Operator> ops = new List<Operator>();
            // Both angles arrive in degrees. Each barb is the p1-to-p2 direction, scaled to the
            // arrow length and rotated clockwise by its angle. Example: border width 1 gives
            // length 9; with p1=(0,0), p2=(10,0) and 30/-30 the barbs end at about (7.79,-4.5) and
            // (7.79,4.5), so the tip sits at p1 and opens toward p2.
            alpha1 = Math.PI * alpha1 / 180;
            alpha2 = Math.PI * alpha2 / 180;

            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;

            // p1 and p2 must differ: with d equal to zero the scaled direction becomes NaN.
            double d = Math.Sqrt((dx * dx + dy * dy));

            double length = GetLineEndingSize() * 4.5;
            dx = length * dx / d;
            dy = length * dy / d;

            double x0 = dx * Math.Cos(alpha1) + dy * Math.Sin(alpha1);
            double y0 = -dx * Math.Sin(alpha1) + dy * Math.Cos(alpha1);
            double x1 = dx * Math.Cos(alpha2) + dy * Math.Sin(alpha2);
            double y1 = -dx * Math.Sin(alpha2) + dy * Math.Cos(alpha2);
            
            if (Border != null)
            {
                if (Border.Dash != null)
                {
                    ops.Add(new Operators.SetDash(Border.Dash.Pattern, 0));
                }
            }

            // The path runs from the second barb to the tip at p1 and on to the first barb. When
            // close is true it returns to the second barb to form a triangle.
            ops.Add(new Operators.MoveTo(p1.X + x1, p1.Y + y1));
            ops.Add(new Operators.LineTo(p1.X, p1.Y));
            ops.Add(new Operators.LineTo(p1.X + x0, p1.Y + y0));
            if (close)
                ops.Add(new Operators.LineTo(p1.X + x1, p1.Y + y1));
            ops.Add(new Operators.Stroke());

            return ops;
        }

        internal List<Operator> BuildSlashOperators(Point p1, Point p2)
        {
            // Angles -60 and 120 put the two barbs on opposite sides of p1, so they draw one
            // straight slash through it.
            return BuildArrowOperators(p1, p2, -60, 120, false);
        }

        internal List<Operator> BuildButtOperators(Point p1, Point p2)
        {
            // Angles 90 and -90 give a line through p1 at right angles to the segment.
            return BuildArrowOperators(p1, p2, 90, -90, false);
        }

        internal double GetLineEndingSize()
        {
            // The ending size is twice the border width, or 2 when there is no border. With width
            // 1 the size is 2, the arrow length 9, the square half-side and circle radius 3, and
            // the diamond half-diagonal 2.
            double length = Border != null ? 2 * Border.Width : 2;
            return length;
        }

        internal List<Operator> BuildReverseArrowOperators(Point p1, Point p2, bool close)
        {
            // Angles 150 and -150 turn the barbs away from p2, so the arrow points toward the
            // segment.
            return BuildArrowOperators(p1, p2, 150, -150, close);
        }

        internal List<Operator> BuildArrow(Point p1, Point p2, bool close)
        {
            return BuildArrowOperators(p1, p2, 30, -30, close);
        }

        internal List<Operator> BuildSquareOperators(Point p)
        {
            List<Operator> ops = new List<Operator>();
            // The square's side is twice d; with size 2 that is 6. The explicit return to the
            // start is followed by ClosePath.
            double length = GetLineEndingSize() * 1.5;
            double d = length;

            ops.Add(new Operators.MoveTo(p.X - d, p.Y - d));
            ops.Add(new Operators.LineTo(p.X + d, p.Y - d));
            ops.Add(new Operators.LineTo(p.X + d, p.Y + d));
            ops.Add(new Operators.LineTo(p.X - d, p.Y + d));
            ops.Add(new Operators.LineTo(p.X - d, p.Y - d));
            ops.Add(new Operators.ClosePath());
            ops.Add(new Operators.Stroke());

            return ops;
        }

        internal List<Operator> BuildDiamondOperators(Point p)
        {
            List<Operator> ops = new List<Operator>();
            double length = GetLineEndingSize();
            double d = length;

            ops.Add(new Operators.MoveTo(p.X - d, p.Y));
            ops.Add(new Operators.LineTo(p.X, p.Y + d));
            ops.Add(new Operators.LineTo(p.X + d, p.Y));
            ops.Add(new Operators.LineTo(p.X, p.Y - d));
            ops.Add(new Operators.LineTo(p.X - d, p.Y));
            ops.Add(new Operators.ClosePath());
            ops.Add(new Operators.Stroke());

            return ops;
        }

        internal List<Operator> BuildCircleOperators(Point p)
        {
            List<Operator> ops = new List<Operator>();
            // k is about 0.5523, the usual control-point factor for approximating a quarter circle
            // with one cubic Bezier. With radius 3 the control points sit about 1.66 from the axis
            // points.
            double k = (Math.Sqrt(2) - 1) * (4.0 / 3.0);

            double x = p.X;
            double y = p.Y;
            double radiusX = GetLineEndingSize() * 1.5;
            double radiusY = radiusX;

            ops.Add(new Operators.MoveTo(x + radiusX, y));
            ops.Add(new Operators.CurveTo(x + radiusX, y + radiusY * k, x + radiusX * k, y + radiusY, x, y + radiusY));
            ops.Add(new Operators.CurveTo(x - radiusX * k, y + radiusY, x - radiusX, y + radiusY * k, x - radiusX, y));
            ops.Add(new Operators.CurveTo(x - radiusX, y - radiusY * k, x - radiusX * k, y - radiusY, x, y - radiusY));
            ops.Add(new Operators.CurveTo(x + radiusX * k, y - radiusY, x + radiusX, y - radiusY * k, x + radiusX, y));
            ops.Add(new Operators.ClosePath());
            ops.Add(new Operators.Stroke());

            return ops;
        }

        internal List<Operator> BuildLineEndingOperators(Point p1, Point p2, LineEnding lineEnding)
        {
            List<Operator>? ops = null;
            // Unknown endings yield an empty list, never null. Circle, square and diamond are
            // centred on p1 and ignore p2; the arrow shapes use p2 only for direction.
            switch (lineEnding)
            {
                default:
                    ops = new List<Operator>();
                    break;
                case DraneZo.Annotations.LineEnding.OpenArrow:
                    ops = BuildArrow(p1, p2, false);
                    break;
                case DraneZo.Annotations.LineEnding.ClosedArrow:
                    ops = BuildArrow(p1, p2, true);
                    break;
                case LineEnding.Circle:
                    ops = BuildCircleOperators(p1);
                    break;
                case LineEnding.Square:
                    ops = BuildSquareOperators(p1);
                    break;
                case LineEnding.Diamond:
                    ops = BuildDiamondOperators(p1);
                    break;
                case LineEnding.Slash:
                    ops = BuildSlashOperators(p1, p2);
                    break;
                case LineEnding.Butt:
                    ops = BuildButtOperators(p1, p2);
                    break;
                case LineEnding.ROpenArrow:
                    ops = BuildReverseArrowOperators(p1, p2, false);
                    break;
                case DraneZo.Annotations.LineEnding.RClosedArrow:
                    ops = BuildReverseArrowOperators(p1, p2, true);
                    break;
            }

            return ops;
        }
    }
}
