/*
 * Implements a checkbox form field on top of a PDF field dictionary. It caches the allowed on and
 * off state names, taken from the field's own appearance states or from its child widgets, and
 * uses them to read and write the checked flag, the active appearance state and the export value.
 * CreateAppearance builds each appearance stream from the operators of BuildAppearanceOperators,
 * which draw either two stroked diagonals or one symbol glyph in the ZapfDingbats font resource.
 * Adding an option creates a widget, renames its export value, rebuilds its appearances and
 * finally calls ResetCache so that AllowedStates is recomputed. When the document's form is
 * static, Checked and Value also mirror the value into the XFA data under FullName.
 */
using System;
using DraneZo.Annotations;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents a field as a collection of checkboxes
    /// </summary>
    public partial class CheckboxField : Field
    {
        /// <summary>
        /// The cached list of the allowed states.
        /// </summary>
        List<string> allowedStates;

        /// <summary>
        /// Initializes a newly created empty instance of the CheckboxField class
        /// </summary>
        /// <param name="doc">PDF document to which the CheckboxField object will be added.</param>
        public CheckboxField(Document doc) : this()
        {
            this.Document = doc;
            AddInternal(doc);
        }

        /// <summary>
        /// Font resource name shared by every instance. CreateAppearance registers it in each
        /// appearance's font resources, and BuildAppearanceOperators selects it before showing the
        /// symbol.
        /// </summary>
        private static string ZapfDingbats = StringTable5.Lookup(-844303674);

        /// <summary>
        /// Detects the box style by the symbol shown in the appearance stream.
        /// </summary>
        /// <param name="form">Appearance stream.</param>
        /// <param name="defaultStyle">Style returned when no symbol is found.</param>
        /// <returns>The detected box style.</returns>
        internal static BoxStyle DetectBoxStyle(XForm form, BoxStyle defaultStyle)
        {
            // A null form yields defaultStyle. Otherwise the first text-showing operator decides:
            // its first character maps to a style, for example 'n' gives Square, and any other
            // character throws, so later operators are never examined.
            if (form != null)
            {
                // The selector collects the operators that match the ShowText prototype while
                // Accept visits the form contents.
                OperatorSelector selector = new OperatorSelector(new DraneZo.Operators.ShowText());
                form.Contents.Accept(selector);
                foreach (Operator op in selector.Selected)
                {
                    char symbol = ((DraneZo.Operators.ShowText)op).Text[0];
                    switch (symbol)
                    {
                        case '4':
                            return BoxStyle.Check;
                        case '8':
                            return BoxStyle.Cross;
                        case 'H':
                            return BoxStyle.Star;
                        case 'u':
                            return BoxStyle.Diamond;
                        case 'n':
                            return BoxStyle.Square;
                        case 'l':
                            return BoxStyle.Circle;
                        default:
                            throw new ArgumentException(StringTable5.Lookup(-844303669));
                    }
                }
            }
            // Reached when form is null or when its contents hold no text-showing operator.
            return defaultStyle;
        }

        /// <summary>
        /// Replaces the symbol shown in the appearance stream by the symbol of the given style.
        /// </summary>
        /// <param name="form">Appearance stream.</param>
        /// <param name="style">New box style.</param>
        internal static void SetBoxStyle(XForm form, BoxStyle style)
        {
            if (form == null)
            {
                return;
            }

            OperatorSelector selector = new OperatorSelector(new DraneZo.Operators.ShowText());
            form.Contents.Accept(selector);
            // The style is changed only when exactly one text-showing operator exists; with none
            // or several, the form is left untouched.
            if (selector.Selected.Count != 1)
            {
                return;
            }

            DraneZo.Operators.ShowText showText = selector.Selected[0] as DraneZo.Operators.ShowText;
            string symbol;
            // The symbols match those GetStyleName returns for each style, but here an undefined
            // style throws instead of falling back.
            switch (style)
            {
                case BoxStyle.Check:
                    symbol = StringTable5.Lookup(-844700427);
                    break;
                case BoxStyle.Cross:
                    symbol = StringTable5.Lookup(-844673343);
                    break;
                case BoxStyle.Diamond:
                    symbol = StringTable5.Lookup(-844723039);
                    break;
                case BoxStyle.Star:
                    symbol = StringTable5.Lookup(-844882019);
                    break;
                case BoxStyle.Square:
                    symbol = StringTable5.Lookup(-844752808);
                    break;
                case BoxStyle.Circle:
                    symbol = StringTable5.Lookup(-844715329);
                    break;
                default:
                    throw new ArgumentException(StringTable5.Lookup(-844303646));
            }
            // The replacement operator carries the Index of the operator found above together with
            // the new symbol.
            form.Contents.Replace(new Operator[] { new DraneZo.Operators.ShowText(showText.Index, symbol) });
        }

        private string TrimStatePrefix(string state)
        {
            // Everything after the first dot is kept: 'A.B' becomes 'B', 'A.B.C' becomes 'B.C',
            // and a key without a dot is returned unchanged.
            int dotIndex = state.IndexOf('.');
            if (dotIndex < 0)
            {
                return state;
            }
            return state.Substring(dotIndex + 1);
        }

        /// <summary>
        /// Gets the list of the states allowed for the field.
        /// </summary>
        public List<string> AllowedStates
        {
            get
            {
                // Built lazily on first access and reused until ResetCache clears it. The field's
                // own States take precedence, and child widgets are consulted only when the field
                // has none.
                if (allowedStates == null)
                {
                    allowedStates = new List<string>();
                    if (States != null)
                    {
                        foreach (string key in States.Keys)
                        {
                            string state = TrimStatePrefix(key);
                            // Keys that differ only in their prefix collapse into one state, so
                            // the list keeps first-seen order without duplicates.
                            if (!allowedStates.Contains(state))
                            {
                                allowedStates.Add(state);
                            }
                        }
                    }
                    else if (Count > 0)
                    {
                        // Each child annotation contributes its trimmed state keys; children
                        // without States are skipped.
                        foreach (DraneZo.Annotations.Annotation child in this)
                        {
                            if (child.States != null)
                            {
                                foreach (string key in child.States.Keys)
                                {
                                    string state = TrimStatePrefix(key);
                                    if (!allowedStates.Contains(state))
                                    {
                                        allowedStates.Add(state);
                                    }
                                }
                            }
                        }
                    }
                }
                // If neither the field nor any child has states, an empty list is cached and
                // returned.
                return allowedStates;
            }
        }

        internal void ResetCache()
        {
            // Dropping allowedStates makes the next AllowedStates read rebuild it; _states is
            // cleared at the same time.
            allowedStates = null;
            _states = null;
        }

        internal string GetOnStateName()
        {
            // Resolution order: the default on name when it is an allowed state, else the last
            // allowed state that is neither of the two off names, else the default on name itself.
            string onState = null;
            foreach (string state in AllowedStates)
            {
                if (state == StringTable5.Lookup(-844176846))
                {
                    onState = state;
                }
            }

            if (onState == null)
            {
                foreach (string state in AllowedStates)
                {
                    // The loop does not break, so when several states qualify, the last one wins.
                    if (state != StringTable5.Lookup(-844176903) && state != StringTable5.Lookup(-844336380))
                    {
                        onState = state;
                    }
                }
            }

            if (onState == null)
            {
                onState = StringTable5.Lookup(-844176846);
            }
            return onState;
        }

        internal string GetOffStateName()
        {
            // Starts from the default off name and switches to the alternate off name only when
            // that name is among the allowed states.
            string offState = StringTable5.Lookup(-844176903);
            foreach (string state in AllowedStates)
            {
                if (state == StringTable5.Lookup(-844336380))
                {
                    offState = state;
                }
            }
            return offState;
        }

        /// <summary>
        /// Gets or sets the Check-signs Style.
        /// </summary>
        public BoxStyle Style
        {
            get
            {
                // Only the first character of the stored state value matters through ParseStyle,
                // so a missing or unknown value reads as Check.
                return ParseStyle(ReadStateValue());
            }
            set
            {
                // Stores the style's symbol in the same dictionary entry that ReadStateValue
                // reads, then calls ResetXfaInternal.
                WriteStateValue(GetStyleName(value));
                this.ResetXfaInternal();
            }
        }

        /// <summary>
        /// Specifies the active state for the entire field.
        /// </summary>
        public override string ActiveState
        {
            get
            {
                string result = base.ActiveState;
                if (this.Count > 0) // if this field has widget annotations, we will try to determine the active state by checking the children
                {
                    // Each widget whose active state differs from the default off name overwrites
                    // result, so the last such widget wins; if all widgets are off, the base value
                    // is kept.
                    foreach (WidgetAnnotation widget in this)
                    {
                        if (widget.ActiveState != StringTable5.Lookup(-844176903))
                        {
                            result = widget.ActiveState;
                        }
                    }
                }
                return result;
            }
            set
            {
                // With child widgets, the state is pushed down recursively through
                // SetActiveStateInternal; without children, the field's own base ActiveState is
                // set.
                if (Count > 0)
                {
                    SetActiveStateInternal(this, value, true);
                }
                else
                {
                    base.ActiveState = value;
                }

                // Value is also updated, and when the field has a slot this writes the value entry
                // and runs SetActiveStateInternal again.
                Value = value;
            }
        }


        /// <summary>
        /// Gets or sets a value that shows whether the field is checked or not. True – checked, otherwise false.
        /// </summary>
        public bool Checked
        {
            get
            {
                // Checked means the active state equals the resolved on-state name, so any other
                // state, including an unknown one, reads as unchecked.
                return ActiveState == GetOnStateName();
            }
            set
            {
                // Value is set before ActiveState so the on/off names are resolved against the
                // current states.
                Value = value ? GetOnStateName() : GetOffStateName();
                ActiveState = value ? GetOnStateName() : GetOffStateName();

                // For the XFA copy, the default off name is replaced by another looked-up value;
                // any other value is mirrored as it is.
                var activeValue = Value == StringTable5.Lookup(-844176903) ? StringTable5.Lookup(-844755877) : Value;
                if (Document != null && Document.Form.Type == FormType.Static)
                {
                    // XFA is assigned only when its current value differs.
                    if (Document.Form.XFA[FullName] != activeValue)
                        Document.Form.XFA[FullName] = activeValue;
                }
            }
        }

        #region internal methods
        /// <summary>
        /// Reads the state value stored in the field dictionary.
        /// </summary>
        /// <returns>The stored value.</returns>
        internal string ReadStateValue()
        {
            // Shares its dictionary key with WriteStateValue and GetStyleString, so the style
            // symbol and the stored state value live in the same entry.
            return GetDictionaryValueString(StringTable5.Lookup(-845047517));
        }

        /// <summary>
        /// Writes the state value to the field dictionary.
        /// </summary>
        /// <param name="value">The value to store.</param>
        internal void WriteStateValue(string value)
        {
            SetDictionaryValueString(StringTable5.Lookup(-845047517), value);
        }

        /// <summary>
        /// Gets the box style of the annotation.
        /// </summary>
        /// <param name="annot">The annotation.</param>
        /// <returns>The box style.</returns>
        private BoxStyle GetStyle(DraneZo.Annotations.Annotation annot)
        {
            return ParseStyle(GetStyleString(annot));
        }

        private string GetStyleString(DraneZo.Annotations.Annotation annot)
        {
            // Lookup order: the annotation's own entry, then the same key inside the nested
            // dictionary under a second key, and finally the field's stored value via
            // ReadStateValue.
            if (annot.GetDictionary().Contains(StringTable5.Lookup(-845047517)))
            {
                return PdfUtilities.ReadStringItem(annot.GetDictionary(), StringTable5.Lookup(-845047517));
            }
            else if (annot.GetDictionary().Contains(StringTable5.Lookup(-844186465)))
            {
                INamedNodeCollection apDict = annot.GetDictionary()[StringTable5.Lookup(-844186465)].ToDictionary();
                if (apDict.Contains(StringTable5.Lookup(-845047517)))
                {
                    return PdfUtilities.ReadStringItem(apDict, StringTable5.Lookup(-845047517));
                }
            }
            return ReadStateValue();
        }

        #endregion

        internal override void InitializeDictionary(INodeContainer container)
        {
            // Base entries are created first. Some entries are then added unconditionally, while
            // the nested dictionary, the value entry and the active-state entry are added only
            // when absent, so existing data is kept.
            base.InitializeDictionary(container);

            GetDictionary().Add(StringTable5.Lookup(-844202076), new PdfName(StringTable5.Lookup(-844187835)));
            GetDictionary().Add(StringTable5.Lookup(-844882035), new PdfNumber(4.0));

            PdfDictionary characteristics = new PdfDictionary(container);
            characteristics.Set(StringTable5.Lookup(-844883875), new PdfName(StringTable5.Lookup(-844883875)));
            characteristics.Set(StringTable5.Lookup(-844883843), new PdfNumber(1.0));
            GetDictionary().Add(StringTable5.Lookup(-844187946), characteristics);

            PdfDictionary ap = new PdfDictionary(container);
            PdfArray2 arr = new PdfArray2(container);
            ap.Set(StringTable5.Lookup(-844186458), arr);
            arr.Add(new PdfNumber(1.0));

            if (!GetDictionary().Contains(StringTable5.Lookup(-844186465)))
                GetDictionary().Add(StringTable5.Lookup(-844186465), ap);

            // An empty options dictionary is created in the field's slot; UpdateAppearanceStates
            // and SetExportValue later read export names from this options entry.
            INamedNodeCollection opt = new PdfDictionary((INodeContainer)GetSlot());
            GetDictionary().Add(StringTable5.Lookup(-844715414), opt);

            // The value and the active state both start as the default off name, so a new checkbox
            // is unchecked.
            if (!GetDictionary().Contains(StringTable5.Lookup(-844883851)))
                GetDictionary().Add(StringTable5.Lookup(-844883851), new PdfName(StringTable5.Lookup(-844176903)));

            if (!GetDictionary().Contains(StringTable5.Lookup(-844187925)))
                GetDictionary().Add(StringTable5.Lookup(-844187925), new PdfName(StringTable5.Lookup(-844176903)));

            // Four appearance states are registered: two off appearances, and two on appearances
            // whose keys combine a prefix with the resolved on-state name through a looked-up
            // format string.
            States[StringTable5.Lookup(-844303741)] = CreateAppearance(false, this);
            States[string.Format(StringTable5.Lookup(-844903623), StringTable5.Lookup(-844728932), GetOnStateName())] = CreateAppearance(true, this);
            States[StringTable5.Lookup(-844303721)] = CreateAppearance(false, this);
            States[string.Format(StringTable5.Lookup(-844903623), StringTable5.Lookup(-844883899), GetOnStateName())] = CreateAppearance(true, this);
        }

        internal override void UpdateAppearanceStates(DraneZo.Annotations.Annotation annot)
        {
            // For the field itself, the on name comes from GetOnStateName. For a child widget it
            // is taken from the widget's options dictionary, where the last key other than the
            // default off name becomes the on name.
            string asValue = GetOnStateName();
            if (!ReferenceEquals(annot, this))
            {
                INamedNodeCollection atr = null;
                INamedNodeCollection opt = annot.GetDictionary()[StringTable5.Lookup(-844715414)].ToDictionary();

                // The first of the two option sub-dictionaries that exists is used; if neither
                // exists, asValue stays the field's on name.
                if (opt.Contains(StringTable5.Lookup(-844728932)))
                    atr = opt[StringTable5.Lookup(-844728932)].ToDictionary();
                else if (opt.Contains(StringTable5.Lookup(-844883899)))
                    atr = opt[StringTable5.Lookup(-844883899)].ToDictionary();

                if (atr != null)
                {
                    foreach (string key in atr.Keys())
                    {
                        if (key != StringTable5.Lookup(-844176903))
                        {
                            asValue = key;
                        }
                    }
                }
            }

            // Writes the same four-state layout as InitializeDictionary into the annotation's
            // Appearance, with each stream sized to that annotation.
            annot.Appearance[StringTable5.Lookup(-844303741)] = CreateAppearance(false, annot);
            annot.Appearance[string.Format(StringTable5.Lookup(-844903623), StringTable5.Lookup(-844728932), asValue)] = CreateAppearance(true, annot);
            annot.Appearance[StringTable5.Lookup(-844303721)] = CreateAppearance(false, annot);
            annot.Appearance[string.Format(StringTable5.Lookup(-844903623), StringTable5.Lookup(-844883899), asValue)] = CreateAppearance(true, annot);
        }

        /// <summary>
        /// Retrieves the appearance stream of the form field.
        /// </summary>
        /// <param name="isChecked">Specifies the on state of the form field.</param>
        /// <param name="annot">The annotation whose appearance is built.</param>
        /// <returns>Default off-state or on-state appearance for checkbox.</returns>
        private XForm CreateAppearance(bool isChecked, DraneZo.Annotations.Annotation annot)
        {
            // The bounding box spans the annotation's rotated width and height from the origin.
            // The matrix rotates by this field's Characteristics.Rotate angle, even when annot is
            // a child widget.
            var xForm = XForm.CreateXForm((INodeContainer)GetSlot());
            xForm.BBox = new Rectangle(0, 0, annot.RotatedRect.Width, annot.RotatedRect.Height, true);
            xForm.Matrix = Matrix.Rotation(Matrix.GetAngle(Characteristics.Rotate));
            // set font resource for checkbox
            xForm.GetResources().Fonts.Add(ZapfDingbats, StringTable5.Lookup(-844715714));

            // Operator building is bracketed by StartOperation and FinishOperation, and the
            // finally block runs FinishOperation even when building throws.
            Document.StartOperation();
            try
            {
                xForm.Contents.Add(BuildAppearanceOperators(new DraneZo.Annotations.Annotation.AppearanceContext(isChecked), annot));
            }
            finally
            {
                Document.FinishOperation();
            }

            return xForm;
        }

        internal override bool ReadOnlyOfFieldFromPdf()
        {
            return IsReadOnlyInternal();
        }

        internal override List<Operator> BuildAppearanceOperators(DraneZo.Annotations.Annotation.AppearanceContext context, DraneZo.Annotations.Annotation a)
        {
            Rectangle rect = a.RotatedRect;
            double size;
            double leftTextIndent;
            double topTextIndent;
            var borderWidth = 0.0;
            if (Border != null)
            {
                borderWidth = Border.Width;
            }
            // Glyph size is the shorter side minus the border on both sides, and the glyph is
            // centred using two thirds of that size. Example: a 20x14 rect with border 1 gives
            // size 12 and a glyph box of 8, so the indents are (20-8)/2 = 6 and (14-8)/2 = 3.
            size = Math.Min(rect.Height, rect.Width) - borderWidth * 2;
            leftTextIndent = (rect.Width - (size / 1.5)) / 2.0;
            topTextIndent = (rect.Height - (size / 1.5)) / 2.0;
            // Operators from CalculateOperatorsInternal come first; the symbol is drawn inside a
            // GSave/GRestore pair, so its colour settings are undone afterwards.
            var operators = CalculateOperatorsInternal(context, a);
            operators.Add(new DraneZo.Operators.GSave());
            var color = System.Drawing.Color.Black;

            // The field colour, when set, overrides the black default.
            if (this.Color != null)
            {
                color = this.Color.ToRgb();
            }

            // An off appearance contains only the base operators and an empty save/restore pair.
            if (context.IsOn)
            {
                // The Cross style is stroked as two diagonals inset 2 units from the corners
                // instead of being shown as a glyph.
                if (GetStyle(a) == BoxStyle.Cross)
                {
                    operators.Add(new DraneZo.Operators.SetRGBColorStroke(color));

                    operators.Add(new DraneZo.Operators.MoveTo(2, 2));
                    operators.Add(new DraneZo.Operators.LineTo(a.RotatedRect.Width - 2, a.RotatedRect.Height - 2));
                    operators.Add(new DraneZo.Operators.Stroke());

                    operators.Add(new DraneZo.Operators.MoveTo(a.RotatedRect.Width - 2, 2));
                    operators.Add(new DraneZo.Operators.LineTo(2, a.RotatedRect.Height - 2));
                    operators.Add(new DraneZo.Operators.Stroke());
                }
                else
                {
                    operators.Add(new DraneZo.Operators.SetRGBColor(color));

                    operators.Add(new DraneZo.Operators.BT());
                    operators.Add(new DraneZo.Operators.MoveTextPosition(leftTextIndent, topTextIndent));
                    operators.Add(new DraneZo.Operators.SelectFont(ZapfDingbats, size));

                    // A missing or empty style string falls back to the Check symbol, and only the
                    // first character is shown.
                    var dictString = GetStyleString(a);
                    if (dictString == null || dictString == string.Empty)
                    {
                        dictString = StringTable5.Lookup(-844700427);
                    }

                    dictString = dictString.Substring(0, 1);
                    operators.Add(new DraneZo.Operators.ShowText(dictString));
                    operators.Add(new DraneZo.Operators.ET());
                }
            }

            operators.Add(new DraneZo.Operators.GRestore());
            return operators;
        }

        internal bool SetActiveStateInternal(DraneZo.Annotations.Annotation annot, string activeState, bool def)
        {
            bool find = false; // return parameter. There is no element with activeState
            if (annot.States != null)
            {
                // The active-state entry becomes activeState when a key matches, otherwise the
                // default off name. A key matches only when the first occurrence of activeState
                // ends exactly at the key's end, so 'N.A' matches 'A' but 'AxA' does not.
                string activatedState = StringTable5.Lookup(-844176903);
                foreach (string key in annot.States.Keys)
                {
                    int eqState = key.IndexOf(activeState);
                    if (eqState != -1 && key.Length == eqState + activeState.Length)
                    {
                        activatedState = activeState;
                        find = true;
                    }
                }
                annot.GetDictionary().Set(StringTable5.Lookup(-844187925), new PdfName(activatedState));
            }
            // For a field with children, the result is recomputed from the recursive calls alone,
            // so it is true when any child matched.
            if (annot is Field && (annot as Field).Count > 0)
            {
                find = false;
                foreach (DraneZo.Annotations.Annotation child in annot as Field)
                {
                    if (SetActiveStateInternal(child, activeState, false))
                    {
                        find = true;
                    }
                }
            }

            // Asking for the default off name always counts as found, because every annotation
            // with States falls back to it.
            if (activeState == StringTable5.Lookup(-844176903))
            {
                find = true;
            }

            return find;
        }
        #region other things



        /// <summary>
        /// Gets or sets the user preference value for field.
        /// Use Checked property to more convenient way.
        /// </summary>
        public override string Value
        {
            get
            {
                return base.Value;
            }

            set
            {
                // Without a slot, the value goes through SetValueInternal. With a slot, null
                // removes the value entry, and any other value is written as a name, pushed into
                // the active states and mirrored into XFA for static forms.
                if (GetSlot() == null)
                {
                    SetValueInternal(value);
                }
                else
                {
                    if (value == null)
                    {
                        if (GetDictionary().Contains(StringTable5.Lookup(-844883851)))
                        {
                            GetDictionary().Remove(StringTable5.Lookup(-844883851));
                        }
                    }
                    else
                    {
                        GetDictionary().Set(StringTable5.Lookup(-844883851), new PdfName(value));

                        SetActiveStateInternal(this, value, true);


                        if (Document != null)
                        {
                            // XFA is written only when IsEqualTo reports a difference, using the
                            // value GetConformXFAValue produces.
                            if (Document.Form.Type == FormType.Static && !IsEqualTo(Document.Form.XFA[FullName]))
                            {
                                Document.Form.XFA[FullName] = GetConformXFAValue(value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts BoxStyle to the symbol that draws it.
        /// </summary>
        /// <param name="style">Box style. <see cref="BoxStyle" />.</param>
        /// <returns>The string encoding box style.</returns>
        internal static string GetStyleName(BoxStyle style)
        {
            // Returns the symbol that the Style setter stores; an undefined style falls back to a
            // separate lookup instead of throwing.
            switch (style)
            {
                case BoxStyle.Check:
                    return StringTable5.Lookup(-844700427);
                case BoxStyle.Cross:
                    return StringTable5.Lookup(-844673343);
                case BoxStyle.Diamond:
                    return StringTable5.Lookup(-844723039);
                case BoxStyle.Star:
                    return StringTable5.Lookup(-844882019);
                case BoxStyle.Square:
                    return StringTable5.Lookup(-844752808);
                case BoxStyle.Circle:
                    return StringTable5.Lookup(-844715329);
                default:
                    return StringTable5.Lookup(-844756260);
            }
        }

        /// <summary>
        /// Converts the symbol to the box style.
        /// </summary>
        /// <param name="value">The string encoding box style.</param>
        /// <returns>Box style; Check when the symbol is unknown.</returns>
        internal static BoxStyle ParseStyle(string value)
        {
            // Only the first character decides, so '8…' gives Cross; null, empty and unrecognised
            // values, including '4', all map to Check.
            if (value != null && value.Length > 0)
            {
                switch (value[0])
                {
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
                        return BoxStyle.Check;
                }
            }
            return BoxStyle.Check;
        }

        /// <summary>
        /// Creates a copy of CheckboxField.
        /// </summary>
        /// <returns>CheckboxField.</returns>
        public override object Clone()
        {
            // Only Name, Width and Height are copied onto an instance made with the parameterless
            // constructor; states, value and widgets are not copied.
            var checbox = new CheckboxField();
            checbox.Name = Name;
            checbox.Width = Width;
            checbox.Height = Height;
            return checbox;
        }

        /// <summary>
        /// Get export value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string GetExportValue(INamedNodeCollection value)
        {
            // The first key other than the default off name is the export value; if there is none,
            // the default on name is returned.
            string result = StringTable5.Lookup(-844176846);
            foreach (string key in value.Keys())
            {
                if (key != StringTable5.Lookup(-844176903))
                {
                    result = key;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// get or set export value
        /// </summary>
        public string ExportValue
        {
            get
            {
                string defaultValue = StringTable5.Lookup(-844176846);
                // The entry reached by joining the options key with a sub-key is read; unless it
                // converts to a dictionary, the default on name is returned.
                PdfObject optDictionaryItem = GetDictionary().Join(new string[] { StringTable5.Lookup(-844715414), StringTable5.Lookup(-844883899) });
                if (optDictionaryItem.ToDictionary() != null)
                {
                    defaultValue = GetExportValue(optDictionaryItem.ToDictionary());
                }
                return defaultValue;
            }
            set
            {
                SetExportValue(this, value);
            }
        }

        private static void SetExportValue(WidgetAnnotation a, string b)
        {
            // Does nothing when the widget has no options dictionary. Otherwise, for each
            // sub-dictionary it renames the current export key to b, keeping its value object, and
            // moves the active state when it was showing the old export name.
            if (!a.GetDictionary().Contains(StringTable5.Lookup(-844715414)))
                return;
            INamedNodeCollection opt = a.GetDictionary()[StringTable5.Lookup(-844715414)].ToDictionary();
            if (opt == null)
                return;
            INamedNodeCollection item;
            string temp;
            foreach (string key in opt.Keys())
            {
                item = opt[key].ToDictionary();
                if (item == null)
                    continue;
                temp = GetExportValue(item);
                // Returning here when a sub-dictionary already uses b also skips any remaining
                // sub-dictionaries.
                if (temp == b)
                    return;
                if (item.Contains(temp))
                {
                    // The value is set under the new key before the old key is removed, so the
                    // value object is carried over.
                    PdfObject currentItem = item[temp];
                    item.Set(b, currentItem);
                    item.Remove(temp);
                }
                // When the widget is currently showing the old export name, its active state is
                // moved to the new name so it stays on.
                if (a.GetDictionary().Contains(StringTable5.Lookup(-844187925))
                    && a.GetDictionary()[StringTable5.Lookup(-844187925)].ToName() != null
                    && a.GetDictionary()[StringTable5.Lookup(-844187925)].ToName().GetName() == temp)
                {
                    a.GetDictionary().Set(StringTable5.Lookup(-844187925), new PdfName(b));
                }
            }
        }

        /// <summary>
        /// Adds the subfield to existing CheckboxField with a size as for the first subfield.
        /// </summary>
        /// <param name="optionName">a name of subfield</param>
        public void AddOption(string optionName)
        {
            // The new widget goes 16 units below the lowest existing widget, or below the field's
            // own rect if that is lower, and spans the field's horizontal extent. Example: a field
            // at lower Y 700 and a widget at 680 place the new widget from 664 to 680.
            double minPosition = Rect.LowerLeftY;
            foreach (WidgetAnnotation wannot in this)
            {
                if (wannot.Rect.LowerLeftY <= minPosition)
                {
                    minPosition = wannot.Rect.LowerLeftY;
                }
            }
            AddWidget(optionName, GetPage(), new Rectangle(Rect.LowerLeftX, minPosition - 16, Rect.UpperRightX, minPosition, true));
        }

        /// <summary>
        /// Adds the subfield to existing CheckboxField with specific size and location.
        /// </summary>
        /// <param name="optionName">a name of subfield</param>
        /// <param name="rect">Rectangle that defined size/location of the subfield.</param>
        public void AddOption(string optionName, Rectangle rect)
        {
            // Uses the page returned by GetPage.
            AddWidget(optionName, GetPage(), rect);
        }

        /// <summary>
        /// Adds the subfield to existing CheckboxField with specific size and location and specific page number.
        /// </summary>
        /// <param name="optionName">a name of subfield</param>
        /// <param name="page">a page number.</param>
        /// <param name="rect">Rectangle that defined size/location of the subfield.</param>
        public void AddOption(string optionName, int page, Rectangle rect)
        {
            // The page is taken from Document.Pages by the given number before delegating to
            // AddWidget.
            Page pg = Document.Pages[page];
            AddWidget(optionName, pg, rect);
        }

        internal void AddWidget(string optionName, Page pg, Rectangle rect)
        {
            InitAllowedStatesList();

            var widgetSlot = CreateWidgetSlot(rect);
            // The new widget's dictionary is linked to the page object under a looked-up key, and
            // the widget is added to the page's annotations.
            widgetSlot.ToDictionary().Set(StringTable5.Lookup(-844735391), pg.EngineObject);

            pg.Annotations.Add(new WidgetAnnotation(widgetSlot, Document));

            // The new widget is found among the field's children by matching slot depth with the
            // new slot, then given optionName as its export value and fresh appearances; only the
            // first match is updated.
            foreach (WidgetAnnotation wannot in this)
            {
                if (wannot.GetSlot().GetDepth() == widgetSlot.GetDepth())
                {
                    SetExportValue(wannot, optionName);
                    UpdateAppearanceStates(wannot);
                    break;
                }
            }

            // The cache is reset last, so the next AllowedStates read picks up the renamed states
            // of the new widget.
            ResetCache();

        }

        internal bool HasValueEntry()
        {
            // Returns false without a dictionary or when the first looked-up key is present;
            // otherwise it returns true only when the second key exists.
            if (GetDictionary() == null)
            {
                return false;
            }

            if (GetDictionary().Contains(StringTable5.Lookup(-845035597)))
            {
                return false;
            }

            return GetDictionary().Contains(StringTable5.Lookup(-844737472));
        }
        #endregion
    }
}
