/*
 * Builds and reads a checkbox form field: its on and off state names, the glyph style that marks
 * it, and the appearance streams that draw it. AllowedStates gathers state names from the field or
 * its widgets, and GetOnState/GetOffState choose among them. The Value, ActiveState and Checked
 * setters then write V and AS through SetActiveState, and also write the XFA data of static forms.
 * WriteAnnotationValues and UpdateAppearanceStates rebuild four appearance forms through
 * CreateAppearance, which draws the mark with BuildCheckOperators. Style is kept as a
 * one-character ZapfDingbats code that ParseBoxStyle and GetStateName convert to and from
 * BoxStyle.
 */
namespace DraneZo.Forms
{
    using System;
    using DraneZo.Annotations;
    using DraneZo.Operators;
    using System.Collections.Generic;

    ///<summary>
    /// This class represents a checkbox form field. A checkbox field is a widget annotation that presents users with 
    /// a toggle-off control for choosing one or (optionally) more options.</summary>
    /// <remarks>Chapter 8.6.3 "Checkbox Buttons" of 1.7 PDF specification (32000-1:2008)</remarks>
    public class CheckboxField : Field
    {
        /// <summary>
        /// Font resource name shared by all checkboxes; it is set once by the static constructor,
        /// registered in each appearance's resources and selected when the glyph is drawn.
        /// </summary>
        private static string fontName;

        /// <summary>
        /// Built on the first read of AllowedStates; after that, every read returns this same list
        /// object.
        /// </summary>
        private List<string> allowedStatesCache;

        /// <summary>
        /// Wraps an existing field dictionary that belongs to a loaded document.
        /// </summary>
        internal CheckboxField(FieldDictionary val, Document doc) : base(val, doc)
        { }

        /// <summary>
        /// Initializes a new instance of the CheckboxField class, specifying the location on a page that the
        /// field should be shown.
        /// </summary>
        /// <param name="page">Specifies the page the widget should appear on. This must not be null.</param>
        /// <param name="rect">Specifies the location of the widget on the page. This must not be null.</param>
        public CheckboxField(Page page, Rectangle rect) : base(page, rect)
        { }

        /// <summary>
        /// Initializes a new instance of the CheckboxField class, specifying the location on a page that the
        /// field should be shown.
        /// </summary>
        /// <param name="doc">Specifies the document for adding button.</param>
        /// <param name="rect">Specifies the area to draw the widget in default user space units.
        /// Specify ‘Rect’ function to avoid checking.</param>
        public CheckboxField(Document doc, Rectangle rect) : base(doc, rect)
        { }

        /// <summary>
        /// Initializes a new instance of the CheckboxField class.
        /// </summary>
        public CheckboxField()
        { }

        /// <summary>
        /// Initializes a new instance of the CheckboxField class.
        /// </summary>
        /// <param name="doc">Specifies the document for adding button.</param>
        public CheckboxField(Document doc) : this()
        {
            // Keeps the document reference, which the Checked and Value setters need for their
            // static-form XFA updates.
            document = doc;
            this.SetDocument(doc);
        }

        static CheckboxField()
        {
            fontName = Literals.baxo(2022983956);
        }


        /// <summary>
        /// Gets the style from the first ShowText operator in the form's content, using the same
        /// character mapping as ParseBoxStyle; returns defaultValue when the form is null or has no
        /// ShowText.
        /// </summary>
        internal static BoxStyle ReadBoxStyle(XForm form, BoxStyle defaultValue)
        {
            if(form != null)
            {
                OperatorSelector selector = new OperatorSelector(new DraneZo.Operators.ShowText());
                form.Contents.Accept(selector);
                foreach(DraneZo.Operators.Operator op in selector.Selected)
                {
                    // Only the first character of the first ShowText is checked, because every
                    // case returns or throws on the first pass; an unknown character raises
                    // ArgumentException instead of falling back to the default.
                    switch(((ShowText)op).Text[0])
                    {
                        case '4':
                            return BoxStyle.Check;
                        case '8':
                            return BoxStyle.Cross;
                        case 'u':
                            return BoxStyle.Diamond;
                        case 'H':
                            return BoxStyle.Star;
                        case 'n':
                            return BoxStyle.Square;
                        case 'l':
                            return BoxStyle.Circle;
                        default:
                            throw new ArgumentException("Unsupported ZapfDingbats symbol");
                    }
                }
                return defaultValue;
            }
            return defaultValue;
        }

        /// <summary>
        /// Swaps the glyph character of an existing appearance so that it shows the requested
        /// style, keeping the operator's Index.
        /// </summary>
        internal static void WriteBoxStyle(XForm form, BoxStyle style)
        {
            if (form == null) return;
            OperatorSelector selector =
                new OperatorSelector(new DraneZo.Operators.ShowText());
            form.Contents.Accept(selector);
            // The change is made only when exactly one ShowText is present; with none or several,
            // the form is left as it is.
            if(selector.Selected.Count == 1)
            {
                ShowText st = selector.Selected[0] as ShowText;
                switch(style)
                {
                    case BoxStyle.Check:
                        form.Contents.Replace(new Operator[] { new DraneZo.Operators.ShowText(st.Index, "4") });
                        break;
                    case BoxStyle.Cross:
                        form.Contents.Replace(new Operator[] { new DraneZo.Operators.ShowText(st.Index, "8") });
                        break;
                    case BoxStyle.Diamond:
                        form.Contents.Replace(new Operator[] { new DraneZo.Operators.ShowText(st.Index, "u") });
                        break;
                    case BoxStyle.Star:
                        form.Contents.Replace(new Operator[] { new DraneZo.Operators.ShowText(st.Index, "H") });
                        break;
                    case BoxStyle.Square:
                        form.Contents.Replace(new Operator[] { new DraneZo.Operators.ShowText(st.Index, "n") });
                        break;
                    case BoxStyle.Circle:
                        form.Contents.Replace(new Operator[] { new DraneZo.Operators.ShowText(st.Index, "l") });
                        break;
                    default:
                        // Reached only for values outside the six named styles.
                        throw new ArgumentException("Unsupported ZapfDingbats symbol");
                }
            }
        }

        /// <summary>
        /// Removes a leading path such as "/N." from a state key, so "/N.Yes" becomes "Yes"; a key
        /// that has no leading slash, or has one but no dot, is returned unchanged.
        /// </summary>
        private string StateName(string s)
        {
            string state = s;
            if (state.StartsWith("/"))
            {
                int n = state.IndexOf('.');
                if (n >= 0)
                {
                    state = state.Substring(n + 1);
                }
            }
            return state;
        }

        /// <summary>
        /// Returns a list of states supported for the widget.
        /// </summary>
        /// <value>The states supported for the widget..</value>
        /// <capability>Read the array of allowed states.</capability>
        public List<String> AllowedStates
        {
            get
            {
                if (allowedStatesCache == null)
                {
                    // Used as a set, so that a name that appears under both the normal and down
                    // appearances is listed once; the stored values are not read.
                    Dictionary<String, Int32> dict = new Dictionary<String, Int32>();
                    allowedStatesCache = new List<string>();
                    // The field's own states take precedence; the states of child widgets are
                    // gathered only when the field itself has none.
                    if (this.States != null)
                    {
                        foreach (String name in this.States.Keys)
                        {
                            dict[StateName(name)] = 1;
                        }
                    }
                    else
                    {
                        if (this.Count > 0)
                        {
                            foreach (Annotation annotation in this)
                            {
                                if (annotation.States != null)
                                {
                                    foreach (String name in annotation.States.Keys)
                                    {
                                        dict[StateName(name)] = 1;
                                    }
                                }
                            }
                        }
                    }
                    foreach(string s in dict.Keys)
                    {
                        allowedStatesCache.Add(s);
                    }
                }
                return allowedStatesCache;
            }
        }

        /// <summary>
        /// Prefers STATE_CHECKED when it is allowed; otherwise takes the last allowed name that is
        /// neither STATE_OFF nor STATE_UNCHECKED. For example, allowed [STATE_OFF, "A", "B"] gives
        /// "B". When nothing qualifies, STATE_CHECKED is returned even though it is not allowed.
        /// </summary>
        internal string GetOnState()
        {
            String state = null;
            foreach (String key in AllowedStates)
            {
                if (key == STATE_CHECKED)
                {
                    state = key;
                }
            }
            if (state == null)
            {
                foreach (String key in AllowedStates)
                {
                    if (key != STATE_OFF && key != STATE_UNCHECKED)
                    {
                        state = key;
                    }
                }
            }
            if (state == null)
            {
                state = STATE_CHECKED;
            }
            return state;
        }

        /// <summary>
        /// Returns STATE_UNCHECKED when the widget defines it, otherwise STATE_OFF.
        /// </summary>
        internal String GetOffState()
        {
            String state = STATE_OFF;
            foreach (String key in AllowedStates)
            {
                if (key == STATE_UNCHECKED)
                {
                    state = key;
                }
            }
            return state;
        }

        /// <summary>
        /// Gets or sets button style (check, cross, diamond, star, square, circle)
        /// </summary>
        /// <value>The style.</value>
        /// <capability>Get or set button style (check, cross, diamond, star, square, circle).</capability>
        public BoxStyle Style
        {
            get
            {
                // Reads the field-level style string; a missing or empty value gives Check, and an
                // unrecognized first character throws.
                return ParseBoxStyle(ReadStyleString());
            }
            set
            {
                WriteStyleString(GetStateName(value));
                // The appearance is redrawn so that the new glyph becomes visible; writing the
                // style string alone leaves the old drawing in place.
                RefreshAppearance();
            }
        }

        /// <summary>
        /// Gets or sets active state name
        /// </summary>
        /// <value>The state of the button.</value>
        /// <capability>Get or set active state name.</capability>
        public override String ActiveState
        {
            get
            {
                // With child widgets, any child whose state is not STATE_OFF overrides the field's
                // own state, and the last such child wins.
                String state = base.ActiveState;
                if(this.Count > 0)
                {
                    foreach (Annotation annotation in this)
                    {
                        if (annotation.ActiveState != STATE_OFF)
                        {
                            state = annotation.ActiveState;
                        }
                    }
                }
                return state;
            }
            set
            {
                if (this.Count > 0)
                {
                    // Sets AS on the field and, recursively, on each child; a child whose
                    // appearance states lack the name is set to STATE_OFF.
                    SetActiveState(this,value, true);
                }
                else
                {
                    base.ActiveState = value;
                }
                // Assigning Value also writes V, runs SetActiveState a second time and, for static
                // forms, updates the XFA data.
                Value = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [checked].
        /// </summary>
        /// <value><c>true</c> if [checked]; otherwise, <c>false</c>.</value>
        /// <capability>Dispatch button activation on mouse up or down.</capability>
        public Boolean Checked
        {
            get
            {
                // Compares against the on-state computed now, so a widget whose active state is a
                // non-off name other than that one reads as unchecked.
                return ActiveState == GetOnState();
            }
            set
            {
                this.Value = value ? GetOnState() : this.GetOffState();
                this.ActiveState = value ? GetOnState() : this.GetOffState();
                // An off checkbox is stored in the XFA data as an empty string; any other state is
                // stored by its name.
                String pValue = Value == STATE_OFF ? "" : Value;
                // XFA is written only for static forms, and only when the stored value differs.
                if (document != null && document.Form.Type == FormType.Static && document.Form.XFA[FullName] != pValue)
                {
                    document.Form.XFA[FullName] = pValue;
                }
            }
        }

        internal String ReadStyleString()
        {
            return GetFieldDataValue(Annotation.ANNOATION_STYLE);
        }

        /// <summary>
        /// Writes at field level; a style key on a widget or in its MK dictionary still takes
        /// precedence in GetRealStyle.
        /// </summary>
        internal void WriteStyleString(String val)
        {
            SetFieldData(Annotation.ANNOATION_STYLE, val);
        }

        private BoxStyle GetStyle(Annotation a)
        {
            return ParseBoxStyle(GetRealStyle(a));
        }

        /// <summary>
        /// Lookup order: the style key in the widget dictionary, then the style in the widget's MK
        /// dictionary, then the field-level value.
        /// </summary>
        private String GetRealStyle(Annotation a)
        {
            if (a.AnnotationDictionary.Contains(Annotation.ANNOATION_STYLE))
            {
                return DictionaryHelper.GetName(a.AnnotationDictionary, Annotation.ANNOATION_STYLE);
            }

            if (a.AnnotationDictionary.Contains(Annotation.ANNOTATION_MK))
            {
                PdfDictionary2 mk =
                    (PdfDictionary2)a.AnnotationDictionary[Annotation.ANNOTATION_MK].Value;
                if (mk.Contains(Annotation.ANNOATION_STYLE))
                {
                    return DictionaryHelper.GetName(mk, Annotation.ANNOATION_STYLE);
                }
            }
            return ReadStyleString();
        }

        /// <summary>
        /// Writes the entries a new checkbox widget needs, then regenerates its appearances; it
        /// runs after the base class has written the common entries.
        /// </summary>
        internal override void WriteAnnotationValues(PdfContext context)
        {
            base.WriteAnnotationValues(context);

            // A Tf size of 0 selects auto sizing in PDF default-appearance syntax; the font is
            // ZapfDingbats.
            AnnotationDictionary.Set(Annotation.ANNOTATION_DA, new NameValue("0 g /ZaDb 0 Tf"));
            // Annotation flag value 4 is the Print bit.
            AnnotationDictionary.Set("F", new NumberValue(4.0));
            PdfDictionary settings = new PdfDictionary(context);
            settings.Set(Literals.baxo(2023749570), new NameValue(Literals.baxo(2023749570)));
            settings.Set(Literals.baxo(2023748703), new NumberValue(1.0));
            AnnotationDictionary.Set(Literals.baxo(2023265135), settings);
            PdfDictionary mk = new PdfDictionary(context);
            PdfArray yes = new PdfArray(context);
            mk.Set("BC", yes);
            yes.Add(new NumberValue(1.0));
            // The default MK with a one-component BC array is added only when no MK exists, so an
            // existing border or caption setup is kept.
            if (!AnnotationDictionary.Contains(Annotation.ANNOTATION_MK))
            {
                AnnotationDictionary.Set(Annotation.ANNOTATION_MK, mk);
            }
            PdfDictionary2 apN = new PdfDictionary((PdfContext)this.GetEngineObject());
            // AP is always replaced with an empty dictionary, so any earlier appearances are
            // discarded and then rebuilt by the States assignments below.
            AnnotationDictionary.Set(Annotation.ANNOATION_AP, apN);
            // V and AS default to STATE_OFF only when they are absent, so existing values survive.
            if (!AnnotationDictionary.Contains(Annotation.ANNOTATION_V))
            {
                AnnotationDictionary.Set(Annotation.ANNOTATION_V, new NameValue(STATE_OFF));
            }
            if (!AnnotationDictionary.Contains(Annotation.ANNOATION_AS))
            {
                AnnotationDictionary.Set(Annotation.ANNOATION_AS, new NameValue(STATE_OFF));
            }
            // Four appearance forms are created: off and on for both the normal and down modes,
            // with the on entries named after GetOnState.
            States[Literals.baxo(2022984023)] = CreateAppearance(false, this);
            States[string.Format(Literals.baxo(2023702830), APPEARANCE_NORMAL, GetOnState())] = CreateAppearance(true, this);
            States[Literals.baxo(2022984027)] = CreateAppearance(false, this);
            States[string.Format(Literals.baxo(2023702830), STATE_DOWN, GetOnState())] = CreateAppearance(true, this);
        }

        /// <summary>
        /// Inverse of GetStateName, looking only at the first character: "8" or "8x" gives Cross,
        /// null or empty gives Check, and any other character throws ArgumentException.
        /// </summary>
        internal static BoxStyle ParseBoxStyle(String s)
        {
            if (s == null || s.Length == 0) return BoxStyle.Check;
            switch(s[0])
            {
                case '4':
                    return BoxStyle.Check;
                case '8':
                    return BoxStyle.Cross;
                case 'u':
                    return BoxStyle.Diamond;
                case 'H':
                    return BoxStyle.Star;
                case 'n':
                    return BoxStyle.Square;
                case 'l':
                    return BoxStyle.Circle;
                default:
                    throw new ArgumentException("Unsupported ZapfDingbats symbol");
            }
        }

        /// <summary>
        /// Sets the active state helper.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <param name="stateToSet">The state to set.</param>
        /// <param name="setOthersToOff">if set to <c>true</c> [set other to off].</param>
        /// <returns>Was the state set</returns>
        private bool SetActiveState(Annotation field, String stateToSet, Boolean setOthersToOff)
        {
            // A state key matches when the first occurrence of stateToSet ends the key; for
            // example, "/N.Yes" matches "Yes", since 3 + 3 = 6 is the key length. AS becomes
            // stateToSet on a match and STATE_OFF otherwise.
            Boolean exists = false;
            if (field.States != null)
            {
                String set = STATE_OFF;
                foreach (String state in field.States.Keys)
                {
                    Int32 idx = state.IndexOf(stateToSet);
                    if (idx != -1 && state.Length == idx + stateToSet.Length)
                    {
                        set = stateToSet;
                        exists = true;
                    }
                }
                field.AnnotationDictionary.Set(Annotation.ANNOATION_AS, new NameValue(set));
            }
            // For a field that has children, the result is recomputed from the children alone, so
            // the field's own match is not counted.
            if (field is Field && ((field as Field).Count > 0))
            {
                exists = false;
                foreach (Annotation child in (field as Field))
                {
                    if (SetActiveState(child,stateToSet, false))
                    {
                        exists = true;
                    }
                }
            }
            // Turning a widget off always counts as success, whether or not STATE_OFF exists among
            // the states.
            if (stateToSet == STATE_OFF)
            {
                exists = true;
            }
            return exists;
        }


        /// <summary>
        /// Returns string with default appearance
        /// </summary>
        /// <remarks>
        /// <para>
        /// Gets or sets appearance state string. Use "Style" property to get or set BoxStyle instead
        /// </para>
        /// </remarks>
        public override String Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Without an engine object there is no dictionary to edit, so the value is stored
                // through SetValueInternal.
                if (this.GetEngineObject() == null)
                {
                    SetValueInternal(value);
                    return;
                }
                // A null value removes V but leaves AS on the field and its widgets unchanged.
                if (value == null)
                {
                    if (AnnotationDictionary.Contains(Annotation.ANNOTATION_V))
                        AnnotationDictionary.Delete(Annotation.ANNOTATION_V);
                    return;
                }
                AnnotationDictionary.Set(Annotation.ANNOTATION_V, new NameValue(value));
                // Keeps the displayed state in step with V, including on every child widget.
                SetActiveState(this,value, true);

                // For static forms, XFA is updated only when it differs, and the value is first
                // converted by GetConformXFAValue.
                if (document != null && document.Form.Type == FormType.Static && !IsEqualTo(document.Form.XFA[FullName]))
                {
                    document.Form.XFA[FullName] = GetConformXFAValue(value);
                }
            }
        }

        /// <summary>
        /// Maps a style to its ZapfDingbats character; unlike ParseBoxStyle, unknown input falls
        /// back to "4" (Check) instead of throwing.
        /// </summary>
        internal static string GetStateName(BoxStyle style)
        {
            switch(style)
            {
                case BoxStyle.Check:
                    return "4";
                case BoxStyle.Cross:
                    return "8";
                case BoxStyle.Diamond:
                    return "u";
                case BoxStyle.Star:
                    return "H";
                case BoxStyle.Square:
                    return "n";
                case BoxStyle.Circle:
                    return "l";
                default:
                    return "4";
            }
        }

        /// <summary>
        /// Rebuilds the four appearances of one widget; a widget other than the field keeps the
        /// on-state name already in its AP.
        /// </summary>
        internal override void UpdateAppearanceStates(Annotation a)
        {
            String onState = GetOnState();
            if (a != this)
            {
                PdfDictionary2 states = null;
                // Requires the widget to already have an AP entry; the cast fails if it is missing
                // or is not a dictionary.
                PdfDictionary2 AP = (PdfDictionary2)a.AnnotationDictionary[Annotation.ANNOATION_AP].Value;
                // Normal appearances are checked first and down appearances only when there are
                // none; the on-name used is the last key that is not STATE_OFF.
                if (AP.Contains(APPEARANCE_NORMAL))
                {
                    states = (PdfDictionary2)AP[APPEARANCE_NORMAL].Value;
                }
                else if (AP.Contains(STATE_DOWN))
                {
                    states = (PdfDictionary2)AP[STATE_DOWN].Value;
                }
                if (states != null)
                {
                    foreach (String state in states.Keys)
                    {
                        if (state != STATE_OFF)
                        {
                            onState = state;
                        }
                    }
                }
            }
            a.Appearance[Literals.baxo(2022984023)] = CreateAppearance(false, a);
            a.Appearance[string.Format(Literals.baxo(2023702830), APPEARANCE_NORMAL, onState)] = CreateAppearance(true, a);
            a.Appearance[Literals.baxo(2022984027)] = CreateAppearance(false, a);
            a.Appearance[string.Format(Literals.baxo(2023702830), STATE_DOWN, onState)] = CreateAppearance(true, a);
        }

        /// <summary>
        /// The form's bounding box matches the widget's rotated size at the origin, and its matrix
        /// applies the widget's Rotate characteristic.
        /// </summary>
        private XForm CreateAppearance(bool yes, Annotation ann)
        {
            XForm appearance = XForm.CreateNewXForm((PdfContext)this.GetEngineObject());
            appearance.BBox = new Rectangle(0, 0, ann.RotatedRect.Width, ann.RotatedRect.Height);
            appearance.Matrix = Matrix.Rotation(Matrix.GetAngle(Characteristics.Rotate));
            appearance.Resources.Fonts.Add(fontName, Literals.baxo(2023721161));
            // Modification tracking is turned off while the operators are added; the finally block
            // turns it back on even when building throws.
            Document.BeginDisableModification();
            try
            {
                appearance.Contents.Add(BuildCheckOperators(new Annotation.AppearanceMode(yes), ann));
            }
            finally
            {
                Document.EndDisableModification();
            }
            return appearance;
        }

        /// <summary>
        /// Output inclusion is decided by IsWidgetOrphan.
        /// </summary>
        internal override bool ShouldIncludeInOutput()
        {
            return this.IsWidgetOrphan();
        }

        /// <summary>
        /// The glyph size is min(height, width) minus two border widths, and a square with side
        /// fontSize / 1.5 is centered. For a 20 by 14 box with border 1: fontSize = 12, shiftX =
        /// (20 - 8) / 2 = 6, shiftY = (14 - 8) / 2 = 3.
        /// </summary>
        internal override List<Operator> BuildCheckOperators(Annotation.AppearanceMode yes, Annotation ann)
        {
            Rectangle paintBox = ann.RotatedRect;
            double borderWidth = 0;
            if (Border != null)
            {
                borderWidth = Border.Width;
            }

            double fontSize = System.Math.Min(paintBox.Height, paintBox.Width) - borderWidth * 2;
            double shiftX = (paintBox.Width - fontSize / 1.5) / 2;
            double shiftY = (paintBox.Height - fontSize / 1.5) / 2;

            // The canvas comes first, and the mark is wrapped in GSave/GRestore so its color and
            // font do not leak into later content.
            List<Operator> content = CreateAppearanceCanvas(yes, ann);
            content.Add(new DraneZo.Operators.GSave());

            System.Drawing.Color newColorC = System.Drawing.Color.Black;
            if (Color != null)
            {
                newColorC = Color.ToRgb();
            }

            // The off appearance holds only the canvas, with no mark.
            if (yes.IsSet)
            {
                // Cross is stroked as two diagonals inset 2 units from the corners instead of
                // drawn as a glyph.
                if (GetStyle(ann) == BoxStyle.Cross)
                {
                    content.Add(new SetRGBColorStroke(newColorC));
                    content.Add(new MoveTo(2.0, 2.0));
                    content.Add(new LineTo(ann.RotatedRect.Width - 2, ann.RotatedRect.Height - 2));
                    content.Add(new DraneZo.Operators.Stroke());
                    content.Add(new MoveTo(ann.RotatedRect.Width - 2, 2.0));
                    content.Add(new LineTo(2, ann.RotatedRect.Height - 2));
                    content.Add(new DraneZo.Operators.Stroke());
                }
                else
                {
                    content.Add(new SetRGBColor(newColorC));
                    content.Add(new DraneZo.Operators.BT());
                    content.Add(new MoveTextPosition(shiftX, shiftY));
                    content.Add(new SelectFont(fontName, fontSize));
                    // Uses the widget-level style when one is present, takes only its first
                    // character, and defaults to "4" (Check) when the style is empty.
                    string as_d = GetRealStyle(ann);
                    if (as_d == null || as_d.Length == 0)
                    {
                        as_d = "4";
                    }

                    as_d = as_d.Substring(0, 1);
                    content.Add(new ShowText(as_d));
                    content.Add(new DraneZo.Operators.ET());
                }
            }

            content.Add(new DraneZo.Operators.GRestore());
            return content;
        }
    }
}
