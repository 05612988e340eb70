/*
 * Wraps a form-field widget annotation over its underlying engine dictionary, reading and writing
 * entries under keys obtained from ResourceStrings.ezih. Flag bits are kept in the protected Flags
 * field until an engine object exists; after that, SetFlag and the flag getters work on the
 * dictionary's flags entry directly. OnActivated, Parent and DefaultAppearance cache what they
 * read on first access. Setting DefaultAppearance resolves a font name through the document form's
 * resources, writes one appearance object to the widget and its per-state entries, and then
 * regenerates the appearance. UpdateAppearance calls CreateAppearanceForm, which returns a
 * cleared, rotation-aligned XForm that then receives the drawing operators.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DraneZo.Annotations
{
    using DraneZo.Forms;
    using DraneZo.Text;

    /// <summary>
    /// Represents annotation of form field widget. See spec 12.5.6.19.
    /// </summary>
    public class WidgetAnnotation : Annotation
    {
        /// <summary>
        /// Represents flags for WidgetAnnotation.
        /// </summary>
        protected int Flags;

        /// <summary>
        /// Cached action, filled lazily by the OnActivated getter or directly by its setter.
        /// </summary>
        PdfAction onActivated;
        AnnotationActionCollection actions;
        DefaultAppearance defaultAppearance;
        /// <summary>
        /// Cached parent field, filled lazily by Parent or replaced by SetParentField.
        /// </summary>
        DraneZo.Forms.Field parentField;

        /// <summary>
        /// Builds the action collection over the wrapped engine object, then copies any pending
        /// flag bits into the dictionary.
        /// </summary>
        internal WidgetAnnotation(IContentStream2 dict, Document doc) : base(dict, doc)
        {
            actions = new AnnotationActionCollection(GetEngineObject());
            if (Flags != 0)
            {
                // Add is used rather than Set, so this writes the flags entry into the wrapped
                // dictionary.
                GetEngineDict().Add(ResourceStrings.ezih(937215086), new PdfNumber(Flags));
            }
        }
        public WidgetAnnotation(Document doc)
            : base(doc)
        {
            actions = new AnnotationActionCollection(GetEngineObject());
        }

        /// <summary>
        /// Gets or sets the widget's action to be performed when widget is activated.
        /// </summary>
        /// <remarks><para>
        /// See Table 165 Entries in a link annotation dictionary.
        /// </para>
        /// <para>
        /// Old Field property is removed. Use Actions[AnnotationActionName.Activated]
        /// </para>
        /// </remarks>
        public PdfAction OnActivated
        {
            get
            {
                // Read only once: after the first successful read, later gets return the cached
                // action even if the dictionary changes.
                if (onActivated == null && GetEngineDict().ContainsKey(ResourceStrings.ezih(936650765)))
                    onActivated = PdfAction.ReadAction(GetEngineDict()[ResourceStrings.ezih(936650765)].GetDictionary());
                return onActivated;

            }
            set
            {
                onActivated = value;
                // A null value removes the dictionary entry rather than storing an empty action.
                if (value != null)
                {
                    if (onActivated.GetActionDictionary() == null)
                        onActivated.SetActionDictionary(onActivated.GetActionDictionary());
                    // Set replaces any action already stored under this key.
                    GetEngineDict().Set(ResourceStrings.ezih(936650765), onActivated.GetActionDictionary());
                }
                else
                    GetEngineDict().Remove(ResourceStrings.ezih(936650765));
            }
        }

        /// <summary>
        /// Gets widget's actions.
        /// </summary>
        /// <remarks>
        /// <para>See Table 200 -- Entries in a widget annotation’s additional-actions dictionary.</para>
        /// Similar to old OnCursorIn, OnCursorOut, OnMouseDown, OnMouseUp, OnLostFocus, OnGotFocus properties
        /// </remarks>
        public AnnotationActionCollection Actions
        {
            get
            {
                return this.actions;
            }
        }

        /// <summary>
        /// Gets or sets the widget's highlighting mode.
        /// </summary>
        /// <remarks>See Table 174.</remarks>
        public HighlightingMode Highlighting
        {
            get
            {
                // The stored name is converted to the enum on each get; nothing is cached.
                return HighlightConverter.ToHighlightingMode(DictionaryHelper.GetName(GetEngineDict(), ResourceStrings.ezih(936799090)));
            }
            set
            {
                GetEngineDict().Set(ResourceStrings.ezih(936799090), new PdfName(HighlightConverter.ToName(value)));
            }
        }

        /// <summary>
        /// Gets a parent of the widget annotation, a form field that contains it.
        /// </summary>
        public DraneZo.Forms.Field Parent
        {
            get
            {
                // Wrapped lazily from the entry under the parent key; the result stays null if
                // that entry is not an IContentStream2 or Wrap does not return a Field.
                if (this.parentField == null)
                    this.parentField = DraneZo.Forms.Field.Wrap(GetEngineDict()[ResourceStrings.ezih(936620655)] as IContentStream2, this.OwnerDocument) as DraneZo.Forms.Field;
                return this.parentField;
            }
        }

        /// <summary>
        /// Overrides the cached parent without touching the dictionary, so Parent returns newParent
        /// from then on.
        /// </summary>
        internal void SetParentField(DraneZo.Forms.Field newParent)
        {
            this.parentField = newParent;
        }

        /// <summary>
        /// Returns the resource key of a font whose effective program has the same font name as the
        /// given font, adding the font when none matches; returns null only when no resources
        /// object is available.
        /// </summary>
        string ResolveFontName(DraneZo.Text.Font font)
        {
            bool savedIsSubset = font.IsSubset;
            string fn = null;
            // Falls back to CreateInternalResources when the form has no default resources.
            Resources resources = this.OwnerDocument.Form.DefaultResources ?? this.OwnerDocument.Form.CreateInternalResources();
            if (resources != null)
            {
                // The first matching key in enumeration order wins.
                foreach (string fontName in resources.Fonts.GetFontDictionary().GetKeys())
                {
                    DraneZo.Text.Font styleFont = resources.Fonts[fontName];
                    if (font.GetEffectiveProgram().GetFontName() == styleFont.GetEffectiveProgram().GetFontName())
                    {
                        fn = fontName;
                        break;
                    }
                }
                if (fn == null)
                {
                    // The font is added as a full font, and its original IsSubset value is
                    // restored right after, so the caller's object keeps its setting.
                    font.IsSubset = false;
                    resources.Fonts.Add(font, out fn);
                    font.IsSubset = savedIsSubset;
                }
            }
            return fn;
        }

        /// <summary>
        /// Gets or sets a value indicating the default appearance the FreeText widget.
        /// </summary>
        public DefaultAppearance DefaultAppearance
        {
            get
            {
                // Resolved once and cached; the setter clears the cache so the next get rebuilds
                // it from the stored object.
                if (this.defaultAppearance == null)
                {
                    // Lookup order: the widget's own entry first, then the first item of the list
                    // under the second key, then the parent field's dictionary, and finally a
                    // DefaultAppearance built from the widget dictionary itself.
                    if (GetEngineDict().ContainsKey(ResourceStrings.ezih(937216365)))
                    {
                        this.defaultAppearance = new DefaultAppearance(GetEngineDict()[ResourceStrings.ezih(937216365)]);
                    }
                    else
                    {
                        if (GetEngineDict().ContainsKey(ResourceStrings.ezih(936620824)))
                        {
                            if (GetEngineDict()[ResourceStrings.ezih(936620824)].IsNull())
                            {
                                IItemList3 values = GetEngineDict()[ResourceStrings.ezih(936620824)].GetLayout();
                                // An empty list yields nothing here and falls through to the final
                                // fallback.
                                if (values.GetCount() > 0)
                                {
                                    IDocumentObject value = values[0];
                                    if (value.IsString())
                                        value = value.GetDocument().GetValue();
                                    // Only a reference whose dictionary carries the appearance key
                                    // is used; any other first item leaves the value unset.
                                    if (value.IsReference() && value.GetDictionary().ContainsKey(ResourceStrings.ezih(937216365)))
                                    {
                                        this.defaultAppearance = new DefaultAppearance(value.GetDictionary()[ResourceStrings.ezih(937216365)]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (GetEngineDict().ContainsKey(ResourceStrings.ezih(936620655)))
                            {
                                IDocumentObject pField;
                                // A string-type entry is resolved through its document to a
                                // dictionary before the reference check below.
                                if (GetEngineDict()[ResourceStrings.ezih(936620655)].IsString())
                                    pField = GetEngineDict()[ResourceStrings.ezih(936620655)].GetDocument().GetDictionary2();
                                else
                                    pField = GetEngineDict()[ResourceStrings.ezih(936620655)];
                                if (pField.IsReference())
                                {
                                    INamedObjectCollection dict = pField.GetDictionary();
                                    if (dict.ContainsKey(ResourceStrings.ezih(937216365)))
                                    {
                                        this.defaultAppearance = new DefaultAppearance(dict[ResourceStrings.ezih(937216365)]);
                                    }
                                }
                            }
                        }
                        // Guarantees a non-null result, so the getter never returns null.
                        if (this.defaultAppearance == null)
                            this.defaultAppearance = new DefaultAppearance(GetEngineDict());
                    }
                }
                return this.defaultAppearance;
            }
            set
            {
                // value must not be null, since FontName is read at once. A font given without a
                // name gets the key found or created by ResolveFontName.
                if (value.FontName == null && value.Font != null)
                {
                    value.FontName = ResolveFontName(value.Font);
                }
                // The same object is stored on the widget and on every state entry below, so all
                // of them share one appearance.
                IDocumentObject obj = value.CreateAppearanceStream(GetEngineDict());
                GetEngineDict().Set(ResourceStrings.ezih(937216365), obj);
                defaultAppearance = null; // We should regenerate it from the actual object.
                if (GetEngineDict().ContainsKey(ResourceStrings.ezih(936620824)))
                {
                    if (GetEngineDict()[ResourceStrings.ezih(936620824)].IsNull())
                    {
                        foreach (IDocumentObject state in
                            GetEngineDict()[ResourceStrings.ezih(936620824)].GetLayout())
                        {
                            INamedObjectCollection dictionary;
                            // String-type items are resolved through their document before the
                            // shared object is stored on them.
                            if (state.IsString())
                                dictionary = state.GetDocument().GetValue().GetDictionary();
                            else
                                dictionary = state.GetDictionary();
                            dictionary.Set(ResourceStrings.ezih(937216365), obj);
                        }
                    }
                }
                // Runs last so the regenerated appearance sees the newly stored entry.
                UpdateAppearanceFromCharacteristics();
            }
        }

        /// <summary>
        /// Gets or sets a value which determines if widget is readonly.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                // Bit 1 is read from the pending Flags field before an engine object exists, and
                // from the dictionary's flags entry afterwards.
                return GetEngineObject() == null ? (this.Flags & 1) != 0 : (ReadFlags(GetEngineObject()) & 1) != 0;
            }
            set
            {
                SetFlag(1, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating that a widget field is to be required when performing interactive form completion.
        /// </summary>
        public bool Required
        {
            get
            {
                // Bit 2, read from the same two sources as ReadOnly.
                return GetEngineObject() == null ? (this.Flags & 2) != 0 : (ReadFlags(GetEngineObject()) & 2) != 0;
            }
            set
            {
                SetFlag(2, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating that the field can be exported to an FDF file.
        /// </summary>
        public bool Exportable
        {
            get
            {
                // Inverted: Exportable is true when bit 4 is clear, which is why the setter passes
                // !value.
                return GetEngineObject() == null ? (this.Flags & 4) == 0 : (ReadFlags(GetEngineObject()) & 4) == 0;
            }
            set
            {
                SetFlag(4, !value);
            }
        }

        /// <summary>
        /// Gets the type of the <see cref="Annotation"/>.
        /// </summary>
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.Widget;
            }
        }


        /// <summary>
        /// True only for a SignatureField whose signature has a reference dictionary whose
        /// transform method name equals SignatureConstants.TransformMethodName; any other widget
        /// returns false.
        /// </summary>
        internal bool HasSignature()
        {
            SignatureField field = this as SignatureField;
            if (field != null && field.Signature != null && field.Signature.GetSignatureReferenceDictionaries() != null)
            {
                foreach (SignatureItem sigRef in field.Signature.GetSignatureReferenceDictionaries())
                {
                    if (sigRef.GetTransformMethod().ToString() == SignatureConstants.TransformMethodName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Specifies block factory visitor action.
        /// </summary>
        /// <param name="visitor"></param>
        public override void Accept(AnnotationSelector visitor)
        {
            // Double dispatch: calls the visitor's Visit overload for WidgetAnnotation.
            visitor.Visit(this);
        }

        internal override void InitializeWidget(INodeBase apObj, Rectangle bbox)
        {
            // Base appearance setup runs first, then the widget entries are added to the
            // dictionary it produced.
            base.InitAppearanceInternal(apObj, bbox);
            GetEngineDict().Add(ResourceStrings.ezih(936627509), new PdfName(ResourceStrings.ezih(937214924)));
            // Bits set through SetFlag before the engine object existed are carried into the
            // dictionary here.
            if (this.Flags != 0)
            {
                GetEngineDict().Add(ResourceStrings.ezih(937215086), new PdfNumber(Flags));
            }
            // Rebuilt against the current engine object so the actions work on this dictionary.
            actions = new AnnotationActionCollection(GetEngineObject());
        }

        internal static int ReadFlags(IDocumentObject annot)
        {
            // A missing flags entry reads as 0, so every flag reads as clear.
            return DictionaryHelper.GetInt(annot.GetDictionary(), ResourceStrings.ezih(937215086), 0);
        }

        /// <summary>
        /// Sets or clears the given bits, in the dictionary once an engine object exists and in the
        /// Flags field before that. Example: stored flags 5, flag 4, value false gives 5 &amp; ~4 =
        /// 1.
        /// </summary>
        internal void SetFlag(int flag, bool value)
        {
            if (GetEngineObject() != null)
            {
                int f = DictionaryHelper.GetInt(GetEngineDict(), ResourceStrings.ezih(937215086), 0);
                GetEngineDict().Set(ResourceStrings.ezih(937215086), value ? new PdfNumber(f | flag) : new PdfNumber(f & ~flag));
            }
            else
            {
                this.Flags = value ? this.Flags | flag : this.Flags & (~flag);
            }
        }

        /// <summary>
        /// Returns the XForm for the given appearance state: reused or newly created, with its
        /// matrix and bounding box fitted to the annotation's rotation and its contents cleared.
        /// </summary>
        internal override XForm CreateAppearanceForm(string apStateName, Annotation annot)
        {
            AppearanceDictionary appearance = annot.Appearance;
            IContentStream2 checkState = null;
            if (GetEngineDict().ContainsKey(ResourceStrings.ezih(936697543)))
            {
                if (GetEngineDict()[ResourceStrings.ezih(936697543)].GetDictionary() != null && GetEngineDict()[ResourceStrings.ezih(936697543)].GetDictionary().ContainsKey(apStateName))
                    checkState = GetEngineDict()[ResourceStrings.ezih(936697543)].GetDictionary()[apStateName].GetDocument();
            }
            // The state stream carries a number taken from the engine object's GetLength. When the
            // stored number differs, the state entry is dropped so that a new form is created
            // below.
            if (checkState != null)
            {
                if (checkState.GetDictionary().ContainsKey(ResourceStrings.ezih(937203016)))
                {
                    if (checkState.GetDictionary()[ResourceStrings.ezih(937203016)].GetSource().GetObjectId() != GetEngineObject().GetLength())
                        GetEngineDict()[ResourceStrings.ezih(936697543)].GetDictionary().Remove(apStateName);
                }
                else
                {
                    // An untagged state stream is stamped with the current number.
                    checkState.GetDictionary().Set(ResourceStrings.ezih(937203016), new PdfNumber(GetEngineObject().GetLength()));
                }
            }
            var xform = appearance[apStateName];
            // A new form gets a standard font in its resources and is stamped the same way, so a
            // reuse check on a later call finds a matching number.
            if (xform == null)
            {
                xform = XForm.CreateForm(GetEngineObject());
                xform.GetResources().Fonts.AddStandardFont(ResourceStrings.ezih(936878646), ResourceStrings.ezih(936387054));
                appearance[apStateName] = xform;
                // Associate the appearance with this document for the case Widget was created from scratch
                checkState = annot.GetEngineDict()[ResourceStrings.ezih(936697543)].GetDictionary()[apStateName].GetDocument();
                checkState.GetDictionary().Set(ResourceStrings.ezih(937203016), new PdfNumber(GetEngineObject().GetLength()));
            }
            // Rotates the unrotated box and shifts it back to the origin. Example: a 100 by 50
            // rect rotated to (-50, 0)-(0, 100) gives E = 50, F = 0 and a 50 by 100 BBox.
            Matrix matrix = Matrix.Rotation(Matrix.GetAngle(annot.Characteristics.Rotate));
            Rectangle rotatedBBox = new Rectangle(0, 0, annot.Rect.Width, annot.Rect.Height, true);
            rotatedBBox = matrix.Transform(rotatedBBox);
            matrix.E = -rotatedBBox.LLX;
            matrix.F = -rotatedBBox.LLY;
            xform.Matrix = matrix;
            xform.BBox = new Rectangle(0, 0, rotatedBBox.Width, rotatedBBox.Height, true);
            // Old operators are removed, so callers append to an empty content list.
            ClearContents(xform.Contents);
            return xform;
        }

        internal override void ClearContents(OperatorCollection contents)
        {
            // The whole content list is emptied.
            contents.Clear();
        }

        internal override void UpdateAppearance(Annotation annot)
        {
            // Widgets excluded from page drawing, or with no drawable appearance, keep their
            // existing appearance unchanged.
            if (this.ExcludeFromPageDrawing)
                return;
            if (!HasDrawableAppearance())
                return;

            XForm xform = CreateAppearanceForm(ResourceStrings.ezih(936799018), annot);
            Document.SetIsXForm();
            // The try/finally ensures ResetIsXform runs even if building the operators throws, so
            // the document does not stay in XForm mode.
            try
            {
                xform.Contents.Add(GetAppearanceXFormOperator(new Annotation.AppearanceContext(ResourceStrings.ezih(936799018)), annot));
            }
            finally
            {
                Document.ResetIsXform();
            }
        }

        internal override System.Drawing.Color GetBackgroundColor()
        {
            var color = System.Drawing.Color.Empty;

            if (this.Characteristics != null)
            {
                // A background whose alpha is zero is treated as absent and returns Color.Empty.
                if (this.Characteristics.Background.A != 0)
                {
                    color = this.Characteristics.Background;
                }
            }
            return color;
        }

        /// <summary>
        /// Gets a name the might be used to set the Checkbox widget to the Checked state.
        /// </summary>
        /// <returns>A state name that is not Off.</returns>
        public string GetCheckedStateName()
        {
            // Returns an empty string when there are no states, or when every key ends with the
            // excluded suffix.
            if (this.States == null) return string.Empty;
            foreach (string key in this.States.Keys)
            {
                if (!key.EndsWith(string.Format(ResourceStrings.ezih(936664690), ResourceStrings.ezih(937203030))))
                {
                    // Returns the part after the first '.'; a key without '.' gives IndexOf -1, so
                    // the whole key is returned.
                    return key.Substring(key.IndexOf('.') + 1);
                }
            }
            return string.Empty;
        }
    }
}
