/*
 * Wraps a PDF annotation dictionary held as engineObject, and keeps private stored fields as a
 * fallback for any annotation built without one. Properties such as Rect, Contents, Name, Color,
 * Flags, ActiveState and HorizontalAlignment read and write dictionary entries while a dictionary
 * is attached, and the stored fields otherwise. An annotation gets its dictionary in one of two
 * ways. CreateFromDictionary picks a subclass from Subtype or FT and passes it an existing
 * dictionary, or Initialize builds a fresh dictionary and copies the stored values into it.
 * Appearance code builds operator lists for the frame and registers the normal appearance stream
 * as a form XObject, which Flatten paints into the page before deleting the annotation. XFDF
 * methods map the common entries to attributes, and FindPageIndex finds the owning page by
 * reference comparison.
 */
using System;
using System.Collections;
using System.Xml;
using System.Globalization;
using DraneZo.DOM;
using DraneZo.InteractiveFeatures.Forms;



namespace DraneZo.InteractiveFeatures.Annotations
{
    /// <summary>
    /// Annotation class.
    /// </summary>
    public abstract class Annotation : BaseParagraph
    {
        /// <summary>
        /// Set nowhere in the code shown here; it is internal, so other classes in the assembly can
        /// read and set it.
        /// </summary>
        internal bool isDirty;
        /// <summary>
        /// Holds the rectangle while no engine object is attached, and also caches the last value
        /// given to the Rect setter. Initialize writes it into the new dictionary's Rect entry.
        /// </summary>
        private Rectangle storedRect;

        /// <summary>
        /// Annotations xml export message.
        /// </summary>
        protected static readonly string message1 = "There is a problem with an annotation. Required entry is absent.";

        /// <summary>
        /// Instance copy of the invariant culture, kept so that formatting does not depend on the
        /// machine's locale.
        /// </summary>
        internal CultureInfo invariantCulture = CultureInfo.InvariantCulture;
        /// <summary>
        /// Contents kept while engineObject is null. Initialize copies it into a new dictionary
        /// only when it is non-null.
        /// </summary>
        private string storedContents;
        /// <summary>
        /// Color kept while no engine object exists. ApplyColor sets it in that case, and
        /// Initialize writes it as C.
        /// </summary>
        private Color storedColor;
        /// <summary>
        /// Backing field for the Border property. SetEngineObject replaces it with a Border built
        /// from the dictionary, and Initialize writes its Border and BS entries into a new
        /// dictionary.
        /// </summary>
        private Border border;
        /// <summary>
        /// Built in SetEngineObject. The Characteristics property does not return this field; it
        /// builds a new instance on every read.
        /// </summary>
        private Characteristics characteristics;
        /// <summary>
        /// Flags value returned when no dictionary exists. The Flags setter always updates it, even
        /// when it also writes F.
        /// </summary>
        private AnnotationFlags storedFlags;
        /// <summary>
        /// Owning page, set by Initialize or SetPage. Flatten and WriteXfdfAttributes both need it.
        /// </summary>
        private Page page;
        /// <summary>
        /// Owning document. Appearance and FindPageIndex dereference it, so it must be set before
        /// those run.
        /// </summary>
        private Document document;

        /// <summary>
        /// Name kept for dictionary-less use. The Name setter always updates it, and Initialize
        /// writes it as NM.
        /// </summary>
        private string storedName;
        /// <summary>
        /// Last value given to the Width setter, read back by GetStoredWidth. It is not derived
        /// from Rect.
        /// </summary>
        private double storedWidth;
        private double storedHeight;
        /// <summary>
        /// Cache filled on first read of Appearance. It is reset to null whenever that property has
        /// to create a new AP dictionary.
        /// </summary>
        private AppearanceDictionary appearanceDictionary;
        /// <summary>
        /// The engine-side annotation object. When it is null, every accessor falls back to the
        /// stored fields above.
        /// </summary>
        private PdfModel.IAnnotationDictionary engineObject;


        /// <summary>
        /// Parameters of annotation appearance.
        /// </summary>
        protected internal class AppearanceParameters
        {
            /// <summary>
            /// Appearance type. Possible values: "N", "D", "R".
            /// </summary>
            public string appearanceType;
            /// <summary>
            /// CheckedFlag.
            /// </summary>
            public bool isChecked;

            /// <summary>
            /// The constructor.
            /// </summary>
            /// <param name="appearanceType">Appearance type.</param>
            public AppearanceParameters(string appearanceType)
            {
                // The checked state defaults to false for the named-appearance constructor.
                this.appearanceType = appearanceType;
                this.isChecked = false;
            }

            /// <summary>
            /// The constructor for check box.
            /// </summary>
            /// <param name="isChecked">Check box state.</param>
            public AppearanceParameters(bool isChecked)
            {
                // The check-box constructor always targets the normal ("N") appearance.
                this.isChecked = isChecked;
                this.appearanceType = "N";
            }
        }

        /// <summary>
        /// Accept method for annotation visitors.
        /// </summary>
        /// <param name="visitor"></param>
        public abstract void Accept(AnnotationSelector visitor);


        /// <summary>
        /// Adds an empty PdfDictionary under AP only when imethod_47("AP") is false, so an existing
        /// appearance dictionary is left as it is. It goes through GetEngineDictionary, so an
        /// engine object must already be attached.
        /// </summary>
        internal void EnsureAppearanceEntry()
        {
            if (!GetEngineDictionary().imethod_47("AP"))
            {
                GetEngineDictionary().imethod_50("AP", new PdfModel.PdfDictionary((PdfModel.IPdfContext)GetEngineObject()));
            }
        }

        internal PdfModel.IAnnotationDictionary GetEngineObject()
        {
            return engineObject;
        }

        /// <summary>
        /// Returns null when no engine object is attached, and callers use that null to choose the
        /// stored-field path. Otherwise it returns the result of imethod_18 on the engine object.
        /// </summary>
        internal PdfModel.IPdfDictionary GetEngineDictionary()
        {
            if (engineObject == null)
            {
                return (PdfModel.IPdfDictionary)null;
            }
            return engineObject.imethod_18();
        }

        /// <summary>
        /// Normal Appearance form.
        /// </summary>
        protected internal XForm NormalAppearance
        {
            get
            {
                // Picks the appearance key from the active state. With no state the key is "N".
                // With ActiveState "On", for example, string.Format gives "N.On".
                string str = this.ActiveState == null ? "N" : string.Format("{0}.{1}", "N", this.ActiveState);
                return this.Appearance[str];
            }
        }

        /// <summary>
        /// Create appearance drawing programm.
        /// </summary>
        /// <param name="parametes"></param>
        /// <param name="annotation"></param>
        /// <returns></returns>
        protected internal virtual IList createFrame(AppearanceParameters parametes, Annotation annotation)
        {
            // Builds the frame's drawing program as a flat list of operator objects. All
            // coordinates are relative to the rotated rectangle's origin (0,0), not page
            // coordinates.
            IList list = (IList)new ArrayList();
            Rectangle rectangle = annotation.RotatedRect;
            Border border = (Border)null;
            object background = (object)null;
            object borderColor = (object)null;
            double width = 0.0;
            BorderStyle style = BorderStyle.Solid;
            // The border comes from the annotation argument first and falls back to this object's
            // border. Background and border colors below follow the same rule separately, so each
            // can come from a different object.
            if (annotation.Border != (Border)null)
                border = annotation.Border;
            else if (this.Border != (Border)null)
                border = this.Border;
            if (annotation.Characteristics != null)
            {
                if (annotation.Characteristics.Background != null)
                    background = (object)annotation.Characteristics.Background;
                if (annotation.Characteristics.Border != null)
                    borderColor = (object)annotation.Characteristics.Border;
            }
            if (this.Characteristics != null)
            {
                if (background == null)
                    background = (object)this.Characteristics.Background;
                if (borderColor == null)
                    borderColor = (object)this.Characteristics.Border;
            }
            // This outer GSave is paired with the GRestore after the border block, so the fill and
            // stroke colors set here do not leak into the clip that follows.
            list.Add((object)new Operator.GSave());
            // The background is painted only when it is a System.Drawing.Color other than
            // Transparent, as a filled rectangle covering the whole rotated width and height.
            if (background != null && background is System.Drawing.Color && (System.Drawing.Color)background != System.Drawing.Color.Transparent)
            {
                list.Add((object)new Operator.SetRGBColor((System.Drawing.Color)background));
                list.Add((object)new Operator.Re(0.0, 0.0, rectangle.Width, rectangle.Height));
                list.Add((object)new Operator.Fill());
            }
            if (border != null)
            {
                width = border.Width;
                style = border.Style;
            }
            // The border is stroked only for a non-transparent System.Drawing.Color and a positive
            // width. The inner GSave/GRestore keeps line width, dash and stroke color local to the
            // border.
            if (borderColor != null && borderColor is System.Drawing.Color && (System.Drawing.Color)borderColor != System.Drawing.Color.Transparent)
            {
                list.Add((object)new Operator.GSave());
                list.Add((object)new Operator.SetRGBColorStroke((System.Drawing.Color)borderColor));
                if (width > 0.0)
                {
                    // An underline draws a single line half a width above the bottom edge. The
                    // other styles stroke a rectangle inset by half the width, so the line stays
                    // inside the box. Example: a 100 by 20 box with width 2 gives Re(1, 1, 98,
                    // 18).
                    if (style == BorderStyle.Underline)
                    {
                        list.Add((object)new Operator.MoveTo(0.0, width / 2.0));
                        list.Add((object)new Operator.LineTo(rectangle.Width, border.Width / 2.0));
                    }
                    else
                        list.Add((object)new Operator.Re(width / 2.0, width / 2.0, rectangle.Width - width, rectangle.Height - width));
                    list.Add((object)new Operator.SetLineWidth(width));
                    // A dashed border uses a pattern of 3 by default. When a Dash is set, its On
                    // and Off lengths replace the default, with phase 0.
                    if (border != null && style == BorderStyle.Dashed)
                    {
                        int[] array = new int[1] { 3 };
                        if (this.Border.Dash != null)
                            array = new int[2] { this.Border.Dash.On, this.Border.Dash.Off };
                        list.Add((object)new Operator.SetDash(array, 0));
                    }
                    list.Add((object)new Operator.ClosePathStroke());
                    // Beveled and inset styles add two strokes inside the border, one along the
                    // bottom and right and one along the top and left. They use a light gray (192)
                    // and a dark gray (64), and the two styles use them in opposite order.
                    if (style == BorderStyle.Beveled || style == BorderStyle.Inset)
                    {
                        System.Drawing.Color color1 = System.Drawing.Color.FromArgb(192, 192, 192);
                        System.Drawing.Color color2 = System.Drawing.Color.FromArgb(64, 64, 64);
                        list.Add((object)new Operator.SetRGBColorStroke(this.Border.Style == BorderStyle.Beveled ? color2 : color1));
                        list.Add((object)new Operator.MoveTo((double)border.Width, (double)(3 * border.Width / 2)));
                        list.Add((object)new Operator.LineTo(rectangle.Width - 3 * border.Width / 2, (double)(3 * border.Width / 2)));
                        list.Add((object)new Operator.LineTo(rectangle.Width - 3 * border.Width / 2, rectangle.Height - 3 * border.Width / 2));
                        list.Add((object)new Operator.Stroke());
                        list.Add((object)new Operator.SetRGBColorStroke(border.Style == BorderStyle.Beveled ? color1 : color2));
                        list.Add((object)new Operator.MoveTo(rectangle.Width - (double)border.Width, rectangle.Height - 3 * border.Width / 2));
                        list.Add((object)new Operator.LineTo((double)(3 * border.Width / 2), rectangle.Height - 3 * border.Width / 2));
                        list.Add((object)new Operator.LineTo((double)(3 * border.Width / 2), (double)(3 * border.Width / 2)));
                        list.Add((object)new Operator.Stroke());
                    }
                }
                list.Add((object)new Operator.GRestore());
            }
            list.Add((object)new Operator.GRestore());
            // After the frame, the clip is set to the area inside the full border width. Example:
            // a 100 by 20 box with width 2 clips to Re(2, 2, 96, 16). Content drawn later by
            // overrides stays off the border.
            list.Add((object)new Operator.Re(width, width, rectangle.Width - width * 2.0, rectangle.Height - width * 2.0));
            list.Add((object)new Operator.Clip());
            // EndPath ends the clip path without painting it, so the clip rectangle itself leaves
            // no visible mark.
            list.Add((object)new Operator.EndPath());
            return list;
        }

        /// <summary>
        /// Create appearance drawing programm.
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="annotation"></param>
        /// <returns></returns>
        protected internal virtual IList createAppearanceProgram(AppearanceParameters parameters, Annotation annotation)
        {
            // The base appearance is only the frame. Subclasses override this to append their own
            // content operators after the clip.
            return createFrame(parameters, annotation);
        }

        /// <summary>
        /// Empty hook that subclasses override to refresh their dictionary or appearance after a
        /// property change. Contents, Color and HorizontalAlignment trigger it.
        /// </summary>
        internal virtual void OnChanged(Annotation annotation)
        {
        }



        /// <summary>
        /// Update annotation in PDF structure.
        /// </summary>
        internal virtual void NotifyChanged()
        {
            // Single entry point for change notification. It passes this annotation as the changed
            // one.
            OnChanged(this);
        }

        /// <summary>
        /// Empty by default; subclasses supply their own XML output.
        /// </summary>
        internal virtual void WriteXml(XmlWriter writer)
        {
        }

        /// <summary>
        /// Method for write Annotation attributes in XFDF format.
        /// </summary>
        /// <param name="writer"></param>
        protected internal virtual void WriteXfdfAttributes(XmlWriter writer)
        {
            // XFDF pages are zero-based while Page.Number is one-based. Page number 1 is written
            // as "0".
            if (this.GetPage2() == null)
                throw new ApplicationException("Annotation has null Page property but it is required attribute in XFDF");
            writer.WriteAttributeString("page", (this.GetPage2().Number - 1).ToString((IFormatProvider)CultureInfo.InvariantCulture));
            // Color and date are written only when C or M is present in the dictionary, so
            // defaults are not exported as if they had been set.
            if (this.GetEngineDictionary().imethod_47("C"))
                writer.WriteAttributeString("color", this.Color.ToString());
            if (this.GetEngineDictionary().imethod_47("M"))
                writer.WriteAttributeString("date", PdfConversion.PdfDictionaryHelper.smethod_0(this.GetEngineDictionary(), "M"));
            // Tests each bit from 1 to 512 (ten bits) and appends the converter's name for each
            // set bit, followed by a comma. The final Remove drops the trailing comma. Example:
            // Flags 6 tests bits 2 and 4 and writes two names separated by one comma.
            if (this.Flags != AnnotationFlags.Default)
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                int num = 1;
                while (num <= 512)
                {
                    if ((num & (int)this.Flags) != 0)
                        stringBuilder.Append(PdfConversion.AnnotationFlagsConverter.smethod_0((AnnotationFlags)num) + (object)',');
                    num *= 2;
                }
                writer.WriteAttributeString("flags", stringBuilder.Remove(stringBuilder.Length - 1, 1).ToString());
            }
            if (this.Name != null)
                writer.WriteAttributeString("name", this.Name);
            // Rect is checked after the other attributes have been written, so an exception here
            // leaves those attributes already in the writer.
            if (!this.GetEngineDictionary().imethod_47("Rect"))
            {
                throw new ApplicationException(Annotation.message1);
            }
            writer.WriteAttributeString("rect", this.Rect.ToString());
        }


        /// <summary>
        /// Method for create XFDF elements.
        /// </summary>
        /// <param name="writer"></param>
        protected internal virtual void WriteXfdfElements(XmlWriter writer)
        {

        }

        /// <summary>
        /// Empty by default; subclasses supply their own XML input.
        /// </summary>
        internal virtual void ReadXml(XmlReader reader)
        {
        }

        /// <summary>
        /// Method for read Annotation attributes in XFDF format.
        /// </summary>
        /// <param name="reader"></param>
        protected internal virtual void ReadXfdfAttributes(XmlReader reader)
        {
            // Each optional attribute is applied only when MoveToAttribute finds it, so missing
            // attributes leave the current values unchanged.
            if (reader.MoveToAttribute("color"))
                this.Color = Color.Parse(reader.GetAttribute("color"));

            if (reader.MoveToAttribute("date"))
            {
                string str = reader.GetAttribute("date");
                // The date text is stored as-is as a PdfString under M, with no parsing. This step
                // needs an attached engine dictionary.
                this.GetEngineDictionary().imethod_46("M", (PdfModel.IPdfValue)new DorroNix.PdfString((PdfModel.IPdfContext)this.GetEngineDictionary(), str));
            }

            if (reader.MoveToAttribute("flags"))
            {
                string str = reader.GetAttribute("flags");
                char[] chArray = new char[1] { ',' };
                // Parsed flag names are OR-ed into the current Flags, so bits already set stay
                // set. Example: Print plus a parsed second flag keeps both.
                foreach (string field in str.Split(chArray))
                    this.Flags = this.Flags | PdfConversion.AnnotationFlagsConverter.smethod_1(field);
            }

            if (reader.MoveToAttribute("name"))
                this.Name = reader.GetAttribute("name");

            // rect is the only required attribute. Without it, reading stops with an exception
            // after the optional attributes have already been applied.
            if (!reader.MoveToAttribute("rect"))
            {
                throw new ApplicationException("Required attribute is absent in XFDF stream");
            }
            this.Rect = Rectangle.Parse(reader.GetAttribute("rect"));
        }

        /// <summary>
        /// Method for read XFDF elements.
        /// </summary>
        /// <param name="table"></param>
        protected internal virtual void ReadXfdfElements(Hashtable table)
        {

        }

        /// <summary>
        /// Gets or sets annotation flags.
        /// </summary>
        public AnnotationFlags Flags
        {
            // With a dictionary, the value comes from F, and a missing F reads as Default even if
            // storedFlags holds something else. Without a dictionary, storedFlags is returned.
            get
            {
                if (this.GetEngineDictionary() != null)
                {
                    if (this.GetEngineDictionary().imethod_47("F"))
                        return (AnnotationFlags)(int)this.GetEngineDictionary().imethod_43("F").imethod_24().imethod_39();
                    return AnnotationFlags.Default;
                }
                else
                    return this.storedFlags;
            }
            set
            {
                // Writes the integer value of the enum as a PdfNumber under F. storedFlags is
                // updated in both cases, so it matches the last value set.
                if (this.GetEngineDictionary() != null)
                    this.GetEngineDictionary().imethod_46("F", (PdfModel.IPdfValue)new DorroNix.PdfNumber((double)(int)value));
                this.storedFlags = value;
            }
        }

        /// <summary>
        /// Returns the page field as set by Initialize or SetPage. It may be null for an annotation
        /// that is not on a page.
        /// </summary>
        internal Page GetPage2()
        {
            return this.page;
        }

        internal void SetPage(Page page)
        {
            this.page = page;
        }

        /// <summary>
        /// Get Rectangle, rotaded by annotation Rotation property value
        /// </summary>
        protected internal Rectangle RotatedRect
        {
            get
            {
                // Turns Characteristics.Rotate into an angle and rotates Rect with it. createFrame
                // uses the result's Width and Height as the drawing box, so a 90 degree rotation
                // swaps them.
                return Matrix.Rotation(Matrix.GetAngle(this.Characteristics.Rotate)).Transform(this.Rect);
            }
        }

        /// <summary>
        /// Get Rectangle, inner  Rect property value
        /// </summary>
        protected internal virtual Rectangle InnerRect
        {
            // By default the inner area equals the rotated rectangle. Subclasses may narrow it.
            get
            {
                return this.RotatedRect;
            }
        }

        /// <summary>
        /// The document is assigned before SetEngineObject, so Border and Characteristics built
        /// there already have an annotation whose document is known.
        /// </summary>
        internal Annotation(PdfModel.IAnnotationDictionary engineObj, Document document)
        {
            this.document = document;
            this.SetEngineObject(engineObj);
        }

        /// <summary>
        /// Leaves engineObject null, so every property works on the stored fields until Initialize
        /// attaches a dictionary.
        /// </summary>
        internal Annotation()
        {
        }

        /// <summary>
        /// Initialize annotation with specified rect.
        /// </summary>
        /// <param name="page">Page for annotation adding.</param>
        /// <param name="rect">Annotation frame.</param>
        protected internal virtual void Initialize(Page page, Rectangle rect)
        {
            // The document is taken from the page, so the page must be non-null.
            this.page = page;
            this.document = this.page.document_0;
            this.storedRect = rect;
            ns5.IPage pageObject = this.page.interface31_0;
            PdfModel.IPdfDictionary dictionary1 = null;
            // A new dictionary is created only when none is attached yet. A second call reuses the
            // existing dictionary and overwrites the entries below.
            if (this.engineObject == null)
            {
                dictionary1 = (PdfModel.IPdfDictionary)new PdfModel.PdfDictionary((PdfModel.IPdfContext)pageObject);
                this.engineObject = DorroNix.PdfObjectFactory.smethod_14(pageObject, pageObject.imethod_28().imethod_10(), 0, dictionary1);
            }
            else
            {
                dictionary1 = this.engineObject.imethod_18();
            }
            PdfModel.IPdfArray lists1 = (PdfModel.IPdfArray)new PdfModel.PdfArray((PdfModel.IPdfContext)pageObject);
            // Rect is written as the four numbers LLX, LLY, URX, URY, in that order.
            lists1.imethod_41(new PdfModel.IPdfValue[4]
            {
                (PdfModel.IPdfValue) new DorroNix.PdfNumber(storedRect.LLX),
                (PdfModel.IPdfValue) new DorroNix.PdfNumber(storedRect.LLY),
                (PdfModel.IPdfValue) new DorroNix.PdfNumber(storedRect.URX),
                (PdfModel.IPdfValue) new DorroNix.PdfNumber(storedRect.URY)
            });
            dictionary1.imethod_50("Rect", (PdfModel.IPdfValue)lists1);
            dictionary1.imethod_50("Type", (PdfModel.IPdfValue)new DorroNix.PdfName("Annot"));
            // The P entry links the annotation back to its page object.
            dictionary1.imethod_50("P", (PdfModel.IAnnotationDictionary)page.interface31_0);
            // Values given while no dictionary existed are copied in here: Contents, C, Border/BS
            // and NM, each only when set.
            if (this.storedContents != null)
                dictionary1.imethod_50("Contents", (PdfModel.IPdfValue)new DorroNix.PdfString((PdfModel.IPdfContext)pageObject, this.storedContents));
            if (this.storedColor != null)
                dictionary1.imethod_50("C", PdfConversion.PdfDictionaryHelper.smethod_9(pageObject, this.storedColor.ToRgb()));
            if (border != null)
            {
                PdfModel.IPdfDictionary dictionary2 = border.method_4(pageObject);
                dictionary1.imethod_50("Border", dictionary2.imethod_43("Border"));
                if (dictionary2.imethod_47("BS"))
                    dictionary1.imethod_50("BS", dictionary2.imethod_43("BS"));
            }
            if (this.storedName != null)
                dictionary1.imethod_50("NM", (PdfModel.IPdfValue)new DorroNix.PdfString((PdfModel.IPdfContext)pageObject, this.storedName));
            // The flags are always reset to Print at the end, replacing any flags value set before
            // Initialize.
            Flags = AnnotationFlags.Print;
        }

        /// <summary>
        /// Constructor for annotation.
        /// </summary>
        /// <param name="page">Page for annotation adding.</param>
        /// <param name="rect">Annotation frame.</param>
        protected Annotation(Page page, Rectangle rect)
        {
            // Initialize is virtual and called from this constructor, so a derived override runs
            // before the derived constructor's body. It must not depend on fields that body sets.
            this.Initialize(page, rect);
        }

        /// <summary>
        /// Gets or sets width value.
        /// </summary>
        public virtual double Width
        {
            get
            {
                // Width and Height are computed from Rect on each read. The stored values are kept
                // separately and are not used here.
                return this.Rect.Width;
            }
            set
            {
                // Only URX moves, so the lower-left corner stays fixed. Example: LLX 10 and Width
                // set to 30 gives URX 40. A null Rect is replaced by a rectangle at the origin
                // first.
                Rectangle rectangle = this.Rect;
                if (rectangle == null)
                    rectangle = new Rectangle(0.0, 0.0, 0.0, 0.0);
                rectangle.URX = rectangle.LLX + value;
                this.Rect = rectangle;
                this.storedWidth = value;
            }
        }

        internal double GetStoredWidth()
        {
            return this.storedWidth;
        }

        /// <summary>
        /// Gets or sets height value.
        /// </summary>
        public virtual double Height
        {
            get
            {
                return this.Rect.Height;
            }
            set
            {
                // Only URY moves, so the lower-left corner stays fixed. Example: LLY 5 and Height
                // set to 12 gives URY 17.
                Rectangle rectangle = this.Rect;
                if (rectangle == null)
                    rectangle = new Rectangle(0.0, 0.0, 0.0, 0.0);
                rectangle.URY = rectangle.LLY + value;
                this.Rect = rectangle;
                this.storedHeight = value;
            }
        }

        internal double GetStoredHeight()
        {
            return this.storedHeight;
        }


        /// <summary>
        /// Gets or sets annotation rectangle.
        /// </summary>
        public virtual Rectangle Rect
        {
            get
            {
                // With an engine object, the four Rect entries are read as PdfNumber. A missing
                // Rect, or any exception while reading the four items, such as a null from the
                // as-cast on a non-number entry, returns Rectangle.Trivial instead of throwing.
                if (this.GetEngineObject() != null)
                {
                    IList list = PdfConversion.PdfDictionaryHelper.smethod_3(this.GetEngineDictionary(), "Rect");
                    if (list != null)
                    {
                        double fLlx;
                        double fLly;
                        double fUrx;
                        double fUry;
                        Rectangle result;
                        try
                        {
                            fLlx = (list[0] as DorroNix.PdfNumber).imethod_41();
                            fLly = (list[1] as DorroNix.PdfNumber).imethod_41();
                            fUrx = (list[2] as DorroNix.PdfNumber).imethod_41();
                            fUry = (list[3] as DorroNix.PdfNumber).imethod_41();
                            result = new Rectangle(fLlx, fLly, fUrx, fUry);
                        }
                        catch (System.Exception)
                        {
                            result = Rectangle.Trivial;
                        }
                        return result;
                    }
                    else
                        return Rectangle.Trivial;
                }
                else
                    return this.storedRect;
            }
            set
            {
                // storedRect is updated in both cases. With an engine object, the rectangle is
                // also converted through method_1 and written to Rect.
                storedRect = value;
                if (this.GetEngineObject() != null)
                    this.GetEngineDictionary().imethod_46("Rect", (PdfModel.IPdfValue)this.storedRect.method_1(this.GetEngineObject()));
            }
        }

        /// <summary>
        /// Gets or sets the annotation contents.
        /// </summary>
        public string Contents
        {
            get
            {
                // With an engine object, the text comes from the Contents entry of the dictionary.
                // Without one, storedContents is returned.
                if (this.GetEngineObject() != null)
                    return PdfConversion.PdfDictionaryHelper.smethod_0(this.GetEngineDictionary(), "Contents");
                return storedContents;
            }
            set
            {
                if (this.GetEngineObject() != null)
                {
                    // The string is built with the engine object as context, passed to imethod_3,
                    // and then stored under Contents. OnChanged runs only on this branch; setting
                    // storedContents raises no notification.
                    DorroNix.IDateValue contentsValue = (DorroNix.IDateValue)new DorroNix.PdfString((PdfModel.IPdfContext)this.GetEngineObject(), value);
                    contentsValue.imethod_3(this.GetEngineObject());
                    this.GetEngineDictionary().imethod_46("Contents", (PdfModel.IPdfValue)contentsValue);
                    this.OnChanged(this);
                }
                else
                    storedContents = value;
            }
        }

        /// <summary>
        /// Gets or sets annotation name.
        /// </summary>
        public string Name
        {
            get
            {
                // Reads NM when a dictionary is attached, and otherwise the stored name.
                if (this.GetEngineDictionary() != null)
                    return PdfConversion.PdfDictionaryHelper.smethod_0(this.GetEngineDictionary(), "NM");
                return storedName;
            }
            set
            {
                // With a dictionary, NM is written. storedName is always updated, so it mirrors
                // the last value set.
                if (this.GetEngineDictionary() != null)
                    this.GetEngineDictionary().imethod_46("NM", (PdfModel.IPdfValue)new DorroNix.PdfString((PdfModel.IPdfContext)this.GetEngineObject(), value));
                storedName = value;
            }
        }

        /// <summary>
        /// Gets or sets the date and time when the annotation was last modified.
        /// </summary>
        public DateTime Modified
        {
            get
            {
                // Requires an attached dictionary. A missing M reads as DateTime.MinValue, which
                // is not a real modification time.
                if (this.GetEngineDictionary().imethod_47("M"))
                    return DorroNix.PdfObjectFactory.smethod_41((DorroNix.IDateValue)this.GetEngineDictionary().imethod_43("M")).imethod_0();
                return DateTime.MinValue;
            }
            set
            {
                // Builds an empty PdfString, lets smethod_43 fill it from the DateTime, and then
                // stores it under M.
                DorroNix.IDateValue dateValue = (DorroNix.IDateValue)new DorroNix.PdfString((PdfModel.IPdfContext)this.GetEngineDictionary());
                DorroNix.PdfObjectFactory.smethod_43(value, dateValue);
                this.GetEngineDictionary().imethod_46("M", (PdfModel.IPdfValue)dateValue);
            }
        }

        private void SetColor(Color color)
        {
            ApplyColor(this, color);
        }

        /// <summary>
        /// Without an engine object, the color is only stored. With one, a non-null color is
        /// written to C as one number per component, and a null color writes nothing.
        /// </summary>
        private static void ApplyColor(Annotation annotation, Color color)
        {
            if (annotation.GetEngineObject() == null)
                annotation.storedColor = color;
            else if (color != (Color)null)
            {
                PdfModel.IPdfArray lists = (PdfModel.IPdfArray)new PdfModel.PdfArray((PdfModel.IPdfContext)annotation.GetEngineDictionary());
                foreach (double atom in color.Data)
                {
                    double fAtom = (double)atom;
                    lists.imethod_40((PdfModel.IPdfValue)new DorroNix.PdfNumber(fAtom));
                }
                annotation.GetEngineDictionary().imethod_46("C", (PdfModel.IPdfValue)lists);
            }
            // For a Field that has children, the same color is applied to each WidgetAnnotation in
            // it, so every widget matches the field.
            if (annotation is Field && (annotation as Field).Count > 0)
            {
                foreach (WidgetAnnotation widgetAnnotation in (annotation as Field))
                {
                    Annotation.ApplyColor(widgetAnnotation, color);
                }
            }
        }

        /// <summary>
        /// Gets or sets the annotation color.
        /// </summary>
        public Color Color
        {
            get
            {
                // Without an engine object, the stored color is returned and may be null.
                if (this.engineObject == null)
                    return this.storedColor;
                if (this.GetEngineDictionary().imethod_47("C"))
                {
                    // The Color's component count follows the C array's length; for example, three
                    // numbers give an RGB color.
                    PdfModel.IPdfArray lists = this.GetEngineDictionary().imethod_43("C").imethod_19();
                    double[] numArray = new double[lists.imethod_39()];
                    for (int index = 0; index < lists.imethod_39(); ++index)
                        numArray[index] = lists[index].imethod_24().imethod_41();
                    return new Color(numArray);
                }
                // With a dictionary that has no C entry, a three-component color of zeros is
                // returned rather than null.
                double[] data = new double[3];
                return new Color(data);
            }
            set
            {
                // After the color is applied, NotifyChanged lets subclasses rebuild whatever
                // depends on it.
                this.SetColor(value);
                this.NotifyChanged();
            }
        }

        /// <summary>
        /// Gets or sets annotation border.
        /// </summary>
        public Border Border
        {
            get
            {
                return border;
            }
            set
            {
                border = value;
                // When a dictionary exists, the border is written to BS, and to BE only when one
                // is supplied. The value must not be null.
                if (GetEngineDictionary() != null)
                {
                    GetEngineDictionary().imethod_46("BS", value.method_0());
                    if (value.method_1() != null)
                        GetEngineDictionary().imethod_46("BE", value.method_1());
                }
            }
        }

        /// <summary>
        /// Gets or sets annotation ActiveState value.
        /// </summary>
        public virtual string ActiveState
        {
            get
            {
                // Reads the AS entry by name through smethod_1 and returns it without checking it.
                return PdfConversion.PdfDictionaryHelper.smethod_1((PdfModel.IPdfDictionary)this.GetEngineDictionary(), "AS");
            }
            set
            {
                // Writes the value as a PdfName under AS. It needs an attached dictionary.
                this.GetEngineDictionary().imethod_46("AS", (PdfModel.IPdfValue)new DorroNix.PdfName(value));
            }
        }

        /// <summary>
        /// Gets Characteristic Dictionary.
        /// </summary>
        public Characteristics Characteristics
        {
            get
            {
                // Each read returns a new Characteristics wrapping this annotation, not the cached
                // field.
                return new Characteristics(this);
            }
        }

        /// <summary>
        /// Gets an appearance dictionary.
        /// </summary>
        public AppearanceDictionary States
        {
            get
            {
                // Only wraps an AP entry that already exists and returns null otherwise. Unlike
                // Appearance, it never creates one.
                if (this.GetEngineDictionary().imethod_47("AP"))
                    return new AppearanceDictionary((PdfModel.IPdfDictionary)this.GetEngineDictionary()["AP"].imethod_18());
                return (AppearanceDictionary)null;
            }
        }

        /// <summary>
        /// Gets or sets the annotation content alignment.
        /// </summary>
        [Obsolete("Use HorizontalAlignment property")]
        public TextAlignment Alignment
        {
            get
            {
                // Maps to the older TextAlignment enum. A HorizontalAlignment value outside Left,
                // Center and Right throws instead of choosing a default.
                switch (this.HorizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        return TextAlignment.Left;
                    case HorizontalAlignment.Center:
                        return TextAlignment.Center;
                    case HorizontalAlignment.Right:
                        return TextAlignment.Right;
                    default:
                        throw new System.ApplicationException("Unknown Alignment type");
                }
            }
            set
            {
                // Values outside Left, Center and Right are rejected with NotSupportedException
                // before anything is written.
                switch (value)
                {
                    case TextAlignment.Left:
                        this.HorizontalAlignment = HorizontalAlignment.Left;
                        break;
                    case TextAlignment.Center:
                        this.HorizontalAlignment = HorizontalAlignment.Center;
                        break;
                    case TextAlignment.Right:
                        this.HorizontalAlignment = HorizontalAlignment.Right;
                        break;
                    default:
                        throw new System.NotSupportedException("Center, Right, Left values are valid only");
                }
            }
        }

        /// <summary>
        /// Gets or sets Horizontal Alignment property
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                // Q maps 0, 1 and 2 to Left, Center and Right. A missing Q, a Q that fails
                // imethod_14, or any other number reads as Left.
                HorizontalAlignment alignment = HorizontalAlignment.Left;
                PdfModel.IPdfValue quadding = this.GetEngineDictionary().imethod_43("Q");
                if (quadding != null && quadding.imethod_14())
                {
                    int num = (int)quadding.imethod_24().imethod_40();
                    switch (num)
                    {
                        case 0:
                            alignment = HorizontalAlignment.Left;
                            break;
                        case 1:
                            alignment = HorizontalAlignment.Center;
                            break;
                        case 2:
                            alignment = HorizontalAlignment.Right;
                            break;
                    }
                }
                return alignment;
            }
            set
            {
                // Values outside the three cases write 0, which reads back as Left. NotifyChanged
                // then runs on every write.
                int num = 0;
                switch (value)
                {
                    case HorizontalAlignment.Left:
                        num = 0;
                        break;
                    case HorizontalAlignment.Center:
                        num = 1;
                        break;
                    case HorizontalAlignment.Right:
                        num = 2;
                        break;
                }
                this.GetEngineDictionary().imethod_46("Q", (PdfModel.IPdfValue)new DorroNix.PdfNumber((double)num));
                NotifyChanged();
            }
        }

        /// <summary>
        /// Chooses the concrete annotation class from the dictionary. A name-typed Subtype is used
        /// directly.
        /// </summary>
        internal static Annotation CreateFromDictionary(PdfModel.IAnnotationDictionary engineObj, Page page)
        {
            PdfModel.IPdfValue subtype = engineObj.imethod_18().imethod_43("Subtype");
            // When Subtype is missing or not a name, a form field type Btn, Tx, Ch or Sig makes
            // the dictionary a Widget. Example: a dictionary with FT Tx and no Subtype becomes a
            // WidgetAnnotation. Anything else throws ArgumentException.
            if (subtype == null || !subtype.imethod_6())
            {
                if (engineObj.imethod_18().imethod_47("FT"))
                {
                    string str = engineObj.imethod_18()["FT"].imethod_17().ToString();
                    if (str == "Btn" || str == "Tx" || (str == "Ch" || str == "Sig"))
                        subtype = (PdfModel.IPdfValue)new DorroNix.PdfName("Widget");
                }
                if (subtype == null || !subtype.imethod_6())
                {
                    throw new ArgumentException("An attempt to create annotation using invalid dictionary.");
                }
            }
            Annotation annotation = (Annotation)null;
            // Each known subtype name maps to its class. Any other name falls through to
            // GenericAnnotation, so an unfamiliar subtype still loads.
            if (subtype.imethod_17().imethod_39() == "FileAttachment")
                annotation = (Annotation)new FileAttachmentAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Link")
                annotation = (Annotation)new LinkAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Text")
                annotation = (Annotation)new TextAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "FreeText")
                annotation = (Annotation)new FreeTextAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Highlight")
                annotation = (Annotation)new HighlightAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Underline")
                annotation = (Annotation)new UnderlineAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "StrikeOut")
                annotation = (Annotation)new StrikeOutAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Squiggly")
                annotation = (Annotation)new SquigglyAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Popup")
                annotation = (Annotation)new PopupAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Line")
                annotation = (Annotation)new LineAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Circle")
                annotation = (Annotation)new CircleAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Square")
                annotation = (Annotation)new SquareAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Ink")
                annotation = (Annotation)new InkAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Polygon")
                annotation = (Annotation)new PolygonAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "PolyLine")
                annotation = (Annotation)new PolylineAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Caret")
                annotation = (Annotation)new CaretAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Stamp")
                annotation = (Annotation)new StampAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Widget")
                annotation = (Annotation)new WidgetAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Sound")
                annotation = (Annotation)new SoundAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Movie")
                annotation = (Annotation)new MovieAnnotation(engineObj, page.document_0);
            else if (subtype.imethod_17().imethod_39() == "Screen")
                annotation = (Annotation)new ScreenAnnotation(engineObj, page.document_0);
            else
                annotation = (Annotation)new PdfConversion.GenericAnnotation(engineObj, page.document_0);
            // The page is attached after construction, since the constructors shown receive only
            // the document.
            annotation.SetPage(page);
            return annotation;
        }

        internal void SetEngineObject(PdfModel.IAnnotationDictionary engineObj)
        {
            // Rejects null, so the engine object is never cleared through this method.
            if (engineObj == null)
                throw new ArgumentNullException("annotEngineObj");
            // Border is built from the dictionary before engineObject is assigned, and
            // Characteristics after it. Characteristics receives this annotation rather than the
            // dictionary, so it depends on engineObject being set first.
            this.border = new Border(engineObj);
            this.engineObject = engineObj;
            this.characteristics = new Characteristics(this);
        }

        internal virtual string GetAppearanceStream(Resources resources)
        {
            // Delegates to BuildFormInvocation, using the page resources dictionary from method_0
            // as the place to register the form.
            return Annotation.BuildFormInvocation(this.GetEngineDictionary(), resources.method_0());
        }

        internal static string BuildFormInvocation(PdfModel.IPdfDictionary annotationDictionary, PdfModel.IPdfDictionary resourcesDictionary)
        {
            // Returns an empty string when AP is not a dictionary or no normal appearance stream
            // is found. Callers then paint nothing.
            string result = "";
            PdfModel.IPdfValue appearanceEntry = annotationDictionary["AP"];
            if (appearanceEntry != null && appearanceEntry.imethod_18() != null)
            {
                PdfModel.IPdfValue normalAppearance = appearanceEntry.imethod_18()["N"];
                string state = (string)null;
                // When AS holds a name and N is a dictionary of states, the stream for that state
                // is used. Example: AS /On selects N /On.
                if (annotationDictionary.imethod_47("AS") && annotationDictionary["AS"].imethod_17() != null)
                    state = annotationDictionary["AS"].imethod_17().imethod_39();
                if (state != null && normalAppearance.imethod_18() != null)
                    normalAppearance = normalAppearance.imethod_18()[state];
                if (normalAppearance != null && normalAppearance.imethod_15() != null)
                {
                    ns5.IPdfStream formStream = normalAppearance.imethod_15();
                    // Creates an XObject dictionary in the resources when there is none, so the
                    // form can always be registered.
                    if (!resourcesDictionary.imethod_47("XObject"))
                        resourcesDictionary.imethod_46("XObject", (PdfModel.IPdfValue)new PdfModel.PdfDictionary((PdfModel.IPdfContext)resourcesDictionary));
                    PdfModel.IPdfDictionary xObjects = resourcesDictionary["XObject"].imethod_18();
                    // Looks for a free form name starting one past the count returned by
                    // imethod_18().imethod_40(), and steps past names already taken. Example: with
                    // a count of 3 it tries FRM3, then FRM4 if FRM3 exists.
                    int num = xObjects.imethod_18().imethod_40().Count - 1;
                    string formName;
                    do
                    {
                        formName = "FRM" + (object)++num;
                    }
                    while (xObjects.imethod_47(formName));
                    // The chosen name is written into the stream as Name, and the stream is added
                    // to XObject under that key.
                    formStream.imethod_46("Name", (PdfModel.IPdfValue)new DorroNix.PdfName(formName));
                    xObjects.imethod_46(formName, normalAppearance);
                    // FormType 1, Type XObject and Subtype Form are added only when missing, so an
                    // appearance stream can be drawn as a form XObject.
                    if (!normalAppearance.imethod_18().imethod_47("FormType"))
                        normalAppearance.imethod_18().imethod_46("FormType", (PdfModel.IPdfValue)new DorroNix.PdfNumber(1.0));
                    if (!normalAppearance.imethod_18().imethod_47("Type"))
                        normalAppearance.imethod_18().imethod_46("Type", (PdfModel.IPdfValue)new DorroNix.PdfName("XObject"));
                    if (!normalAppearance.imethod_18().imethod_47("Subtype"))
                        normalAppearance.imethod_18().imethod_46("Subtype", (PdfModel.IPdfValue)new DorroNix.PdfName("Form"));
                    // The stream's bounding box is mapped through its Matrix when one is present,
                    // which gives the box the form actually covers.
                    PdfModel.IPdfArray bbox = ((PdfModel.IPdfDictionary)formStream)["BBox"].imethod_19();
                    Rectangle rectangle1 = new Rectangle(bbox[0].imethod_24().imethod_41(), bbox[1].imethod_24().imethod_41(), bbox[2].imethod_24().imethod_41(), bbox[3].imethod_24().imethod_41());
                    if (formStream.imethod_47("Matrix"))
                    {
                        PdfModel.IPdfArray matrixArray = ((PdfModel.IPdfDictionary)formStream)["Matrix"].imethod_19();
                        Matrix matrix = new Matrix(matrixArray[0].imethod_24().imethod_41(), matrixArray[1].imethod_24().imethod_41(), matrixArray[2].imethod_24().imethod_41(), matrixArray[3].imethod_24().imethod_41(), matrixArray[4].imethod_24().imethod_41(), matrixArray[5].imethod_24().imethod_41());
                        rectangle1 = matrix.Transform(rectangle1);
                    }
                    // The form is translated so that the lower-left of its box lands on the
                    // lower-left of Rect. Example: Rect [100 200 150 220] with BBox [0 0 50 20]
                    // gives " q 1 0 0 1 100 200 cm /FRM3 Do Q".
                    PdfModel.IPdfArray rectArray = annotationDictionary["Rect"].imethod_19();
                    Rectangle rectangle2 = new Rectangle(rectArray[0].imethod_24().imethod_41(), rectArray[1].imethod_24().imethod_41(), rectArray[2].imethod_24().imethod_41(), rectArray[3].imethod_24().imethod_41());
                    // The "0.###" format writes zero as "0", so both operands are always present.
                    result = " q 1 0 0 1 " + (rectangle2.LLX - rectangle1.LLX).ToString("0.###", (IFormatProvider)CultureInfo.InvariantCulture) + (object)' ' + (rectangle2.LLY - rectangle1.LLY).ToString("0.###", (IFormatProvider)CultureInfo.InvariantCulture) + " cm /" + formName + " Do Q";
                }
            }
            return result;
        }


        /// <summary>
        /// Flatten annotation on page content.
        /// </summary>
        public virtual void Flatten()
        {
            // Any exception from NormalAppearance is swallowed and treated as no appearance, so
            // Flatten still goes on to remove the annotation.
            XForm appearance = null;
            try
            {
                appearance = this.NormalAppearance;
            }
            catch (Exception)
            {
            }
            // Page content is written only when the normal appearance has content and a page is
            // set. The invocation is placed after a Q, inside its own q ... Q group, to keep its
            // graphics state separate.
            if (appearance != null && appearance.Contents.Count > 0 && this.page != null)
            {
                string str = this.GetAppearanceStream(this.page.Resources);
                PdfConversion.ContentStreamWriter writer = new PdfConversion.ContentStreamWriter(this.page);
                // Passes "q " to method_1 and "  Q " followed by the form invocation to method_2,
                // then calls method_12. These three calls run in this order.
                writer.method_1("q ");
                writer.method_2("  Q " + str);
                writer.method_12();
            }
            // The annotation is deleted from the page whether or not an appearance was painted, so
            // an annotation without an appearance just disappears.
            if (this.page != null)
                this.page.Annotations.Delete(this);
        }

        /// <summary>
        /// Gets full name value.
        /// </summary>
        public string FullName
        {
            get
            {
                // Builds the dotted field name from T, walking up the Parent chain and putting
                // each parent's T in front. Example: T city under address under form gives
                // "form.address.city". The walk stops at the first parent without T.
                string str1 = "";
                PdfModel.IPdfValue title = this.GetEngineDictionary()["T"];
                if (title != null)
                    str1 = title.imethod_16().imethod_40();
                for (PdfModel.IAnnotationDictionary parent = this.GetEngineDictionary()["Parent"] as PdfModel.IAnnotationDictionary; parent != null && parent.imethod_18() != null && parent.imethod_18().imethod_47("T"); parent = parent.imethod_18()["Parent"] as PdfModel.IAnnotationDictionary)
                {
                    string str2 = parent.imethod_18()["T"].imethod_16().imethod_40();
                    if (str1 != "")
                        str1 = "." + str1;
                    str1 = str2 + str1;
                }
                return str1;
            }
        }

        /// <summary>
        /// Gets the Annotation appearance.
        /// </summary>
        public AppearanceDictionary Appearance
        {
            get
            {
                // Uses AP only when it is a dictionary (imethod_7). Otherwise it creates a new AP
                // that holds a single N form.
                PdfModel.IPdfDictionary dictionary1 = (PdfModel.IPdfDictionary)null;
                PdfModel.IPdfValue appearanceEntry = this.GetEngineDictionary()["AP"];
                if (appearanceEntry != null && appearanceEntry.imethod_7())
                    dictionary1 = appearanceEntry.imethod_18();
                if (dictionary1 == null)
                {
                    dictionary1 = (PdfModel.IPdfDictionary)new PdfModel.PdfDictionary((PdfModel.IPdfContext)this.GetEngineObject());
                    XForm appearanceForm = XForm.smethod_0(this.GetEngineObject());
                    // The new form uses the document's default form resources when they exist, and
                    // otherwise registers Helvetica under the name Helv. The document must
                    // therefore be set.
                    if (this.document.Form.DefaultResources != null)
                        appearanceForm.method_1(this.document.Form.DefaultResources.method_0());
                    else
                        appearanceForm.Resources.Fonts.method_3("Helv", "Helvetica");
                    dictionary1.imethod_50("N", appearanceForm.interface14_0);
                    this.GetEngineDictionary().imethod_50("AP", dictionary1);
                    // Clears the cache because the AP dictionary was just replaced.
                    this.appearanceDictionary = (AppearanceDictionary)null;
                }
                // The wrapper is built once and cached. On that first build, each appearance form
                // that has no fonts gets the document's default Font dictionary.
                if (this.appearanceDictionary == null)
                {
                    this.appearanceDictionary = new AppearanceDictionary(dictionary1);
                    foreach (DictionaryEntry dictionaryEntry in this.appearanceDictionary)
                    {
                        if (dictionaryEntry.Value != null && ((XForm)dictionaryEntry.Value).Resources.Fonts == null && (this.document.Form.DefaultResources != null && this.document.Form.DefaultResources.Fonts != null))
                            ((XForm)dictionaryEntry.Value).Resources.interface8_0.imethod_50("Font", this.document.Form.DefaultResources.Fonts.interface8_0);
                    }
                }
                return this.appearanceDictionary;
            }
        }

        /// <summary>
        /// Gets the one based annotation page index. Value = 0 when annotation does not located on any page.
        /// </summary>
        public virtual int PageIndex
        {
            get
            {
                // Returns a one-based page number, or 0 when FindPageIndex finds no page.
                return this.FindPageIndex(this);
            }
        }

        internal int FindPageIndex(Annotation annotation)
        {
            // Scans pages 1 to Count. A page matches when the P entry's imethod_43 equals the page
            // object's imethod_43, or when one of the page's annotations has the same imethod_43
            // and imethod_44 as this one. The first match wins; no match returns 0.
            int index = 1;
            while (index <= this.document.Pages.Count)
            {
                Page page = this.document.Pages[index];
                if (annotation.GetEngineDictionary().imethod_47("P"))
                {
                    PdfModel.IAnnotationDictionary pageReference = annotation.GetEngineDictionary()["P"].imethod_22();
                    if (pageReference.imethod_43() == (page.interface31_0 as PdfModel.IAnnotationDictionary).imethod_43())
                        return index;
                }
                // The P entry is checked first, and the page's annotation list is scanned only
                // when P does not match that page.
                for (int num = 1; num <= page.Annotations.Count; ++num)
                {
                    Annotation annotation2 = page.Annotations[num];
                    if (annotation2.GetEngineObject().imethod_43() == annotation.GetEngineObject().imethod_43() && annotation2.GetEngineObject().imethod_44() == annotation.GetEngineObject().imethod_44())
                        return index;
                }
                ++index;
            }
            return 0;
        }
    }
}
