/*
 * Implements a form widget annotation whose settings live in the dictionary returned by heam(),
 * with OnActivated, DefaultAppearance and Parent parsed lazily and cached in fields. The ReadOnly,
 * Required and Exportable properties read and write bits of one integer entry through GetFlags and
 * SetFlag. When heal() is null, these bits are kept in the local flags field instead, and the
 * internal constructor and InitializeFromPage copy a nonzero value into the dictionary. Setting
 * DefaultAppearance serializes it into the widget and every kid, then clears the cache so the next
 * read reparses it. BuildAppearanceForm prepares a clean form for a state, and UpdateAppearance
 * fills the normal state. Field data import and export, including JSON, reuse the same properties.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DraneZo.Annotations.NoGdi.Internal;
using DraneZo.Forms;
using DraneZo.Text;
using DraneZo.Annotations.Areas;
using Color = System.Drawing.Color;
using DraneZo.LogicalStructure;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents widget annotation.
    /// </summary>
    public class WidgetAnnotation : Annotation
    {
        /// <summary>
        /// Bit flags kept here only while heal() returns null; SetFlag writes to this field in that
        /// case, and the property getters read it.
        /// </summary>
        protected int flags;
        /// <summary>
        /// Cache for OnActivated; filled by the setter or on the first read that finds the entry in
        /// the dictionary.
        /// </summary>
        private PdfAction onActivated;
        private AnnotationActionCollection actions;
        /// <summary>
        /// Cache for DefaultAppearance; the setter resets it to null so the getter rebuilds it from
        /// the stored entry.
        /// </summary>
        private DefaultAppearance defaultAppearance;
        /// <summary>
        /// Cache for Parent, set either by SetParentField or lazily by the getter.
        /// </summary>
        private Field parentField;

        /// <summary>
        /// Actions is built from heal(), so it can only be created after the base constructor has
        /// run.
        /// </summary>
        internal WidgetAnnotation(wav clip, Document doc) : base(clip, doc)
        {
            actions = new AnnotationActionCollection(this.heal());
            if (flags != 0)
            {
                this.heam().SetChild(MessageLookup.GetString(1581219054), new NumericValue4(flags));
            }
        }

        /// <summary>
        /// Initializes a new instance of the WidgetAnnotation class 
        /// <see cref="DraneZo.Annotations.WidgetAnnotation"/> class.
        /// </summary>
        public WidgetAnnotation(Document doc) : base(doc)
        {
            actions = new AnnotationActionCollection(this.heal());
        }

        /// <summary>
        /// Gets or sets onActivated event handler.
        /// </summary>
        public PdfAction OnActivated
        {
            get
            {
                // While the entry is absent the field stays null, so the dictionary is checked
                // again on every read until an action is found or set.
                if (onActivated == null)
                {
                    if (this.heam().ContainsKey(MessageLookup.GetString(1580727373)))
                    {
                        onActivated = PdfAction.henq(this.heam()[MessageLookup.GetString(1580727373)].__na9da9eac0c02df734c1add76());
                    }
                }
                return onActivated;
            }
            set
            {
                onActivated = value;
                // Assigning null removes the entry rather than storing a null value; a non-null
                // action is stored as its henm() result.
                if (value != null)
                {
                    if (onActivated.henm() == null)
                    {
                        onActivated.henn(onActivated.henm());
                    }
                    this.heam().AddChild(MessageLookup.GetString(1580727373), onActivated.henm());
                }
                else
                {
                    this.heam().RemoveChild(MessageLookup.GetString(1580727373));
                }
            }
        }

        /// <summary>
        /// Gets AnnotationActionCollection object that specifies action triggered by the annotation.
        /// </summary>
        public AnnotationActionCollection Actions
        {
            get { return this.actions; }
        }

        /// <summary>
        /// Gets and sets the highlighting mode to be used when the mouse button is pressed or held down inside
        /// [when clicked] its active area. 
        /// </summary>
        public HighlightingMode Highlighting
        {
            // Reading parses the stored text through HighlightingModes.ParseMode; writing stores
            // ModeToName(value) as a PathReference, so the two directions must stay in step.
            get { return HighlightingModes.ParseMode(CommonHelpers.GetTextEntry(this.heam(), MessageLookup.GetString(1580565810))); }
            set { this.heam().AddChild(MessageLookup.GetString(1580565810), new PathReference(HighlightingModes.ModeToName(value))); }
        }

        /// <summary>
        /// Gets the parent field of the widget annotation.
        /// </summary>
        public Field Parent
        {
            get
            {
                // An entry that is not a wav gives null to hhqf, and a result that is not a Field
                // leaves the cache null, so the lookup is repeated on the next read.
                if (parentField == null)
                    parentField = Field.hhqf(this.heam()[MessageLookup.GetString(1580231945)] as wav, hdzv) as Field;
                return parentField;
            }
        }

        /// <summary>
        /// Fills the cache directly, so Parent returns this value without reading the dictionary.
        /// </summary>
        internal void SetParentField(Field a)
        {
            this.parentField = a;
        }

        /// <summary>
        /// Returns the resource key of a font whose program matches that of a, comparing
        /// ResolveProgram() results; when none matches, a is added and its new key returned. For
        /// example, with fonts under keys A and B where B matches, B is returned and nothing is
        /// added. Returns null if neither DefaultResources nor hhtw() gives resources.
        /// </summary>
        private string GetOrAddFontName(Text.Font a)
        {
            // If the font has already been added to the document acroform dictionary,
            // we don't need to add it again.
            bool b = a.IsSubset;

            string c = null;
            Resources d = hdzv.Form.DefaultResources ?? hdzv.Form.hhtw();
            if (d != null)
            {
                foreach (string e in d.Fonts.hlfc().Keys())
                {
                    Text.Font f = d.Fonts[e];
                    if (a.ResolveProgram().__nc0a7fc4465d9fc5ee46ce2be() == f.ResolveProgram().__nc0a7fc4465d9fc5ee46ce2be())
                    {
                        c = e;
                        break;
                    }
                }
                if (c == null)
                {
                    // The font is added with IsSubset off, and the caller's original setting is
                    // restored right after, so the passed object is left as it was.
                    a.IsSubset = false;
                    d.Fonts.Add(a, out c);
                    a.IsSubset = b;
                }
            }
            return c;
        }

        /// <summary>
        /// Gets or sets the default appearance.
        /// </summary>
        public DefaultAppearance DefaultAppearance
        {
            get
            {
                // Lookup order: the widget's own entry, else the first kid's entry, else the
                // parent's entry, else a DefaultAppearance built from the widget dictionary
                // itself, so the getter never returns null.
                if (defaultAppearance == null)
                {
                    if (this.heam().ContainsKey(MessageLookup.GetString(1581218336)))
                        defaultAppearance = new DefaultAppearance(this.heam()[MessageLookup.GetString(1581218336)]);
                    else
                    {
                        if (this.heam().ContainsKey(MessageLookup.GetString(1580231742)))
                        {
                            if (this.heam()[MessageLookup.GetString(1580231742)].HasSdl())
                            {
                                sdl kids = this.heam()[MessageLookup.GetString(1580231742)].GetSdl();
                                if (kids.GetCount() > 0)
                                {
                                    // Only the first kid is consulted; a kid given as a reference
                                    // is resolved before its dictionary is checked.
                                    mzg k = kids[0];
                                    if (k.HasWav())
                                        k = k.GetWav().Resolve();
                                    if (k.HasOsu() && k.__na9da9eac0c02df734c1add76().ContainsKey(MessageLookup.GetString(1581218336)))
                                    {
                                        defaultAppearance = new DefaultAppearance(k.__na9da9eac0c02df734c1add76()[MessageLookup.GetString(1581218336)]);
                                    }
                                }
                            }
                        }
                        else if (this.heam().ContainsKey(MessageLookup.GetString(1580231945)))
                        {
                            mzg f;
                            // The parent entry may be a reference, whose Value() is used, or the
                            // object itself.
                            if (this.heam()[MessageLookup.GetString(1580231945)].HasWav())
                                f = this.heam()[MessageLookup.GetString(1580231945)].GetWav().Value();
                            else
                                f = this.heam()[MessageLookup.GetString(1580231945)];
                            if (f.HasOsu())
                            {
                                osu c = f.__na9da9eac0c02df734c1add76();
                                if (c.ContainsKey(MessageLookup.GetString(1581218336)))
                                {
                                    defaultAppearance = new DefaultAppearance(c[MessageLookup.GetString(1581218336)]);
                                }
                            }
                        }
                        if (defaultAppearance == null) defaultAppearance = new DefaultAppearance(this.heam());
                    }
                }
                return defaultAppearance;
            }
            set
            {
                // A font without a name is registered in the form's default resources first, so
                // FontName holds a resource key before the value is serialized.
                if (value.FontName == null && value.Font != null)
                    value.FontName = GetOrAddFontName(value.Font);
                mzg val = value.ToPdfObject(this.heam());
                this.heam().AddChild(MessageLookup.GetString(1581218336), val);
                // Dropping the cache makes the next read parse the stored entry instead of
                // returning the object that was passed in.
                defaultAppearance = null;

                // The same serialized object is written into every kid, with referenced kids
                // resolved first, so the widget and all kids hold one value.
                if (this.heam().ContainsKey(MessageLookup.GetString(1580231742)))
                {
                    if (this.heam()[MessageLookup.GetString(1580231742)].HasSdl())
                    {
                        foreach (mzg item in this.heam()[MessageLookup.GetString(1580231742)].GetSdl())
                        {
                            osu c;
                            if (item.HasWav())
                                c = item.GetWav().Resolve().__na9da9eac0c02df734c1add76();
                            else
                                c = item.__na9da9eac0c02df734c1add76();
                            c.AddChild(MessageLookup.GetString(1581218336), val);
                        }
                    }
                }
                __n4cf802d6c65eef79599fc4a4();
            }
        }

        /// <summary>
        /// Gets or sets the read only flag of field's widget [form type 1] annotation
        /// [true - read-only; false - not read-only].
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                // With no heal() the bit comes from the local flags field; otherwise GetFlags
                // reads it from heal(), not from heam().
                if (heal() == null)
                {
                    return (flags & 1) != 0;
                }
                return (GetFlags(heal()) & 1) != 0;
            }
            set
            {
                SetFlag(1, value);
            }
        }

        /// <summary>
        /// Gets or sets the required flag of field's widget [form type 1] annotation
        /// [true - must have a value at the time it is exported from the form].
        /// </summary>
        public bool Required
        {
            // Same source choice as ReadOnly, testing bit 2.
            get
            {
                if (heal() == null)
                {
                    return (flags & 2) != 0;
                }
                return (GetFlags(heal()) & 2) != 0;
            }
            set
            {
                SetFlag(2, value);
            }
        }

        /// <summary>
        /// Gets or sets the exportable flag of field's widget [form type 1] annotation
        /// [true - value is exported by a submit-form action].
        /// </summary>
        public bool Exportable
        {
            // Bit 4 is inverted: when set the field is not exportable, so a missing entry (0)
            // reads as exportable; the setter stores the negated value.
            get
            {
                if (heal() == null)
                {
                    return (flags & 4) == 0;
                }
                return (GetFlags(heal()) & 4) == 0;
            }
            set
            {
                SetFlag(4, !value);
            }
        }

        public override AnnotationType AnnotationType => AnnotationType.Widget;

        /// <summary>
        /// True only for a SignatureField whose signature has hhzj() entries, one of which has
        /// contents whose text equals LayoutKeys.FirstKey.
        /// </summary>
        internal bool HasSignatureEntries()
        {
            SignatureField sigField = this as SignatureField;
            if (sigField == null || sigField.Signature == null || sigField.Signature.hhzj() == null)
                return false;

            foreach (SignatureDictionary cfg in sigField.Signature.hhzj())
                if (cfg.GetContents().ToString() == LayoutKeys.FirstKey)
                {
                    return true;
                }

            return false;
        }

        /// <summary>
        /// Allows examine the concrete annotation child class (visitor pattern).
        /// </summary>
        /// <param name="visitor">The selector object visiting the concrete annotation.</param>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// After base setup, stores a fixed name entry, copies any pending flags, and rebuilds
        /// Actions so it uses the heal() result current after setup.
        /// </summary>
        internal override void InitializeFromPage(DocumentContext page, Rectangle rect)
        {
            base.heaj(page, rect);
            heam().SetChild(MessageLookup.GetString(1580230355), new PathReference(MessageLookup.GetString(1581219144)));
            if (flags != 0)
                heam().SetChild(MessageLookup.GetString(1581219054), new NumericValue4(flags));
            actions = new AnnotationActionCollection(this.heal());
        }

        /// <summary>
        /// Reads the flag integer from h's dictionary, defaulting to 0 when the entry is absent.
        /// </summary>
        internal static int GetFlags(mzg h)
        {
            // A set of bit flags specifying various characteristics of the annotation.
            osu annot = h.__na9da9eac0c02df734c1add76();
            return CommonHelpers.GetIntEntry(annot, MessageLookup.GetString(1581219054), 0);
        }

        /// <summary>
        /// Sets bit a when b is true, otherwise clears it. For example, stored 5 with a = 2 and b
        /// true gives 7; stored 7 with a = 4 and b false gives 3.
        /// </summary>
        internal void SetFlag(int a, bool b)
        {
            if (this.heal() != null)
            {
                int access = CommonHelpers.GetIntEntry(this.heam(), MessageLookup.GetString(1581219054), 0);
                // The result is widened to double because NumericValue4 is built from a double
                // here.
                this.heam().AddChild(MessageLookup.GetString(1581219054), b ? new NumericValue4((double)(access | a)) : new NumericValue4((double)(access & (~a))));
            }
            else
            {
                flags = b ? flags | a : flags & ~a;
            }
        }

        internal override XForm BuildAppearanceForm(string state, Annotation annotation)
        {
            AppearanceDictionary ap = annotation.Appearance;
            wav dic = null;
            // If the state's existing stream carries a number different from heal()'s current
            // value, that state entry is removed; if it carries none, the current value is added.
            if (this.heam().ContainsKey(MessageLookup.GetString(1580665644)))
                if (this.heam()[MessageLookup.GetString(1580665644)].__na9da9eac0c02df734c1add76() != null && this.heam()[MessageLookup.GetString(1580665644)].__na9da9eac0c02df734c1add76().ContainsKey(state))
                    dic = this.heam()[MessageLookup.GetString(1580665644)].__na9da9eac0c02df734c1add76()[state].GetWav();
            if (dic != null)
            {
                if (dic.__na9da9eac0c02df734c1add76().ContainsKey(MessageLookup.GetString(1581166261)))
                {
                    if (dic.__na9da9eac0c02df734c1add76()[MessageLookup.GetString(1581166261)].GetSm().IntValue() != this.heal().__n36ed031f86baed71a7a0b0b7())
                        this.heam()[MessageLookup.GetString(1580665644)].__na9da9eac0c02df734c1add76().RemoveChild(state);
                }
                else
                    dic.__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1581166261), new NumericValue4((double)this.heal().__n36ed031f86baed71a7a0b0b7()));
            }

            XForm f = ap[state];
            // After such a removal, or when no form exists, a new form is created, given a default
            // font, stored for the state and stamped with the current number.
            if (f == null)
            {
                f = XForm.hmsv(this.heal());

                // set default font for new xform
                f.GetResources().Fonts.hlff(MessageLookup.GetString(1580498330), MessageLookup.GetString(1580463081));

                ap[state] = f;
                dic = annotation.heam()[MessageLookup.GetString(1580665644)].__na9da9eac0c02df734c1add76()[state].GetWav();
                dic.__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1581166261), new NumericValue4((double)this.heal().__n36ed031f86baed71a7a0b0b7()));
            }
            
            // The rotated box is shifted so its lower-left corner lands at the origin. For
            // example, if a 100 by 50 box rotates to LLX -50, LLY 0, then E is 50, F is 0 and BBox
            // is 50 by 100.
            Matrix m = Matrix.Rotation(Matrix.GetAngle(annotation.Characteristics.Rotate));
            Rectangle r = new Rectangle(0, 0, annotation.Rect.Width, annotation.Rect.Height, true);
            r = m.Transform(r);
            m.E = -r.LLX;
            m.F = -r.LLY;
            f.Matrix = m;
            f.BBox = new Rectangle(0, 0, r.Width, r.Height, true);

            // The contents are emptied through the virtual ClearContents, so callers always start
            // from an empty stream.
            ClearContents(f.Contents);
            return f;
        }

        internal override void ClearContents(OperatorCollection contents)
        {
            contents.Clear();
        }

        internal override void UpdateAppearance(Annotation fAnnot)
        {
            if (this.hdzx) return;
            if (!__n5e82981b8038f7707e1aa55d()) return;
            // Only the normal-state form is rebuilt. The content is added between Document.hfnr
            // and Document.hfns, and finally makes hfns run even if building the content throws.
            XForm normalX = BuildAppearanceForm(MessageLookup.GetString(1580565994), fAnnot);
            Document.hfnr();
            try
            {
                normalX.Contents.Add(__n2d62e47b0730304ecd6be3f2(new Annotation.AppearanceStateKey(MessageLookup.GetString(1580565994)), fAnnot));
            }
            finally
            {
                Document.hfns();
            }
        }

        internal override Color GetBackgroundColor()
        {
            // Color.Empty is returned when there are no characteristics or the background alpha is
            // 0, so a fully transparent background counts as none.
            Color backgroundColor = Color.Empty;

            if (this.Characteristics != null)
            {
                if (this.Characteristics.Background.A != 0)
                    backgroundColor = this.Characteristics.Background;
            }
            return backgroundColor;
        }

        /// <summary>
        /// Gets the name of a checked state to an exportable value.
        /// </summary>
        /// <returns>The value of a state that is not 'Off' state.</returns>
        /// <remarks>
        /// If a 'Off' is exported, will be returned an empty string.
        /// </remarks>
        public string GetCheckedStateName()
        {
            if (this.States == null)
            {
                return string.Empty;
            }

            // Keys ending with the formatted suffix are skipped, and the first other key decides
            // the result. The text after its first dot is returned; for example, a.b.c gives b.c,
            // and a key without a dot (IndexOf -1) is returned whole.
            foreach (var key in this.States.Keys)
            {
                if (key.EndsWith(string.Format(MessageLookup.GetString(1580698558), MessageLookup.GetString(1581164895))))
                {
                    continue;
                }

                var offIndex = key.IndexOf('.');
                var checkedStateName = key.Substring(offIndex + 1);
                return checkedStateName;
            }

            return string.Empty;
        }

        internal override SerializedField ToFieldData(out FieldSerializationResult fsr,
            ExportFieldsOptions options = null)
        {
            // Highlighting and default appearance are added only when their entries exist, so
            // absent values stay unset in the exported data.
            var widgetData = base.ToFieldData(out fsr, options);
            if (this.heam().ContainsKey(MessageLookup.GetString(1580565810)))
                widgetData.HighlightingMode = this.Highlighting;
            if (this.heam().ContainsKey(MessageLookup.GetString(1581218336)))
                widgetData.DefaultAppearance = this.DefaultAppearance.Text;
            return widgetData;
        }

        internal override FieldSerializationResult ImportFieldData(
            SerializedField data,
            ImportOptions2 options)
        {
            var fsr = base.ImportFieldData(data, options);
            if (data.HighlightingMode != null)
                this.Highlighting = data.HighlightingMode.Value;
            // The raw text is stored first, then a DefaultAppearance parsed from it goes through
            // the setter, which reserializes it, copies it into the kids and clears the cache.
            if (data.DefaultAppearance != null)
            {
                this.heam().AddChild(MessageLookup.GetString(1581218336), new EncodedText2(this.heam(), data.DefaultAppearance));
                this.DefaultAppearance = new DefaultAppearance(this.heam());
            }
            return fsr;
        }

        public IEnumerable<FieldSerializationResult> ExportToJson(Stream stream,
            ExportFieldsToJsonOptions options = null)
        {
            // A null stream is rejected up front; null options are replaced with a default
            // ExportFieldsToJsonOptions.
            if (stream is null)
            {
                throw new ArgumentNullException(MessageLookup.GetString(1581164881));
            }

            var expOptions = options == null ? new ExportFieldsToJsonOptions() : options;
            var results = FieldJsonExporter.ExportWidgetFields(stream, this, options: expOptions);
            return results;
        }

        public IEnumerable<FieldSerializationResult> ExportToJson(string fileName, ExportFieldsToJsonOptions options = null)
        {
            // File.Create overwrites any existing file, and the using block closes it when the
            // method returns.
            using (var wf = File.Create(fileName))
            {
                var expOptions = options == null ? new ExportFieldsToJsonOptions() : options;
                var results = FieldJsonExporter.ExportWidgetFields(wf, this, options: expOptions);
                return results;
            }
        }
    }
}
