/*
 * Models a form checkbox whose on and off states, box symbol and export value are kept in the
 * field's dictionary and in its widgets. The box symbol is a one-character code stored under "DA"
 * and mapped to BoxStyle both ways. Setting Value or Checked writes "V" and walks the widget tree
 * to write each widget's "AS", and also updates the XFA data when the form is static. Appearance
 * streams are rebuilt from the widget rectangle, border and color whenever states or options
 * change. AllowedStates is cached, so ResetCache must run after widgets or state keys change.
 */
using DraneZo.Annotations;
using DraneZo.Operators;
using System;
using System.Collections.Generic;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents CheckBox field in a document form.
    /// </summary>
    public class CheckboxField : Field
    {

        /// <summary>
        /// Initializes new instance of <see cref="CheckboxField"/> class.
        /// </summary>
        /// <param name="doc"></param>
        public CheckboxField(Document doc)
        {
            // The document is stored before heaj is called, so code that runs during heaj can
            // already reach it through hdzv.
            hdzv = doc;
            heaj(doc);
        }
        /// <summary>
        /// The same font name is registered in each appearance form's resources and selected by
        /// SelectFont in BuildAppearanceOperators, so both uses must keep this one value.
        /// </summary>
        static string DefaultFont = StringDecoder2.GetString(1581038854);

        #region Prepare BoxStyle for CheckBox widget style

        /// <summary>
        /// Gets the BoxStyle from <see cref="XForm"/> an all children.
        /// </summary>
        /// <param name="form"></param>
        /// <param name="defaultStyle"></param>
        /// <returns></returns>
        internal static BoxStyle ReadStyleFromForm(XForm form, BoxStyle defaultStyle)
        {
            // A null form yields the default style without touching any content.
            if (form != null)
            {
                // Collects every ShowText operator in the form content; only the first one found
                // decides the style.
                OperatorSelector os = new OperatorSelector(new ShowText());
                form.Contents.Accept(os);
                foreach (var op in os.Selected)
                {
                    // Only the first character of the first ShowText is read, and the method
                    // returns inside the first pass of the loop; for example text "8" gives Cross.
                    // Any character outside the six known codes throws instead of falling back to
                    // the default.
                    switch ((((ShowText)op).Text[0]))
                    {
                        case '4': return BoxStyle.Check;
                        case '8': return BoxStyle.Cross;
                        case 'u': return BoxStyle.Diamond;
                        case 'H': return BoxStyle.Star;
                        case 'n': return BoxStyle.Square;
                        case 'l': return BoxStyle.Circle;
                        default: throw new ArgumentException("Unsupported \"ZapfDingbats\" font character");
                    }
                }
                // Reached only when the form has no ShowText operator at all.
                return defaultStyle;
            }
            else
            {
                return defaultStyle;
            }
        }
        /// <summary>
        /// Sets the ZapfDingbats style character to <see cref="XForm"/>.
        /// </summary>
        /// <param name="form"></param>
        /// <param name="newStyle"></param>
        /// <exception cref="ArgumentException"></exception>
        internal static void WriteStyleToForm(XForm form, BoxStyle newStyle)
        {
            if (form != null)
            {
                OperatorSelector os = new OperatorSelector(new ShowText());
                form.Contents.Accept(os);

                // The style is rewritten only when the form has exactly one ShowText; a null form,
                // zero matches or several matches leave the content unchanged.
                if (os.Selected.Count == 1)
                {
                    ShowText op = os.Selected[0] as ShowText;
                    switch (newStyle)
                    {
                        // Each case passes a new ShowText that carries the old operator's Index
                        // with the new one-character code, using the same codes that StyleToSymbol
                        // and SymbolToStyle use.
                        case BoxStyle.Check: form.Contents.Replace(new Operator[] { new ShowText(op.Index, "4") }); return;
                        case BoxStyle.Cross: form.Contents.Replace(new Operator[] { new ShowText(op.Index, "8") }); return;
                        case BoxStyle.Diamond: form.Contents.Replace(new Operator[] { new ShowText(op.Index, "u") }); return;
                        case BoxStyle.Star: form.Contents.Replace(new Operator[] { new ShowText(op.Index, "H") }); return;
                        case BoxStyle.Square: form.Contents.Replace(new Operator[] { new ShowText(op.Index, "n") }); return;
                        case BoxStyle.Circle: form.Contents.Replace(new Operator[] { new ShowText(op.Index, "l") }); return;
                        default: throw new ArgumentException(StringDecoder2.GetString(1581038882));
                    }
                }
            }
        }
        #endregion Prepare BoxStyle for CheckBox widget style

        #region Private Methods

        private string RemoveWidgetIdFromStateKey(string stateKey)
        {
            // Only the text before the first dot is removed, so "N.Yes" becomes "Yes", "A.B.C"
            // becomes "B.C", and a key without a dot is returned unchanged.
            int idx = stateKey.IndexOf('.');
            if (idx < 0)
            {
                return stateKey;
            }
            return stateKey.Substring(idx + 1);
        }

        /// <summary>
        /// Cache behind AllowedStates; it stays null until the first read and is cleared again by
        /// ResetCache.
        /// </summary>
        private List<string> CheckboxStates;

        /// <summary>
        /// Returns the checkboxs state keys
        /// </summary>
        public List<string> AllowedStates
        {
            get
            {
                // The list is built once; later reads return the same list until ResetCache clears
                // it.
                if (CheckboxStates == null)
                {
                    CheckboxStates = new List<string>();
                    // The field's own States take priority; widget states are read only when the
                    // field has none and has child widgets.
                    if (States != null)
                    {
                        foreach (string key in States.Keys)
                        {
                            string s = RemoveWidgetIdFromStateKey(key);
                            // Several prefixes can share a state name, such as "N.Yes" and
                            // "D.Yes", so duplicates are skipped and each name appears once.
                            if (CheckboxStates.Contains(s))
                            {
                                continue;
                            }
                            CheckboxStates.Add(s);
                        }
                    }
                    else if (Count > 0)
                    {
                        foreach (DraneZo.Annotations.Annotation wa in this)
                        {
                            if (wa.States != null)
                            {
                                foreach (string key in wa.States.Keys)
                                {
                                    string s = RemoveWidgetIdFromStateKey(key);
                                    if (!CheckboxStates.Contains(s))
                                    {
                                        CheckboxStates.Add(s);
                                    }
                                }
                            }
                        }
                    }
                }
                return CheckboxStates;
            }
        }

        internal void ResetCache()
        {
            // Both caches are cleared together so the next read rebuilds state names from the
            // current dictionaries, for example after AddOptionOnPage adds a widget.
            CheckboxStates = null;
            _states = null;
        }

        /// <summary>
        /// Gets the checkbox widget checked state key.
        /// </summary>
        internal string OnStateName()
        {
            // "Yes" wins whenever present. Otherwise the loop below does not break, so the last
            // name that is neither "Off" nor "No" is used: states {"Off", "A", "B"} give "B". With
            // no candidate the result is "Yes".
            string onState = null;
            foreach (string s in AllowedStates)
                if (s == "Yes")
                {
                    onState = s;
                    break;
                }
            if (onState == null)
                foreach (string s in AllowedStates)
                    if (s != "Off" && s != "No")
                        onState = s;
            if (onState == null)
                onState = "Yes";
            return onState;
        }

        /// <summary>
        /// Gets the checkbox widget unchecked state key.
        /// </summary>
        internal string OffStateName()
        {
            // "No" is preferred when it is an allowed state; otherwise the off name is always
            // "Off".
            string offState = "Off";
            foreach (string s in AllowedStates)
                if (s == "No")
                {
                    offState = s;
                    break;
                }
            return offState;
        }

        /// <summary>
        /// Gets or sets BOX' styl.
        /// </summary>
        public BoxStyle Style
        {
            get
            {
                return SymbolToStyle(ReadCaption());
            }
            set
            {
                WriteCaption(StyleToSymbol(value));
                // Called after the caption is written so the new symbol takes effect through
                // __n4cf802d6c65eef79599fc4a4.
                __n4cf802d6c65eef79599fc4a4();
            }
        }

        /// <summary>
        /// Gets or sets active state value.
        /// </summary>
        public override string ActiveState
        {
            get
            {
                // Starts from the field's own state, then each widget that is not "Off" overrides
                // it, so with several checked widgets the last one wins.
                string state = base.ActiveState;
                if (Count > 0)
                {
                    foreach (WidgetAnnotation wa in this)
                    {
                        if (wa.ActiveState != "Off")
                        {
                            state = wa.ActiveState;
                        }
                    }
                }
                return state;
            }
            set
            {
                // With child widgets the value is pushed down the widget tree; without them only
                // the field's own state is set. Value is then written as well, which repeats the
                // tree walk.
                if (Count > 0)
                {
                    SetActiveStates(this, value, true);
                }
                else
                {
                    base.ActiveState = value;
                }
                Value = value;
            }
        }

        /// <summary>
        /// Status check-box field
        /// </summary>
        public bool Checked
        {
            get
            {
                // Checked compares against the computed on-state name, so a field whose on state
                // is "A" is checked only when ActiveState equals "A".
                return ActiveState == OnStateName();
            }
            set
            {
                // Value is set before ActiveState; both pick the same on or off name, so a false
                // value gives "No" when that state exists and "Off" otherwise.
                Value = value ? OnStateName() : OffStateName();
                ActiveState = value ? OnStateName() : OffStateName();
                string xfaState = Value == "Off" ? "Off" : Value;
                // XFA data is touched only for static forms, and only written when the stored
                // entry for FullName differs, so an unchanged value causes no write.
                if ((hdzv != null) && (hdzv.Form.Type == FormType.Static))
                {
                    if (hdzv.Form.XFA[FullName] != xfaState)
                    {
                        hdzv.Form.XFA[FullName] = xfaState;
                    }
                }
            }
        }

        internal string ReadCaption()
        {
            // The box symbol is kept under the "DA" key and read through hhrb.
            return hhrb("DA");
        }

        internal void WriteCaption(string style)
        {
            this.hhrc("DA", style);
        }

        private BoxStyle GetWidgetStyle(DraneZo.Annotations.Annotation widget)
        {
            // The widget's "DA" text goes through SymbolToStyle, so a missing or unknown symbol
            // gives Check.
            return SymbolToStyle(GetWidgetDAStyle(widget));
        }

        private string GetWidgetDAStyle(DraneZo.Annotations.Annotation widget)
        {
            // Lookup order is the widget's own "DA", then a "DA" entry inside the widget's "AP"
            // dictionary, then the field's caption from ReadCaption.
            if (widget.heam().ContainsKey("DA"))
            {
                return CommonHelpers.GetStringEntry(widget.heam(), "DA");
            }
            else if (widget.heam().ContainsKey("AP"))
            {
                INamedValueMap a = widget.heam()["AP"].__na9da9eac0c02df734c1add76();
                if (a.ContainsKey("DA"))
                {
                    return CommonHelpers.GetStringEntry(a, "DA");
                }
            }
            return ReadCaption();
        }

        internal override void InitializeDictionary(DocumentContext context)
        {
            // The base dictionary is set up first; the entries below add or override
            // checkbox-specific keys.
            base.InitializeDictionary(context);
            heam().SetChild(StringDecoder2.GetString(1581196324), new PathReference(StringDecoder2.GetString(1581216402)));
            heam().SetChild(StringDecoder2.GetString(1580565794), new NumericValue4(4));
            DictionaryNode characteristics = new DictionaryNode(context);
            characteristics.AddChild(StringDecoder2.GetString(1580566002), new PathReference(StringDecoder2.GetString(1580566002)));
            characteristics.AddChild(StringDecoder2.GetString(1580565906), new NumericValue4(1));
            heam().SetChild(StringDecoder2.GetString(1581216291), characteristics);
            DictionaryNode appearance = new DictionaryNode(context);
            JsonArrayNode items = new JsonArrayNode(context);
            appearance.AddChild(StringDecoder2.GetString(1581218762), items);
            items.Add(new NumericValue4(1));
            // An existing "AP" entry is kept, so only a field without appearances gets the new
            // dictionary.
            if (!heam().ContainsKey("AP"))
            {
                heam().SetChild("AP", appearance);
            }
            INamedValueMap opt = new DictionaryNode((DocumentContext)heal());
            // "Opt" is always replaced with an empty dictionary, unlike "AP", "V" and "AS", which
            // are kept when already present.
            heam().SetChild("Opt", opt);
            // A new checkbox starts unchecked: "V" and "AS" default to "Off" only when missing.
            if (!heam().ContainsKey("V"))
            {
                heam().SetChild("V", new PathReference("Off"));
            }
            if (!heam().ContainsKey("AS"))
            {
                heam().SetChild("AS", new PathReference("Off"));
            }
            // Four appearance entries are made: two off appearances under fixed keys and two on
            // appearances whose keys end in the current on-state name from OnStateName.
            States[StringDecoder2.GetString(1581039043)] = CreateAppearanceXFormForState(false, this);
            States[string.Format("{0}.{1}", StringDecoder2.GetString(1580717241), OnStateName())] = CreateAppearanceXFormForState(true, this);
            States[StringDecoder2.GetString(1581039063)] = CreateAppearanceXFormForState(false, this);
            States[string.Format("{0}.{1}", StringDecoder2.GetString(1580565994), OnStateName())] = CreateAppearanceXFormForState(true, this);
        }

        internal override void UpdateAppearance(DraneZo.Annotations.Annotation wa)
        {
            // The field itself always uses OnStateName; other widgets may override it from their
            // own "Opt" data below.
            string value = OnStateName();

            if (!ReferenceEquals(wa, this))
            {
                INamedValueMap opt = null;
                INamedValueMap optComms = wa.heam()["Opt"].__na9da9eac0c02df734c1add76();
                // One of two sub-dictionaries of the widget's "Opt" is used, the first one checked
                // taking priority.
                if (optComms.ContainsKey(StringDecoder2.GetString(1580717241)))
                    opt = optComms[StringDecoder2.GetString(1580717241)].__na9da9eac0c02df734c1add76();
                else if (optComms.ContainsKey(StringDecoder2.GetString(1580565994)))
                    opt = optComms[StringDecoder2.GetString(1580565994)].__na9da9eac0c02df734c1add76();
                if (opt != null)
                {
                    // The loop does not break, so the last key other than "Off" becomes the
                    // on-state name; with keys {"Off", "A"} the name is "A".
                    foreach (string s in opt.Keys())
                    {
                        if (s != "Off")
                        {
                            value = s;
                        }
                    }
                }
            }

            // Mirrors the four entries of InitializeDictionary but writes them into this widget's
            // appearances, sized from the widget rather than the field.
            wa.Appearance[StringDecoder2.GetString(1581039043)] = CreateAppearanceXFormForState(false, wa);
            wa.Appearance[string.Format("{0}.{1}", StringDecoder2.GetString(1580717241), value)] = CreateAppearanceXFormForState(true, wa);
            wa.Appearance[StringDecoder2.GetString(1581039063)] = CreateAppearanceXFormForState(false, wa);
            wa.Appearance[string.Format("{0}.{1}", StringDecoder2.GetString(1580565994), value)] = CreateAppearanceXFormForState(true, wa);
        }

        private XForm CreateAppearanceXFormForState(bool state, DraneZo.Annotations.Annotation widget)
        {
            XForm formObj = XForm.hmsv((DocumentContext)heal());
            // The bounding box starts at the origin and matches the widget's rotated size, so
            // drawing coordinates are local to the widget.
            formObj.BBox = new Rectangle(0, 0, widget.RotatedRect.Width, widget.RotatedRect.Height, true);
            formObj.Matrix = Matrix.Rotation(Matrix.GetAngle(Characteristics.Rotate));
            formObj.GetResources().Fonts.hlff(DefaultFont, StringDecoder2.GetString(1580665056));

            // Document.hfnr and Document.hfns are paired with try/finally so hfns still runs when
            // building the operators throws.
            Document.hfnr();
            try
            {
                formObj.Contents.Add((ICollection<Operator>)BuildAppearanceOperators(new AppearanceStateKey(state), widget));
            }
            finally
            {
                Document.hfns();
            }
            return formObj;
        }

        internal override bool IsSelectable()
        {
            // Selectability is decided entirely by heap.
            return heap();
        }

        internal override List<Operator> BuildAppearanceOperators(AppearanceStateKey state, DraneZo.Annotations.Annotation widget)
        {
            List<Operator> res;
            var rect = widget.RotatedRect;
            double borderWidth = 0;
            if (Border != null)
            {
                borderWidth = Border.Width;
            }

            // The symbol size is the shorter side minus the border on both sides. For a 20 by 14
            // rectangle with border 1, fullSize is 12, and the origin below is ((20 - 8) / 2, (14
            // - 8) / 2) = (6, 3).
            double fullSize = Math.Min(rect.Height, rect.Width) - borderWidth * 2;
            // Dividing by 1.5 centres a box about two thirds of the font size wide, not the full
            // font size.
            double originXStates = (rect.Width - fullSize / 1.5) / 2;
            double originYStates = (rect.Height - fullSize / 1.5) / 2;

            // Base operators from __nfbe9797cdae63874f078b31e come first; the symbol is drawn
            // after them inside GSave/GRestore so its color and text settings do not leak out.
            res = __nfbe9797cdae63874f078b31e(state, widget);

            res.Add(new GSave());

            // Black is used unless the field has a color.
            System.Drawing.Color value = System.Drawing.Color.Black;
            if (this.Color != null)
            {
                value = this.Color.ToRgb();
            }

            // Only the on appearance draws a mark; the off appearance keeps just the base
            // operators and the empty save/restore pair.
            if (state.hebn)
            {
                // Cross is drawn as two stroked diagonals inset 2 units from each corner, not as a
                // font glyph.
                if (GetWidgetStyle(widget) == BoxStyle.Cross)
                {
                    res.Add(new SetRGBColorStroke(value));
                    res.Add(new MoveTo(2, 2));
                    res.Add(new LineTo(widget.RotatedRect.Width - 2, widget.RotatedRect.Height - 2));
                    res.Add(new Stroke());
                    res.Add(new MoveTo(widget.RotatedRect.Width - 2, 2));
                    res.Add(new LineTo(2, widget.RotatedRect.Height - 2));
                    res.Add(new Stroke());
                }
                else
                {
                    // display specific character
                    res.Add(new SetRGBColor(value));
                    res.Add(new BT());
                    res.Add(new MoveTextPosition(originXStates, originYStates));
                    res.Add(new SelectFont(DefaultFont, fullSize));
                    string characterState = GetWidgetDAStyle(widget);
                    // A missing or empty "DA" value falls back to "4", the Check code, so
                    // Substring(0, 1) below always has a character to take.
                    if (characterState == null || characterState == string.Empty)
                    {
                        characterState = "4";
                    }
                    // Only the first character is shown, so a longer "DA" string still draws a
                    // single glyph.
                    characterState = characterState.Substring(0, 1);
                    res.Add(new ShowText(characterState));
                    res.Add(new ET());
                }
            }

            res.Add(new GRestore());

            return res;
        }

        private bool SetActiveStates(DraneZo.Annotations.Annotation widget, string activeState, bool isTopField)
        {
            bool result = false;
            // check widget state
            if (widget.States != null)
            {
                string widgetState = "Off";
                foreach (string s in widget.States.Keys)
                {
                    // A key matches when the first occurrence of the state ends exactly at the
                    // key's end: "N.Yes" matches "Yes" because 2 + 3 = 5, the key's length. A
                    // non-matching widget gets "AS" set to "Off".
                    int i = s.IndexOf(activeState);
                    if (i != -1 && (s.Length == i + activeState.Length))
                    {
                        widgetState = activeState;
                        result = true;
                    }
                }
                // "AS" is written whenever the widget has states, whether or not one matched.
                widget.heam().AddChild("AS", new PathReference(widgetState));
            }
            // check widgets in kids
            if ((widget is Field) && (widget as Field).Count > 0)
            {
                // For a widget with kids, its own match is discarded and the result is true only
                // if some descendant matched.
                result = false;
                foreach (DraneZo.Annotations.Annotation child in widget as Field)
                {
                    if (SetActiveStates(child, activeState, false))
                    {
                        result = true;
                    }
                }
            }
            // set default
            if (activeState == "Off")
            {
                result = true;
            }
            return result;
        }

        #endregion Private Methods

        #region Public Properties

        /// <summary>
        /// Returns or sets the value of field. Value - text, that indicate on state checked/unchecked
        /// </summary>
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Without a dictionary from heal, the value goes to hhqp and none of the steps
                // below run.
                if (this.heal() == null)
                {
                    hhqp(value);
                    return;
                }
                // A null value removes "V" and leaves widget states and XFA data untouched.
                if (value == null)
                {
                    if (heam().ContainsKey("V"))
                    {
                        heam().RemoveChild("V");
                    }
                    return;
                }

                heam().AddChild("V", new PathReference(value));
                // After "V", each widget's "AS" is set to the matching state or "Off" through the
                // tree walk.
                SetActiveStates(this, value, true);

                if ((hdzv != null) && (hdzv.Form.Type == FormType.Static))
                {
                    // For static forms the XFA entry is rewritten only when IsEqualTo reports a
                    // difference, and the written value goes through GetConformXFAValue.
                    if (!this.IsEqualTo(hdzv.Form.XFA[this.FullName]))
                        hdzv.Form.XFA[this.FullName] = GetConformXFAValue(value);
                }
            }
        }

        /// <summary>
        /// Gets the ZapfDingbats character for the <see cref="BoxStyle"/>.
        /// </summary>
        /// <param name="style"></param>
        /// <returns></returns>
        internal static string StyleToSymbol(BoxStyle style)
        {
            // Codes match SymbolToStyle and WriteStyleToForm, so converting a known style to a
            // symbol and back gives the same style.
            switch (style)
            {
                case BoxStyle.Check: return "4";
                case BoxStyle.Cross: return "8";
                case BoxStyle.Diamond: return "u";
                case BoxStyle.Star: return "H";
                case BoxStyle.Square: return "n";
                case BoxStyle.Circle: return "l";
                default: return StringDecoder2.GetString(1580706615);
            }
        }

        /// <summary>
        /// Gets BoxStyle from DA attr <see cref="BoxStyle"/>.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        internal static BoxStyle SymbolToStyle(string text)
        {
            // Null, empty and unknown symbols all give Check; only the first character counts, so
            // "4 0 Tf" still gives Check.
            if (text == null || text.Length == 0)
            {
                return BoxStyle.Check;
            }
            switch (text[0])
            {
                case '4': return BoxStyle.Check;
                case '8': return BoxStyle.Cross;
                case 'u': return BoxStyle.Diamond;
                case 'H': return BoxStyle.Star;
                case 'n': return BoxStyle.Square;
                case 'l': return BoxStyle.Circle;
                default: return BoxStyle.Check;
            }
        }

        #endregion Public Properties

        /// <summary>
        /// Creates new <see cref="Field" /> identical to the clone subject and returns it.
        /// </summary>
        /// <returns>New cloned <see cref="CheckboxField"/> object.</returns>
        public override object Clone()
        {
            // The clone shares the same document and copies only Name, Width and Height; states,
            // value, style and widgets are not copied.
            var result = new CheckboxField(hdzv);
            result.Name = this.Name;
            result.Width = this.Width;
            result.Height = this.Height;
            return result;
        }

        private static string GetDisplayStateValue(INamedValueMap opt)
        {
            // Returns the first key that is not "Off", or "Yes" when the map has no such key.
            string value = "Yes";
            foreach (string s in opt.Keys())
            {
                if (s != "Off")
                {
                    value = s;
                    break;
                }
            }
            return value;
        }

        /// <summary>
        /// Gets or sets export value for checkbox
        /// </summary>
        public string ExportValue
        {
            get
            {
                string exportValue = "Yes";
                // Reads one fixed sub-dictionary under "Opt" and takes its first non-"Off" key;
                // without that map the export value is "Yes".
                IStreamObject opt = heam().GetNodeByPath(new string[] { "Opt", StringDecoder2.GetString(1580565994) });
                if (opt.__na9da9eac0c02df734c1add76() != null)
                    exportValue = GetDisplayStateValue(opt.__na9da9eac0c02df734c1add76());
                return exportValue;
            }
            set
            {
                SetExportValue(this, value);
            }
        }

        private static void SetExportValue(WidgetAnnotation wa, string value)
        {
            // A widget with no usable "Opt" dictionary is left unchanged.
            if (!wa.heam().ContainsKey("Opt"))
                return;
            INamedValueMap opt = wa.heam()["Opt"].__na9da9eac0c02df734c1add76();
            if (opt == null)
                return;
            foreach (string s in opt.Keys())
            {
                INamedValueMap child = opt[s].__na9da9eac0c02df734c1add76();
                if (child == null)
                    continue;
                string childValue = GetDisplayStateValue(child);
                // Finding a sub-dictionary that already uses the requested name stops the whole
                // method, so entries after it are not processed.
                if (childValue == value)
                    return;
                // The on-state entry is renamed by adding the same object under the new key and
                // then removing the old key; "Off" is never renamed.
                if (child.ContainsKey(childValue))
                {
                    IStreamObject val = child[childValue];
                    child.AddChild(value, val);
                    child.RemoveChild(childValue);
                }
                // A widget that was showing the old on state is moved to the new name, so with
                // keys {"Off", "Yes"}, "AS" "Yes" and value "A", both the key and "AS" become "A".
                if (wa.heam().ContainsKey("AS")
                    && wa.heam()["AS"].GetYuv() != null
                    && wa.heam()["AS"].GetYuv().GetKey() == childValue)
                    wa.heam().AddChild("AS", new PathReference(value));
            }
        }

        /// <summary>
        /// Add an option to checkbox field
        /// </summary>
        /// <param name="optionName">The option name to add</param>
        public void AddOption(string optionName)
        {
            // The new option goes below the lowest existing box: with the field at LLY 500 and a
            // widget at 480, the new rectangle spans 464 to 480 in height, with the field's
            // horizontal extent.
            double lly = Rect.LLY;
            foreach (WidgetAnnotation wa in this)
                if (wa.Rect.LLY <= lly)
                    lly = wa.Rect.LLY;
            AddOptionOnPage(optionName, heau(), new Rectangle(Rect.LLX, lly - 16, Rect.URX, lly, true));
        }

        /// <summary>
        /// Add an option to checkbox field.
        /// </summary>
        /// <param name="optionName">The option name to add</param>
        /// <param name="rect">The rectangle to set for option</param>
        public void AddOption(string optionName, Rectangle rect)
        {
            AddOptionOnPage(optionName, heau(), rect);
        }

        /// <summary>
        /// Add an option to checkbox field
        /// </summary>
        /// <param name="optionName">The option name to add</param>
        /// <param name="page">The page number to set for option</param>
        /// <param name="rect">The rectangle to set for option</param>
        public void AddOption(string optionName, int page, Rectangle rect)
        {
            // The page is taken from the document's page collection by the given number, then
            // shared code adds the option.
            Page p = hdzv.Pages[page];
            AddOptionOnPage(optionName, p, rect);
        }

        internal void AddOptionOnPage(string optionName, Page page, Rectangle rect)
        {
            // hhqy runs before hhqz creates the option's entry from the rectangle; the page
            // reference is then stored under "P" and a widget for it is added to the page's
            // annotations.
            hhqy();
            IChannelState opt = hhqz(rect);
            opt.__na9da9eac0c02df734c1add76().AddChild("P", page.hjxy);
            page.Annotations.Add(new WidgetAnnotation(opt, hdzv));

            // The field's own widget for the new entry is found by comparing
            // __n36ed031f86baed71a7a0b0b7 values; it gets the option name as its on state and
            // fresh appearances.
            foreach (WidgetAnnotation widget in this)
                if (widget.heal().__n36ed031f86baed71a7a0b0b7() == opt.__n36ed031f86baed71a7a0b0b7())
                {
                    SetExportValue(widget, optionName);
                    UpdateAppearance(widget);
                    break;
                }

            // Widget states changed, so the cached state lists are cleared and AllowedStates is
            // rebuilt on the next read.
            ResetCache();
        }

        internal bool IsRadio()
        {
            // Treated as a radio field only when the dictionary lacks "FT" but has "Kids"; a null
            // dictionary gives false.
            if (heam() != null && !heam().ContainsKey("FT") && heam().ContainsKey("Kids"))
            {
                return true;
            }

            return false;
        }

        internal override FieldExportData ToFieldData(out FieldSerializationResult status, ExportFieldsOptions exportFieldsOptions)
        {
            FieldExportData fieldSettings = base.ToFieldData(out status, exportFieldsOptions);
            fieldSettings.FieldType = FieldType.Checkbox;

            // A missing rectangle is reported as an error but export still continues with the
            // remaining data.
            if (fieldSettings.Rectangle == null)
            {
                status.ReportStatus(FieldSerializationStatus.Error, "The checkbox has no rectangle");
            }

            if (heam().ContainsKey("V"))
            {
                // Radio-style fields export only "Yes" or "Off" from Checked; other checkboxes
                // export the raw Value, which may be a custom state name.
                if (IsRadio())
                {
                    fieldSettings.Value = this.Checked ? "Yes" : "Off";
                }
                else
                {
                    fieldSettings.Value = this.Value;
                }
            }

            if (ReadCaption() != null)
            {
                fieldSettings.Characteristics.NormalCaption = ReadCaption();
            }

            // ActiveState is exported only when "AS" exists, and then it uses the combined field
            // and widget value.
            if (heam().ContainsKey("AS"))
            {
                fieldSettings.ActiveState = this.ActiveState;
            }

            return fieldSettings;
        }

        internal override FieldSerializationResult ImportFieldData(FieldExportData fieldSettings, ImportFieldsOptions importFieldsOptions)
        {
            // Check for editing fileds without rectangle
            FieldSerializationResult fieldSerializationResult = base.ImportFieldData(fieldSettings, importFieldsOptions);

            // As in export, a missing rectangle is reported while the import carries on.
            if (fieldSettings.Rectangle == null)
            {
                fieldSerializationResult.ReportStatus(FieldSerializationStatus.Error, "The image has no rectangle");
            }

            if (fieldSettings.Value != null)
            {
                // Values are trimmed; for radio-style fields only the exact text "Yes" checks the
                // box and anything else unchecks it.
                if (IsRadio())
                {
                    this.Checked = fieldSettings.Value.Trim() == "Yes";
                }
                else
                {
                    this.Value = fieldSettings.Value.Trim();
                }
            }

            if (fieldSettings.Characteristics != null && fieldSettings.Characteristics.NormalCaption != null)
            {
                WriteCaption(fieldSettings.Characteristics.NormalCaption);
            }

            // ActiveState is applied after Value, so an explicit imported state overrides the one
            // Value set.
            if (fieldSettings.ActiveState != null)
            {
                this.ActiveState = fieldSettings.ActiveState;
            }

            // hebi runs last, after value, caption and state are applied, and receives the shared
            // result object.
            hebi(fieldSettings, importFieldsOptions, fieldSerializationResult);

            return fieldSerializationResult;
        }
    }
}
