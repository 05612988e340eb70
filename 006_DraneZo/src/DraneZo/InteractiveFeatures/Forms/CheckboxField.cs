/*
 * Models a checkbox form field. It stores the check glyph character in the MK/CA entry, draws on
 * and off appearance forms in ZapfDingbats, and keeps the V, AS and XFA values in step.
 * AllowedStates collects state names from the field's own appearance keys or, failing that, from
 * its child annotations, and GetOnState/GetOffState choose the on and off names from that list.
 * Checked, ActiveState and Value write V and walk the annotation tree through UpdateActiveState to
 * set each widget's AS. ReadBoxStyle and WriteBoxStyle map the same six glyph characters to and
 * from BoxStyle inside an existing form.
 */
namespace DraneZo.InteractiveFeatures.Forms {
    public sealed class CheckboxField : Field {
        /// <summary>
        /// Cache of distinct state names, built on the first read of AllowedStates. That getter
        /// never rebuilds it afterwards.
        /// </summary>
        private System.Collections.ArrayList allowedStates;

        /// <summary>
        /// Scans the form's ShowText operators in content order and returns the style for the first
        /// one whose text starts with one of the six known characters. If the form is null, or no
        /// operator matches, defaultStyle is returned.
        /// </summary>
        internal static BoxStyle ReadBoxStyle(XForm form, BoxStyle defaultStyle) {
            if (form != null) {
                OperatorSelector selector = new OperatorSelector(new Operator.ShowText());
                form.Contents.Accept(selector);
                foreach (Operator.ShowText showText in selector.Selected) {
                    switch (showText.Text[0]) {
                        case '4':
                            return BoxStyle.Check;
                        case '8':
                            return BoxStyle.Cross;
                        case 'H':
                            return BoxStyle.Star;
                        case 'l':
                            return BoxStyle.Circle;
                        case 'n':
                            return BoxStyle.Square;
                        case 'u':
                            return BoxStyle.Diamond;
                    }
                }
            }
            return defaultStyle;
        }

        /// <summary>
        /// Rewrites the glyph only when the form has exactly one ShowText operator. With zero or
        /// several, the form is left unchanged.
        /// </summary>
        internal static void WriteBoxStyle(XForm form, BoxStyle style) {
            if (form != null) {
                OperatorSelector selector = new OperatorSelector(new Operator.ShowText());
                form.Contents.Accept(selector);
                if (selector.Selected.Count == 1) {
                    Operator.ShowText showText = selector.Selected[0] as Operator.ShowText;
                    string character;
                    switch (style) {
                        case BoxStyle.Circle:
                            character = "l";
                            break;
                        case BoxStyle.Check:
                            character = "4";
                            break;
                        case BoxStyle.Cross:
                            character = "8";
                            break;
                        case BoxStyle.Diamond:
                            character = "u";
                            break;
                        case BoxStyle.Square:
                            character = "n";
                            break;
                        case BoxStyle.Star:
                            character = "H";
                            break;
                        // A style outside the six known ones leaves the form untouched, whereas
                        // GetCharacterFromStyle maps it to a space.
                        default:
                            return;
                    }
                    // The new operator reuses the old operator's Index, so Replace can place the
                    // new character where the old one was.
                    form.Contents.Replace(new Operator[] { new Operator.ShowText(showText.Index, character) });
                }
            }
        }

        /// <summary>
        /// Turns an appearance key into a bare state name by keeping the last dot-separated
        /// segment. For example, "N.Yes" gives "Yes" and "D.Off" gives "Off". A key that fails the
        /// smethod_28 check is returned unchanged.
        /// </summary>
        private string GetStateName(string key) {
            string name = key;
            if (SectionStreams.StringUtils.smethod_28(name, ".")) {
                string[] parts = name.Split(new char[] { '.' });
                name = parts[parts.Length - 1];
            }
            return name;
        }

        public System.Collections.ArrayList AllowedStates {
            get {
                if (allowedStates == null) {
                    // The Hashtable is used as a set, so a name found under both "D." and "N."
                    // keys, or on several children, is listed only once. Its order is the
                    // hashtable's key order.
                    System.Collections.Hashtable names = new System.Collections.Hashtable();
                    allowedStates = new System.Collections.ArrayList();
                    if (States != null) {
                        foreach (string key in States.Keys) {
                            names[GetStateName(key)] = 1;
                        }
                    } else if (Count > 0) {
                        foreach (DraneZo.InteractiveFeatures.Annotations.Annotation child in this) {
                            if (child.States != null) {
                                foreach (string key in child.States.Keys) {
                                    names[GetStateName(key)] = 1;
                                }
                            }
                        }
                    }
                    foreach (string name in names.Keys) {
                        allowedStates.Add(name);
                    }
                }
                return allowedStates;
            }
        }

        /// <summary>
        /// Prefers the name "Yes". Otherwise it takes the last allowed name that is neither "Off"
        /// nor "No". For example, ["Off", "On"] gives "On". An empty list, or one holding only off
        /// names, falls back to "Yes".
        /// </summary>
        internal string GetOnState() {
            string onState = null;
            foreach (string state in AllowedStates) {
                if (state == "Yes") {
                    onState = state;
                }
            }
            if (onState == null) {
                foreach (string state in AllowedStates) {
                    if (state != "Off" && state != "No") {
                        onState = state;
                    }
                }
            }
            if (onState == null) {
                onState = "Yes";
            }
            return onState;
        }

        /// <summary>
        /// Returns "No" when that name is among the allowed states, and "Off" in every other case.
        /// </summary>
        internal string GetOffState() {
            string offState = "Off";
            foreach (string state in AllowedStates) {
                if (state == "No") {
                    offState = state;
                }
            }
            return offState;
        }

        public BoxStyle Style {
            get {
                // Reads only the field's own MK/CA. A missing or unknown character reads as Check.
                return GetStyleFromCharacter(GetCheckCharacter());
            }
            set {
                // Writes CA on the field and, recursively, on every widget child before raising
                // the change notification.
                SetCheckCharacter(GetCharacterFromStyle(value));
                NotifyChanged();
            }
        }

        public override string ActiveState {
            get {
                // When there are children, the last child whose AS is not "Off" decides the state.
                // If every child is "Off", the field's own ActiveState is kept.
                string state = base.ActiveState;
                if (Count > 0) {
                    foreach (DraneZo.InteractiveFeatures.Annotations.Annotation child in this) {
                        if (child.ActiveState != "Off") {
                            state = child.ActiveState;
                        }
                    }
                }
                return state;
            }
            set {
                if (Count > 0) {
                    // Widgets whose appearance keys do not end in the given state are set to
                    // "Off".
                    UpdateActiveState(this, value, true);
                } else {
                    base.ActiveState = value;
                }
                Value = value;
            }
        }

        public bool Checked {
            get {
                return ActiveState == GetOnState();
            }
            set {
                // V is written before ActiveState, and both use the same on or off name, so
                // Checked compares equal afterwards.
                Value = value ? GetOnState() : GetOffState();
                ActiveState = value ? GetOnState() : GetOffState();
                // An off value is sent to the XFA data as "0", and any on name is sent unchanged.
                // The XFA entry is written only for static forms and only when it differs.
                string xfaValue = Value == "Off" ? "0" : Value;
                if (ownerDocument != null && ownerDocument.Form.Type == FormType.Static && ownerDocument.Form.XFA[FullName] != xfaValue) {
                    ownerDocument.Form.XFA[FullName] = xfaValue;
                }
            }
        }

        internal CheckboxField(PdfModel.IAnnotationDictionary annotationDictionary, Document document)
            : base(annotationDictionary, document) {
        }

        private string GetAppearanceCharacteristic(string key) {
            // Returns null when the dictionary has no MK entry or when MK is not a dictionary.
            if (GetEngineDictionary().imethod_47("MK")) {
                PdfModel.IPdfDictionary characteristics = GetEngineDictionary()["MK"] as PdfModel.IPdfDictionary;
                if (characteristics != null) {
                    return PdfConversion.PdfDictionaryHelper.smethod_0(characteristics, key);
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Creates an empty MK dictionary if one is missing, then stores the value as a PDF string
        /// under the key. When the annotation is a field, the same write is repeated down through
        /// every widget child.
        /// </summary>
        private static void SetAppearanceCharacteristic(
                                                        DraneZo.InteractiveFeatures.Annotations.Annotation annotation,
                                                        string key,
                                                        string value) {
            if (!annotation.GetEngineDictionary().imethod_47("MK")) {
                PdfModel.PdfDictionary characteristics = new PdfModel.PdfDictionary(annotation.GetEngineDictionary());
                annotation.GetEngineDictionary().imethod_50("MK", characteristics);
            }
            annotation.GetEngineDictionary()["MK"].imethod_18().imethod_46(key,
                                                                          new DorroNix.PdfString((PdfModel.IPdfContext) annotation.GetEngineDictionary(),
                                                                                                value));
            Field field = annotation as Field;
            if (field != null) {
                foreach (DraneZo.InteractiveFeatures.Annotations.WidgetAnnotation child in field) {
                    SetAppearanceCharacteristic(child, key, value);
                }
            }
        }

        private void SetCharacteristic(string key, string value) {
            SetAppearanceCharacteristic(this, key, value);
        }

        internal string GetCheckCharacter() {
            return GetAppearanceCharacteristic("CA");
        }

        internal void SetCheckCharacter(string character) {
            SetCharacteristic("CA", character);
        }

        private BoxStyle GetBoxStyle(DraneZo.InteractiveFeatures.Annotations.Annotation annotation) {
            return GetStyleFromCharacter(GetCheckCharacterOf(annotation));
        }

        /// <summary>
        /// Lookup order is a "CA" key on the annotation itself, then the annotation's MK/CA, then
        /// the field's own MK/CA.
        /// </summary>
        private string GetCheckCharacterOf(DraneZo.InteractiveFeatures.Annotations.Annotation annotation) {
            if (annotation.GetEngineDictionary().imethod_47("CA")) {
                return PdfConversion.PdfDictionaryHelper.smethod_0(annotation.GetEngineDictionary(), "CA");
            } else if (annotation.GetEngineDictionary().imethod_47("MK")) {
                PdfModel.IPdfDictionary characteristics = annotation.GetEngineDictionary()["MK"].imethod_18();
                if (characteristics.imethod_47("CA")) {
                    return PdfConversion.PdfDictionaryHelper.smethod_0(characteristics, "CA");
                }
            }
            return GetCheckCharacter();
        }

        public CheckboxField(Page page, Rectangle rect) : base(page, rect) {
        }

        public CheckboxField() {
        }

        /// <summary>
        /// Builds a new button field with type Btn, flags 4, a border style of S with width 1, and
        /// an MK holding a one-element BG array and an empty AP. Both V and AS start as "Off".
        /// </summary>
        protected override void Initialize(Page page) {
            base.Initialize(page);
            GetEngineDictionary().imethod_50("FT", new DorroNix.PdfName("Btn"));
            GetEngineDictionary().imethod_50("F", new DorroNix.PdfNumber(4d));
            PdfModel.PdfDictionary borderStyle = new PdfModel.PdfDictionary((PdfModel.IPdfContext) page.interface31_0);
            borderStyle.imethod_46("S", new DorroNix.PdfName("S"));
            borderStyle.imethod_46("W", new DorroNix.PdfNumber(1d));
            GetEngineDictionary().imethod_50("BS", borderStyle);
            PdfModel.PdfDictionary characteristics = new PdfModel.PdfDictionary((PdfModel.IPdfContext) page.interface31_0);
            PdfModel.PdfArray background = new PdfModel.PdfArray((PdfModel.IPdfContext) page.interface31_0);
            characteristics.imethod_46("BG", background);
            background.imethod_40(new DorroNix.PdfNumber(1d));
            GetEngineDictionary().imethod_50("MK", characteristics);
            PdfModel.IPdfDictionary appearance = new PdfModel.PdfDictionary((PdfModel.IPdfContext) GetEngineObject());
            GetEngineDictionary().imethod_50("AP", appearance);
            GetEngineDictionary().imethod_50("V", new DorroNix.PdfName("Off"));
            GetEngineDictionary().imethod_50("AS", new DorroNix.PdfName("Off"));
            // "D.Off" is added before GetOnState runs, so AllowedStates is first built from that
            // key alone. It holds only "Off", and GetOnState therefore names the on state "Yes".
            States["D.Off"] = CreateAppearance(false, this);
            States[string.Format("{0}.{1}", "D", GetOnState())] = CreateAppearance(true, this);
            States["N.Off"] = CreateAppearance(false, this);
            States[string.Format("{0}.{1}", "N", GetOnState())] = CreateAppearance(true, this);
        }

        /// <summary>
        /// Regenerates the four down/normal on/off appearances of one annotation. The field itself
        /// uses GetOnState. Any other annotation keeps the on name found in its existing AP/D
        /// dictionary (or AP/N if D is absent), taking the last key that is not "Off".
        /// </summary>
        internal override void OnChanged(DraneZo.InteractiveFeatures.Annotations.Annotation annotation) {
            string onState = GetOnState();
            if ((object) annotation != (object) this) {
                PdfModel.IPdfDictionary stateAppearances = null;
                PdfModel.IPdfDictionary appearance = annotation.GetEngineDictionary()["AP"].imethod_18();
                if (appearance.imethod_47("D")) {
                    stateAppearances = appearance["D"].imethod_18();
                } else if (appearance.imethod_47("N")) {
                    stateAppearances = appearance["N"].imethod_18();
                }
                if (stateAppearances != null) {
                    foreach (string state in stateAppearances.imethod_40()) {
                        if (state != "Off") {
                            onState = state;
                        }
                    }
                }
            }
            annotation.Appearance["D.Off"] = CreateAppearance(false, annotation);
            annotation.Appearance[string.Format("{0}.{1}", "D", onState)] = CreateAppearance(true, annotation);
            annotation.Appearance["N.Off"] = CreateAppearance(false, annotation);
            annotation.Appearance[string.Format("{0}.{1}", "N", onState)] = CreateAppearance(true, annotation);
        }

        /// <summary>
        /// The bounding box matches the annotation's rotated size, and the matrix applies the
        /// rotation from Characteristics.Rotate. The font is registered under fontResourceName so
        /// the glyph program can select it.
        /// </summary>
        private XForm CreateAppearance(bool isChecked, DraneZo.InteractiveFeatures.Annotations.Annotation annotation) {
            XForm form = XForm.smethod_0(GetEngineObject());
            form.BBox = new Rectangle(0d, 0d, annotation.RotatedRect.Width, annotation.RotatedRect.Height);
            form.Matrix = DraneZo.DOM.Matrix.Rotation(DraneZo.DOM.Matrix.GetAngle(Characteristics.Rotate));
            form.Resources.Fonts.method_3(fontResourceName, "ZapfDingbats");
            // smethod_7 and smethod_8 bracket building the program, and the finally block makes
            // smethod_8 run even when building throws.
            Document.smethod_7();
            try {
                form.Contents.Add(
                                  createAppearanceProgram(
                                                          new DraneZo.InteractiveFeatures.Annotations.Annotation.
                                                              AppearanceParameters(isChecked),
                                                          annotation));
            } finally {
                Document.smethod_8();
            }
            return form;
        }

        protected internal override System.Collections.IList createAppearanceProgram(
                                                                                     DraneZo.InteractiveFeatures.Annotations.
                                                                                         Annotation.AppearanceParameters
                                                                                         parameters,
                                                                                     DraneZo.InteractiveFeatures.Annotations.
                                                                                         Annotation annotation) {
            Rectangle rect = annotation.RotatedRect;
            double borderWidth = 0d;
            if (Border != null) {
                borderWidth = Border.Width;
            }
            // The glyph size is the shorter side minus both borders, and the glyph is centred
            // assuming it spans fontSize/1.5. For example, a 20x14 rect with border 1 gives
            // fontSize 12, x = (20 - 8) / 2 = 6 and y = (14 - 8) / 2 = 3.
            double fontSize = System.Math.Min(rect.Height, rect.Width) - borderWidth*2d;
            double x = (rect.Width - fontSize/1.5)/2d;
            double y = (rect.Height - fontSize/1.5)/2d;
            // The base program is drawn first, and the check mark is added inside a GSave/GRestore
            // pair so its colour does not leak out.
            System.Collections.IList program = base.createAppearanceProgram(parameters, annotation);
            program.Add(new Operator.GSave());
            System.Drawing.Color color = System.Drawing.Color.Black;
            if (this.Color != null) {
                color = this.Color.ToRgb();
            }
            // An unchecked appearance adds nothing beyond the base program and the empty
            // save/restore pair.
            if (parameters.isChecked) {
                // The Cross style is stroked as two diagonals inset 2 units from each corner
                // rather than drawn as a glyph.
                if (GetBoxStyle(annotation) == BoxStyle.Cross) {
                    program.Add(new Operator.SetRGBColorStroke(color));
                    program.Add(new Operator.MoveTo(2d, 2d));
                    program.Add(new Operator.LineTo(annotation.RotatedRect.Width - 2d, annotation.RotatedRect.Height - 2d));
                    program.Add(new Operator.Stroke());
                    program.Add(new Operator.MoveTo(annotation.RotatedRect.Width - 2d, 2d));
                    program.Add(new Operator.LineTo(2d, annotation.RotatedRect.Height - 2d));
                    program.Add(new Operator.Stroke());
                } else {
                    program.Add(new Operator.SetRGBColor(color));
                    program.Add(new Operator.BT());
                    program.Add(new Operator.MoveTextPosition(x, y));
                    program.Add(new Operator.SelectFont(fontResourceName, fontSize));
                    string character = GetCheckCharacterOf(annotation);
                    // A missing or empty check character falls back to "4", and only the first
                    // character is drawn.
                    if (character == null || character == "") {
                        character = "4";
                    }
                    character = character.Substring(0, 1);
                    program.Add(new Operator.ShowText(character));
                    program.Add(new Operator.ET());
                }
            }
            program.Add(new Operator.GRestore());
            return program;
        }

        /// <summary>
        /// Sets AS on the annotation to the state when one of its appearance keys ends with that
        /// name, and to "Off" otherwise. For a field with children, the result comes only from the
        /// children. "Off" always counts as found.
        /// </summary>
        private bool UpdateActiveState(
                                       DraneZo.InteractiveFeatures.Annotations.Annotation annotation,
                                       string state,
                                       bool isRoot) {
            bool found = false;
            if (annotation.States != null) {
                string newState = "Off";
                foreach (string key in annotation.States.Keys) {
                    int position = key.IndexOf(state);
                    // The first occurrence of the state must end exactly at the end of the key.
                    // For example, key "N.Yes" with state "Yes" gives position 2, and 2 + 3 = 5
                    // equals the key length.
                    if (position != -1 && key.Length == position + state.Length) {
                        newState = state;
                        found = true;
                        break;
                    }
                }
                annotation.GetEngineDictionary().imethod_46("AS", new DorroNix.PdfName(newState));
            }
            Field field = annotation as Field;
            if (field != null && field.Count > 0) {
                found = false;
                foreach (DraneZo.InteractiveFeatures.Annotations.Annotation child in field) {
                    if (UpdateActiveState(child, state, false)) {
                        found = true;
                    }
                }
            }
            if (state == "Off") {
                found = true;
            }
            return found;
        }

        public override string Value {
            get {
                return base.Value;
            }
            set {
                // Before the engine object exists, the value is only stored through setValue.
                if (GetEngineObject() == null) {
                    setValue(value);
                } else if (value == null) {
                    if (GetEngineDictionary().imethod_47("V")) {
                        GetEngineDictionary().imethod_51("V");
                    }
                } else {
                    // A non-null value is written as a PDF name and pushed to every widget's AS.
                    // For a static form, it is also copied into the XFA data when IsEqualTo
                    // reports a difference.
                    GetEngineDictionary().imethod_46("V", new DorroNix.PdfName(value));
                    UpdateActiveState(this, value, true);
                    if (ownerDocument != null && ownerDocument.Form.Type == FormType.Static &&
                        !IsEqualTo(ownerDocument.Form.XFA[FullName])) {
                        ownerDocument.Form.XFA[FullName] = GetConformXFAValue(value);
                    }
                }
            }
        }

        /// <summary>
        /// The inverse of GetStyleFromCharacter, using the same six characters. Any other style
        /// maps to a space, which GetStyleFromCharacter reads back as Check.
        /// </summary>
        private string GetCharacterFromStyle(BoxStyle style) {
            switch (style) {
                default:
                    return " ";
                case BoxStyle.Circle:
                    return "l";
                case BoxStyle.Check:
                    return "4";
                case BoxStyle.Cross:
                    return "8";
                case BoxStyle.Diamond:
                    return "u";
                case BoxStyle.Square:
                    return "n";
                case BoxStyle.Star:
                    return "H";
            }
        }

        /// <summary>
        /// Only the first character is examined. Null, empty or unknown characters all give Check.
        /// </summary>
        private BoxStyle GetStyleFromCharacter(string character) {
            if (character != null && character.Length > 0) {
                switch (character[0]) {
                    case '8':
                        return BoxStyle.Cross;
                    case '4':
                        return BoxStyle.Check;
                    case 'u':
                        return BoxStyle.Diamond;
                    case 'l':
                        return BoxStyle.Circle;
                    case 'n':
                        return BoxStyle.Square;
                    case 'H':
                        return BoxStyle.Star;
                }
            }
            return BoxStyle.Check;
        }

        /// <summary>
        /// The resource name under which ZapfDingbats is registered in each appearance form and
        /// then selected when the glyph is drawn.
        /// </summary>
        private static string fontResourceName = "ZaDb";
    }
}
