/*
 * Keeps a form-field widget's settings in its engine dictionary and builds its normal appearance.
 * The settings are the activation action, highlight mode, parent field, default appearance and
 * flag bits. The activation action, parent field and default appearance are read lazily and cached
 * in fields. Flag bits go straight into the dictionary once an engine object exists; until then
 * they are held in Flags, which InitializeFrom copies in. Setting DefaultAppearance registers its
 * font in the form's default resources, writes the appearance to this widget and its kids, and
 * ends by calling UpdateAppearance. BuildAppearance calls CreateNormalAppearance, which gets or
 * creates a state's XForm, sizes it to the rotated widget and clears it, and then adds the
 * rectangle content.
 */
using DraneZo.Forms;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
    ///<summary>
    /// <para>A widget annotation is used to display the characteristcs of a field on the screen.</para>
    /// <para>Each field may have one or more corresponding widget annotations contained in its Kids array.</para>
    /// <para>A field can merge its contents with its annotation.</para> 
    ///</summary>
    public partial class WidgetAnnotation : Annotation
    {
        /// <summary>
        /// A set of flags specifying various characteristics of the field.
        /// </summary>
        protected int Flags = 0;
        /// <summary>
        /// Cache filled by the OnActivated getter on first read; the setter overwrites it directly.
        /// </summary>
        private PdfAction m_OnActivated;
        /// <summary>
        /// Created in both constructors and created again in InitializeFrom so it is bound to the
        /// engine object as it stands after InitializeBase.
        /// </summary>
        private AnnotationActionCollection m_Actions;
        /// <summary>
        /// Cache for DefaultAppearance; the setter resets it to null so the next read resolves
        /// again from the dictionary.
        /// </summary>
        private DefaultAppearance m_DefaultAppearance;
        /// <summary>
        /// Set by SetParent or created on first read of Parent.
        /// </summary>
        private Forms.Field m_parent;

        /// <exclude/>
        internal WidgetAnnotation(IShapeNode dic, Document doc)
            : base(dic, doc)
        {
            // Binds the action collection to the engine object that the base constructor set up.
            m_Actions = new AnnotationActionCollection(GetEngineObject());

            if (Flags != 0)
            {
                GetEngineDictionary().Add(StringTable2.GetString2(2121745653), new PdfNumber(Flags));
            }
        }
        /// <exclude/>
        public WidgetAnnotation(Document doc) : base(doc)
        {
            m_Actions = new AnnotationActionCollection(GetEngineObject());
        }

        /// <summary>
        /// Returns the action that shall be performed when the widget annotation becomes activated
        /// e.g. its state is changed.
        /// </summary>
        public PdfAction OnActivated
        {
            get
            {
                // The stored action is wrapped only once; later reads return the cached object
                // until the setter replaces it.
                if (m_OnActivated == null && GetEngineDictionary().ContainsKey(StringTable2.GetString2(2122285558)))
                {
                    m_OnActivated = PdfAction.CreateAction(GetEngineDictionary()[StringTable2.GetString2(2122285558)].GetDocument());
                }
                return m_OnActivated;
            }
            set
            {
                m_OnActivated = value;
                if (value != null)
                {
                    // An action without a dictionary is initialized first, so that a dictionary
                    // exists to be written under the action key.
                    if (m_OnActivated.GetActionDictionary() == null)
                    {
                        m_OnActivated.InitAction(m_OnActivated.GetActionDictionary());
                    }
                    GetEngineDictionary().Update(StringTable2.GetString2(2122285558), m_OnActivated.GetActionDictionary());
                }
                else
                {
                    // Null clears both the cache and the entry, so the getter then returns null.
                    GetEngineDictionary().Remove(StringTable2.GetString2(2122285558));
                }
            }
        }

        /// <summary>
        /// Gets a collection of actions contained in this widget annotation dictionary.
        /// </summary>
        public AnnotationActionCollection Actions
        {
            get
            {
                return m_Actions;
            }
        }

        /// <summary>
        /// How to highlight the widget when user clicks it.
        /// </summary>
        public HighlightingMode Highlighting
        {
            // HighlightingConverter maps between the enum and a name value; Update replaces any
            // entry already there.
            get { return HighlightingConverter.ToMode(DictionaryHelper.GetNameValue(GetEngineDictionary(), StringTable2.GetString2(2122171031))); }
            set
            {
                GetEngineDictionary().Update(StringTable2.GetString2(2122171031), new PdfName(HighlightingConverter.ToName(value)));
            }
        }

        /// <summary>
        /// Returns a terminal field having this widget as one of its kids
        /// </summary>
        public Forms.Field Parent
        {
            get 
            {
                // Created from the dictionary entry with a null document; if either 'as' cast
                // yields null, the field stays null and creation is tried again on the next read.
                if (m_parent == null)
                    m_parent = Forms.Field.CreateField(GetEngineDictionary()[StringTable2.GetString2(2121820426)] as IShapeNode, null) as Field;
                return m_parent;
            }
        }

        internal void SetParent(Forms.Field parent)
        {
            m_parent = parent;
        }

        /// <summary>
        /// Returns the default-resources name for the font: the first existing font whose internal
        /// name matches, otherwise the name assigned by Fonts.Add. Returns null if no default
        /// resources can be obtained.
        /// </summary>
        private string AddFontToDR(DraneZo.Text.Font font)
        {
            // The subset flag is cleared before the font is compared or added.
            font.IsSubset = false;

            string resName=null;

            // Short-circuits, so PrepareDefaultResources is called only when DefaultResources is
            // null.
            if (OwnerDocument.Form.DefaultResources != null || OwnerDocument.Form.PrepareDefaultResources() != null)
            {
                foreach (string existresName in OwnerDocument.Form.DefaultResources.Fonts.GetResourceDictionary().GetKeys())
                {
                    DraneZo.Text.Font existfont = OwnerDocument.Form.DefaultResources.Fonts[existresName];

                    if (font.GetInternalFont().GetName() == existfont.GetInternalFont().GetName())
                    {
                        resName = existresName;
                        break;
                    }
                }

                if (resName == null)
                    OwnerDocument.Form.DefaultResources.Fonts.Add(font, out resName);
            }

            return resName;
        }

        /// <summary>
        /// Gets the default appearance string containing a sequence of valid page-description graphics operators defining
        /// such graphics properties as the field’s text size and colour.
        /// </summary>
        public DefaultAppearance DefaultAppearance
        {
            get
            {
                // Looks in order at this widget's own appearance entry, then the first kid, then
                // the parent entry; the first hit wins.
                if (m_DefaultAppearance == null)
                {
                    if (GetEngineDictionary().ContainsKey(StringTable2.GetString2(2121759743)))
                    {
                        m_DefaultAppearance = new DefaultAppearance(GetEngineDictionary()[StringTable2.GetString2(2121759743)]);
                    }
                    else if (GetEngineDictionary().ContainsKey(StringTable2.GetString2(2121820249)))
                    {
                        // Only this branch reads from kids; it takes them through GetParentNode
                        // and consults only index 0.
                        if (GetEngineDictionary()[StringTable2.GetString2(2121820249)].IsEmpty())
                        {
                            INodeList kids = GetEngineDictionary()[StringTable2.GetString2(2121820249)].GetParentNode();
                            if (kids.GetCount() > 0)
                            {
                                IDomNode firstField = kids[0];
                                // A read-only kid is replaced by the snapshot of its root node
                                // before its dictionary is read.
                                if (firstField.IsReadOnly())
                                    firstField = firstField.GetRootNode().GetSnapshot();
                                if (firstField.IsDictionary() && firstField.GetDocument().ContainsKey(StringTable2.GetString2(2121759743)))
                                {
                                    m_DefaultAppearance = new DefaultAppearance(firstField.GetDocument()[StringTable2.GetString2(2121759743)]);
                                }
                            }
                        }
                    }
                    else if (GetEngineDictionary().ContainsKey(StringTable2.GetString2(2121820426)))
                    {
                        IDomNode parent;
                        // A read-only parent entry is resolved through its root node; a writable
                        // one is used as is.
                        if (GetEngineDictionary()[StringTable2.GetString2(2121820426)].IsReadOnly())
                            parent = GetEngineDictionary()[StringTable2.GetString2(2121820426)].GetRootNode().Resolve();
                        else
                            parent = GetEngineDictionary()[StringTable2.GetString2(2121820426)];
                        if (parent.IsDictionary())
                        {
                            IPropertyDictionary dicParent = parent.GetDocument();
                            if (dicParent.ContainsKey(StringTable2.GetString2(2121759743)))
                            {
                                m_DefaultAppearance = new DefaultAppearance(dicParent[StringTable2.GetString2(2121759743)]);
                            }
                        }
                    }

                    // Falls back to an appearance built over this widget's own dictionary, so the
                    // getter does not return null.
                    if (m_DefaultAppearance == null)
                    {
                        m_DefaultAppearance = new DefaultAppearance(GetEngineDictionary());
                    }
                }
                return m_DefaultAppearance;
            }
            set
            {
                // A font name is added only when a Font is given without a FontName; AddFontToDR
                // can still return null.
                if (value.FontName == null && value.Font != null)
                {
                    value.FontName = this.AddFontToDR(value.Font);
                }
                // The value is converted once, and the same node is written to this widget and to
                // every qualifying kid.
                IDomNode cosDA = value.ToDomNode(GetEngineDictionary());
                GetEngineDictionary().Update(StringTable2.GetString2(2121759743), cosDA);
                // The cache is cleared rather than set to value, so the next get reads back what
                // was actually stored.
                m_DefaultAppearance = null;

                // Kids are updated under the same IsEmpty condition that the getter uses to read
                // from them.
                if (GetEngineDictionary().ContainsKey(StringTable2.GetString2(2121820249)) && GetEngineDictionary()[StringTable2.GetString2(2121820249)].IsEmpty())
                {
                    foreach (IDomNode kid in GetEngineDictionary()[StringTable2.GetString2(2121820249)].GetParentNode())
                    {
                        IPropertyDictionary kidDic;
                        // For a read-only kid the snapshot's dictionary is updated, mirroring the
                        // getter's lookup.
                        if (kid.IsReadOnly())
                        {
                            kidDic = kid.GetRootNode().GetSnapshot().GetDocument();
                        }
                        else
                        {
                            kidDic = kid.GetDocument();
                        }
                        kidDic.Update(StringTable2.GetString2(2121759743), cosDA);
                    }
                }
                // The appearance is regenerated once the new default appearance has been written.
                UpdateAppearance();
            }
        }

        /// <summary>
        /// Determines whether a widget annotation is read-only. If true, the widget can not be modified.
        /// </summary>
        public bool ReadOnly
        {
            get 
            {
                if (GetEngineObject() != null)
                {
                    // Reads bit 1 of the stored flags, or of the Flags field before an engine
                    // object exists. For example, with flags 5, ReadOnly is true, Required is
                    // false (5 & 2 = 0) and Exportable is false (5 & 4 = 4).
                    return ((GetFlags(GetEngineObject()) & 1) != 0);
                }
                else
                {
                    return (Flags & 1) != 0; 
                }
            }
            set { SetFlag(1, value); }
        }

        /// <summary>
        /// Determines whether a field must have a value at the time it is exported by a submit-form action.
        /// </summary>
        public bool Required
        {
            get
            {
                if (GetEngineObject() != null)
                {
                    return ((GetFlags(GetEngineObject()) & 2) != 0);
                }
                else
                {
                    return (Flags & 2) != 0;
                }
            }
            set { SetFlag(2, value); }
        }
        
        /// <summary>
        /// Determines whether the field is exported when the form is submitted.
        /// </summary>
        public bool Exportable
        {
            get
            {
                if (GetEngineObject() != null)
                {
                    // The bit has inverted meaning: a set bit 4 means not exported, so the setter
                    // passes !value.
                    return ((GetFlags(GetEngineObject()) & 4) == 0);
                }
                else
                {
                    return (Flags & 4) == 0;
                }
            }
            set { SetFlag(4, !value); }
        }

        /// <summary>
        /// Gets annotation type.
        /// </summary>
        public override AnnotationType AnnotationType
        {
            get { return Annotations.AnnotationType.Widget; }
        }

        internal bool HasSignature()
        {
            // True only for a SignatureField whose Signature has a certificate with the detached
            // signature type string; every other widget gives false.
            if (this is SignatureField && (this as SignatureField).Signature != null && (this as SignatureField).Signature.GetCertificates() != null)
            {
                foreach (Certificate certificate in (this as SignatureField).Signature.GetCertificates())
                {
                    if (certificate.GetSignatureType().ToString() == SignatureConstants.DetachedSignatureType)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts annotation selector
        /// </summary>
        /// <param name="visitor">Annotation selector</param>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Initializes the base first, adds a name entry, copies any pending Flags bits, and
        /// rebinds Actions to the now current engine object.
        /// </summary>
        internal override void InitializeFrom(IPropertyNode page, Rectangle layoutBox)
        {
            base.InitializeBase(page, layoutBox);
            GetEngineDictionary().Add(StringTable2.GetString2(2121822884), new PdfName(StringTable2.GetString2(2121745687)));
            if (Flags != 0)
            {
                GetEngineDictionary().Add(StringTable2.GetString2(2121745653), new PdfNumber(Flags));
            }
            m_Actions = new AnnotationActionCollection(GetEngineObject());
        }

        internal static int GetFlags(IDomNode dic)
        {
            // A missing key reads as 0, so all flag properties then report their unset state.
            return DictionaryHelper.GetInt(dic.GetDocument(), StringTable2.GetString2(2121745653), 0);
        }

        /// <summary>
        /// Read-modify-write of a single bit. For example, with stored flags 3, SetFlag(2, false)
        /// gives 3 &amp; ~2 = 1, and SetFlag(4, true) then gives 1 | 4 = 5.
        /// </summary>
        internal void SetFlag(int bit, bool value)
        {
            if (GetEngineObject() != null)
            {
                int newFF = DictionaryHelper.GetInt(GetEngineDictionary(), StringTable2.GetString2(2121745653), 0);
                GetEngineDictionary().Update(StringTable2.GetString2(2121745653), new PdfNumber(value ? newFF | bit : newFF & ~bit));
            }
            else
            {
                Flags = value ? Flags | bit : Flags & ~bit;
            }
        }

        internal override XForm CreateNormalAppearance(string s, Annotation a)
        {
            AppearanceDictionary apCos = a.Appearance;
            IShapeNode apn = null;
            // Looks for an existing appearance stream for state s, read from the engine
            // dictionary.
            if (GetEngineDictionary().ContainsKey(StringTable2.GetString2(2122282812)))
            {
                if (GetEngineDictionary()[StringTable2.GetString2(2122282812)].GetDocument() != null && GetEngineDictionary()[StringTable2.GetString2(2122282812)].GetDocument().ContainsKey(s))
                    apn = GetEngineDictionary()[StringTable2.GetString2(2122282812)].GetDocument()[s].GetRootNode();
            }
            if (apn != null)
            {
                if (apn.GetDocument().ContainsKey(StringTable2.GetString2(2121734092)))
                {
                    // A stream stamped with a number other than this widget's object number has
                    // its entry for s removed. An unstamped stream is stamped with this widget's
                    // number instead.
                    if (apn.GetDocument()[StringTable2.GetString2(2121734092)].GetBaseUri().GetItemCount() != GetEngineObject().GetObjectNumber())
                    {
                        GetEngineDictionary()[StringTable2.GetString2(2122282812)].GetDocument().Remove(s);
                    }
                }
                else
                {
                    apn.GetDocument().Update(StringTable2.GetString2(2121734092), new PdfNumber(GetEngineObject().GetObjectNumber()));
                }
            }

            // If no form exists for s, one is created with a font resource added, stored under s,
            // and stamped with this widget's object number.
            XForm xForm = apCos[s];
            if (xForm == null)
            {
                xForm = XForm.Create((IPropertyNode)GetEngineObject());
                xForm.GetResources().Fonts.Add(StringTable2.GetString2(2122061259), StringTable2.GetString2(2122028026));
                apCos[s] = xForm;
                apn = a.GetEngineDictionary()[StringTable2.GetString2(2122282812)].GetDocument()[s].GetRootNode();
                apn.GetDocument().Update(StringTable2.GetString2(2121734092), new PdfNumber(GetEngineObject().GetObjectNumber()));
            }

            // Rotates the widget-sized box and shifts it back to the origin through E and F. For
            // example, at 90 degrees a 100 by 20 box gives a BBox of 20 by 100 with its lower-left
            // corner at 0,0.
            Matrix matrix = Matrix.Rotation(Matrix.GetAngle(a.Characteristics.Rotate));
            Rectangle rect = new Rectangle(0, 0, a.Rect.Width, a.Rect.Height, true);
            rect = matrix.Transform(rect);
            matrix.E = -rect.LowerLeftX;
            matrix.F = -rect.LowerLeftY;

            xForm.Matrix = matrix;
            xForm.BBox = new Rectangle(0, 0, rect.Width, rect.Height, true);
            // Existing operators are cleared so that rebuilding does not add to earlier content.
            ClearContents(xForm.Contents);
            return xForm;
        }

        /// <summary>
        /// Widgets drop all existing content before their appearance is rebuilt.
        /// </summary>
        internal override void ClearContents(OperatorCollection contents)
        {
            contents.Clear();
        }

        internal override void BuildAppearance(Annotation threatmentAnnotation)
        {
            // Hidden widgets, and those where CheckCreateMkAppearance fails, keep their current
            // appearance unchanged.
            if (Hidden == true)
            {
                return;
            }
            if (!CheckCreateMkAppearance())
            {
                return;
            }
            // Size, rotation and the appearance dictionary come from threatmentAnnotation, while
            // the stamped object number comes from this widget.
            XForm normal = CreateNormalAppearance(StringTable2.GetString2(2122171135), threatmentAnnotation);
            // The scope is ended in finally, so it is closed even if building the rectangle
            // throws.
            Document.BeginScope();
            try
            {
                normal.Contents.Add(CreateMkRectangle(new ContentOperator(StringTable2.GetString2(2122171135)), threatmentAnnotation));
            }
            finally
            {
                Document.EndScope();
            }
        }

        internal override System.Drawing.Color GetModifiedColor()
        {
            // Returns Empty when there are no characteristics or the background alpha is 0; a
            // fully transparent background counts as no color.
            System.Drawing.Color color = System.Drawing.Color.Empty;
            if (this.Characteristics != null)
            {
                if (this.Characteristics.Background.A != 0)
                {
                    color = this.Characteristics.Background;
                }
            }
            return color;
        }

        /// <summary>
        /// Return string corresponding to widget annotation checked state.
        /// </summary>
        /// <returns>Return empty string, if state dictionary not available.</returns>
        public string GetCheckedStateName()
        {
            // Returns the text after the first '.' of the first key that lacks the formatted
            // suffix. A key with no '.' is returned whole, because IndexOf gives -1. The result is
            // empty if States is null or every key is skipped.
            if (States == null)
                return "";
            foreach (string key in States.Keys)
            {
                if (key.EndsWith(string.Format(StringTable2.GetString2(2122315657), StringTable2.GetString2(2121733670))))
                    continue;
                string dictKey = key;
                return dictKey.Substring(dictKey.IndexOf('.') + 1);
            }
            return string.Empty;
        }
    }
}
