/*
 * Models a form widget annotation: it reads and writes the entries "A", "H", "DA" and the "Ff"
 * flag bits in its engine dictionary and builds its normal appearance form. Flags set before an
 * engine object exists are held in pendingFlags and written as "Ff" when Initialize runs. The
 * DefaultAppearance getter looks for "DA" on the widget, then on its first kid or its parent, and
 * caches the result until the setter writes a new one. OnChanged builds the "N" appearance through
 * CreateAppearanceForm, which takes the form from the AppearanceDictionary or creates one, sizes
 * it for the MK rotation and lets FillAppearanceContents reset it.
 */
using DraneZo.InteractiveFeatures.Forms;
using DorroNix;
using PdfConversion;
using PdfModel;

namespace DraneZo.InteractiveFeatures.Annotations
{
    public class WidgetAnnotation : Annotation
    {
        /// <summary>
        /// Flag bits collected by SetFlag while GetEngineObject() is null; the flag getters read
        /// them in that state.
        /// </summary>
        private int pendingFlags;

        /// <summary>
        /// Filled from "A" on first read by the getter; the setter replaces it directly.
        /// </summary>
        private PdfAction onActivated;

        private AnnotationActionCollection actions;

        private DefaultAppearance defaultAppearance;

        /// <summary>
        /// Set by Initialize from the page; RegisterFont reaches the form's default resources
        /// through it.
        /// </summary>
        internal Document ownerDocument;

        public PdfAction OnActivated
        {
            get
            {
                // "A" is parsed only while the cached action is null; later reads return the same
                // object.
                if (this.onActivated == null && this.GetEngineDictionary().imethod_47("A"))
                {
                    this.onActivated = PdfAction.smethod_0(this.GetEngineDictionary()["A"].imethod_18());
                }
                return this.onActivated;
            }
            // A null value removes "A"; otherwise the dictionary from the action's method_0 is
            // written under "A".
            set
            {
                this.onActivated = value;
                if (value != null)
                {
                    if (this.onActivated.method_0() == null)
                    {
                        this.onActivated.method_1(this.onActivated.method_0());
                    }
                    this.GetEngineDictionary().imethod_46("A", this.onActivated.method_0());
                    return;
                }
                this.GetEngineDictionary().imethod_51("A");
            }
        }

        public AnnotationActionCollection Actions
        {
            get
            {
                return this.actions;
            }
        }

        public HighlightingMode Highlighting
        {
            get
            {
                // The "H" name goes through HighlightingConverter in both directions; the setter
                // stores the converted text as a PdfName.
                return HighlightingConverter.smethod_1(PdfDictionaryHelper.smethod_1(this.GetEngineDictionary(), "H"));
            }
            set
            {
                this.GetEngineDictionary().imethod_46("H", new PdfName(HighlightingConverter.smethod_0(value)));
            }
        }

        public Field Parent
        {
            get
            {
                // A new Field object is built from "Parent" on each read; the as casts give null
                // when the entry is not an IAnnotationDictionary or the created object is not a
                // Field.
                return Field.CreateField(this.GetEngineDictionary()["Parent"] as IAnnotationDictionary, null) as Field;
            }
        }

        /// <summary>
        /// Returns the name under which the font sits in the form's default font resources: a font
        /// whose method_3().imethod_3() equals this font's is reused, otherwise the font is added
        /// and the new name returned. IsSubset is set to false on the font before the search.
        /// </summary>
        private string RegisterFont(DraneZo.Text.Font font)
        {
            font.IsSubset = false;
            string resourceName = null;
            Resources resources = this.ownerDocument.Form.DefaultResources;
            if (resources == null)
            {
                resources = this.ownerDocument.Form.method_20();
            }
            foreach (string name in this.ownerDocument.Form.DefaultResources.Fonts.interface8_0.imethod_40())
            {
                DraneZo.Text.Font candidate = this.ownerDocument.Form.DefaultResources.Fonts[name];
                if (font.method_3().imethod_3() == candidate.method_3().imethod_3())
                {
                    resourceName = name;
                    break;
                }
            }
            if (resourceName == null)
            {
                this.ownerDocument.Form.DefaultResources.Fonts.Add(font, out resourceName);
            }
            return resourceName;
        }

        public DefaultAppearance DefaultAppearance
        {
            get
            {
                // Lookup order: "DA" on this dictionary, then "DA" on the first element of a
                // non-empty "Kids" array (dereferenced through imethod_22().imethod_0() when
                // imethod_11 holds), then "DA" on "Parent"; the Parent branch runs only when there
                // is no "Kids" entry.
                if (this.defaultAppearance == null)
                {
                    if (this.GetEngineDictionary().imethod_47("DA"))
                    {
                        this.defaultAppearance = new DefaultAppearance(this.GetEngineDictionary()["DA"]);
                    }
                    else
                    {
                        if (this.GetEngineDictionary().imethod_47("Kids"))
                        {
                            if (this.GetEngineDictionary()["Kids"].imethod_8())
                            {
                                IPdfArray kids = this.GetEngineDictionary()["Kids"].imethod_19();
                                if (kids.imethod_39() > 0)
                                {
                                    IPdfValue kid = kids[0];
                                    if (kid.imethod_11())
                                    {
                                        kid = (kid.imethod_22().imethod_0() as IPdfValue);
                                    }
                                    if (kid.imethod_7() && kid.imethod_18().imethod_47("DA"))
                                    {
                                        this.defaultAppearance = new DefaultAppearance(kid.imethod_18()["DA"]);
                                    }
                                }
                            }
                        }
                        else if (this.GetEngineDictionary().imethod_47("Parent"))
                        {
                            IPdfValue parent;
                            if (this.GetEngineDictionary()["Parent"].imethod_11())
                            {
                                parent = (this.GetEngineDictionary()["Parent"].imethod_22().imethod_0() as IPdfValue);
                            }
                            else
                            {
                                parent = (this.GetEngineDictionary()["Parent"] as IPdfValue);
                            }
                            if (parent.imethod_7())
                            {
                                IPdfDictionary parentDictionary = parent.imethod_18() as IPdfDictionary;
                                if (parentDictionary.imethod_47("DA"))
                                {
                                    this.defaultAppearance = new DefaultAppearance(parentDictionary["DA"]);
                                }
                            }
                        }
                        // When none of those has "DA", the appearance is tied to this dictionary
                        // with default values (black colours, size 0, no font name), so its later
                        // setters write "DA" here.
                        if (this.defaultAppearance == null)
                        {
                            this.defaultAppearance = new DefaultAppearance(this.GetEngineDictionary());
                        }
                    }
                }
                return this.defaultAppearance;
            }
            set
            {
                // A DefaultAppearance made from a font has no FontName, so the font is registered
                // first and its resource name goes into the "DA" text. Clearing the cached field
                // makes the next get parse the new "DA".
                if (value.FontName == null && value.Font != null)
                {
                    value.FontName = this.RegisterFont(value.Font);
                }
                this.GetEngineDictionary().imethod_46("DA", value.ToPdfObject(this.GetEngineDictionary()));
                this.defaultAppearance = null;
                this.NotifyChanged();
            }
        }

        public bool ReadOnly
        {
            get
            {
                // Bit 1 is read from "Ff", or from pendingFlags while there is no engine object;
                // Required uses bit 2 the same way.
                if (this.GetEngineObject() == null)
                {
                    return (this.pendingFlags & 1) != 0;
                }
                return (WidgetAnnotation.GetFlags(this.GetEngineObject()) & 1) != 0;
            }
            set
            {
                this.SetFlag(1, value);
            }
        }

        public bool Required
        {
            get
            {
                if (this.GetEngineObject() == null)
                {
                    return (this.pendingFlags & 2) != 0;
                }
                return (WidgetAnnotation.GetFlags(this.GetEngineObject()) & 2) != 0;
            }
            set
            {
                this.SetFlag(2, value);
            }
        }

        /// <summary>
        /// Exportable is the inverse of bit 4: setting it to false sets the bit, turning flags 1
        /// into 5, and setting it to true clears it.
        /// </summary>
        public bool Exportable
        {
            get
            {
                if (this.GetEngineObject() == null)
                {
                    return (this.pendingFlags & 4) == 0;
                }
                return (WidgetAnnotation.GetFlags(this.GetEngineObject()) & 4) == 0;
            }
            set
            {
                this.SetFlag(4, !value);
            }
        }

        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        internal WidgetAnnotation(IAnnotationDictionary engineObject, Document document) : base(engineObject, document)
        {
            // Only this constructor creates the actions collection.
            this.actions = new AnnotationActionCollection(this.GetEngineObject());
            if (this.pendingFlags != 0)
            {
                this.GetEngineDictionary().imethod_50("Ff", new PdfNumber((double)this.pendingFlags));
            }
        }

        internal WidgetAnnotation(Page page, Rectangle rect) : base(page, rect)
        {
        }

        internal WidgetAnnotation()
        {
        }

        protected internal override void Initialize(Page page, Rectangle rect)
        {
            base.Initialize(page, rect);
            // Subtype is set to Widget here, and any bits gathered in pendingFlags are written to
            // "Ff" with imethod_50.
            this.ownerDocument = page.document_0;
            this.GetEngineDictionary().imethod_50("Subtype", new PdfName("Widget"));
            if (this.pendingFlags != 0)
            {
                this.GetEngineDictionary().imethod_50("Ff", new PdfNumber((double)this.pendingFlags));
            }
        }

        internal static int GetFlags(IPdfValue value)
        {
            return PdfDictionaryHelper.smethod_6(value.imethod_18(), "Ff", 0);
        }

        /// <summary>
        /// With an engine object the current "Ff" is read, the bit OR-ed in or masked out, and the
        /// result written back, so flags 3 with flag 2 cleared gives 3 &amp; ~2 = 1; without one
        /// the same arithmetic runs on pendingFlags.
        /// </summary>
        internal void SetFlag(int flag, bool value)
        {
            if (this.GetEngineObject() != null)
            {
                int flags = PdfDictionaryHelper.smethod_6(this.GetEngineDictionary(), "Ff", 0);
                this.GetEngineDictionary().imethod_46("Ff", value ? new PdfNumber((double)(flags | flag)) : new PdfNumber((double)(flags & ~flag)));
                return;
            }
            this.pendingFlags = (value ? (this.pendingFlags | flag) : (this.pendingFlags & ~flag));
        }

        /// <summary>
        /// Takes the appearance under key from the annotation's AppearanceDictionary; its indexer
        /// returns null for an absent key, and then a new XForm with a "Helv" Helvetica font
        /// resource is created and stored there. The form is then sized to the annotation's Rect
        /// under the Characteristics.Rotate rotation, and FillAppearanceContents runs on its
        /// contents.
        /// </summary>
        internal virtual XForm CreateAppearanceForm(string key, Annotation annotation)
        {
            AppearanceDictionary appearance = annotation.Appearance;
            XForm xform = appearance[key];
            if (xform == null)
            {
                xform = XForm.smethod_0(this.GetEngineObject());
                xform.Resources.Fonts.method_3("Helv", "Helvetica");
                appearance[key] = xform;
            }
            // The rectangle (0,0,width,height) is rotated, and E and F shift by minus its
            // lower-left corner so the rotated box starts at the origin; BBox then spans the
            // rotated width and height from 0,0.
            DraneZo.DOM.Matrix matrix = DraneZo.DOM.Matrix.Rotation(DraneZo.DOM.Matrix.GetAngle(this.Characteristics.Rotate));
            Rectangle rectangle = new Rectangle(0.0, 0.0, annotation.Rect.Width, annotation.Rect.Height);
            rectangle = matrix.Transform(rectangle);
            matrix.E = -rectangle.LLX;
            matrix.F = -rectangle.LLY;
            xform.Matrix = matrix;
            xform.BBox = new Rectangle(0.0, 0.0, rectangle.Width, rectangle.Height);
            this.FillAppearanceContents(xform.Contents);
            return xform;
        }

        /// <summary>
        /// The base version only empties the contents; overrides can draw into them.
        /// </summary>
        internal virtual void FillAppearanceContents(OperatorCollection contents)
        {
            contents.Clear();
        }

        /// <summary>
        /// Does nothing while isDirty is set; otherwise it rebuilds the "N" form and appends the
        /// program from createAppearanceProgram between Document.smethod_7 and smethod_8, with
        /// smethod_8 in finally so it runs even when building the program throws.
        /// </summary>
        internal override void OnChanged(Annotation annotation)
        {
            if (this.isDirty)
            {
                return;
            }
            XForm xform = this.CreateAppearanceForm("N", annotation);
            Document.smethod_7();
            try
            {
                xform.Contents.Add(this.createAppearanceProgram(new Annotation.AppearanceParameters("N"), annotation));
            }
            finally
            {
                Document.smethod_8();
            }
        }
    }
}
