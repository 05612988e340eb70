/*
 * Handles a checkbox field's glyph style, its on and off state names, and the appearance forms for
 * the field and its kid widgets. A style is stored as a string whose first character maps to a
 * BoxStyle through GetStyleFromValue, and GetValueForStyle maps it back. AllowedStates collects
 * state names from the field's own States or, when those are absent, from its kids. GetOnStateName
 * and GetOffStateName choose among those names. Checked, ActiveState and Value write the chosen
 * state and push it down the kid tree through UpdateKidsState. WriteAnnotationData and
 * OnDocumentPopulated fill the appearance dictionaries with forms from PrepareForm, which draws
 * them through BuildAppearanceOperators.
 */
namespace DraneZo.Forms
{
    public partial class CheckboxField : Field
    {
        /// <summary>
        /// Runs the parameterless constructor first, then keeps the document in the field and also
        /// passes it to SetDocumentInternal.
        /// </summary>
        public CheckboxField(Document doc) : this()
        {
            document = doc;
            SetDocumentInternal(doc);
        }
        /// <summary>
        /// Resolves the font resource name once for the type, so PrepareForm registers the same
        /// name that BuildAppearanceOperators selects.
        /// </summary>
        static CheckboxField()
        {
            symbolFont = StringTable.Get(-320594051);
        }
        /// <summary>
        /// Only the first character of the first ShowText operator is examined, because the loop
        /// body either returns or throws on its first pass. A null form, or contents with no
        /// ShowText, yields defaultValue.
        /// </summary>
        internal static BoxStyle GetStyleFromContents(XForm xform, BoxStyle defaultValue)
        {
            if (xform != null)
            {
                // The selector visits the contents and collects every operator of the ShowText
                // type.
                OperatorSelector selector = new OperatorSelector(new Operators.ShowText());
                xform.Contents.Accept(selector);
                foreach (Operators.ShowText text in selector.Selected)
                {
                    char ch = text.Text[0];
                    switch (ch)
                    {
                        case '4':
                            return BoxStyle.Check;
                        case '8':
                            return BoxStyle.Cross;
                        case 'H':
                            return BoxStyle.Star;
                        case 'n':
                            return BoxStyle.Square;
                        case 'l':
                            return BoxStyle.Circle;
                        case 'u':
                            return BoxStyle.Diamond;
                    }
                    
                    // A leading character outside the six mapped ones raises an exception and does
                    // not fall back to defaultValue.
                    throw new System.ArgumentException(StringTable.Get(-320594174));
                }
                return defaultValue;
            }
            else
            {
                return defaultValue;
            }
        }
        /// <summary>
        /// Acts only on a non-null form whose contents hold exactly one ShowText operator;
        /// otherwise nothing changes. The new ShowText keeps the old operator's Index and is passed
        /// to Replace as a one-element array.
        /// </summary>
        internal static void SetStyleInContents(XForm xform, BoxStyle style)
        {
            if (xform != null)
            {
                OperatorSelector selector = new OperatorSelector(new Operators.ShowText());
                xform.Contents.Accept(selector);
                if (selector.Selected.Count == 1)
                {
                    Operators.ShowText showText = selector.Selected[0] as Operators.ShowText;
                    switch (style)
                    {
                        case BoxStyle.Check:
                            xform.Contents.Replace(new Operator[] { new Operators.ShowText(showText.Index, StringTable.Get(-319832912)) });
                            break;
                        case BoxStyle.Cross:
                            xform.Contents.Replace(new Operator[] { new Operators.ShowText(showText.Index, StringTable.Get(-319859330)) });
                            break;
                        case BoxStyle.Diamond:
                            xform.Contents.Replace(new Operator[] { new Operators.ShowText(showText.Index, StringTable.Get(-319919777)) });
                            break;
                        case BoxStyle.Star:
                            xform.Contents.Replace(new Operator[] { new Operators.ShowText(showText.Index, StringTable.Get(-319926081)) });
                            break;
                        case BoxStyle.Square:
                            xform.Contents.Replace(new Operator[] { new Operators.ShowText(showText.Index, StringTable.Get(-319885297)) });
                            break;
                        case BoxStyle.Circle:
                            xform.Contents.Replace(new Operator[] { new Operators.ShowText(showText.Index, StringTable.Get(-319924931)) });
                            break;
                        default:
                            // A BoxStyle outside the six handled values throws and leaves the
                            // contents untouched.
                            throw new System.ArgumentException(StringTable.Get(-320594151));
                    }
                }
            }
        }
        /// <summary>
        /// When the name starts with the prefix, everything up to and including the first dot is
        /// dropped, so a matching 'a.b.c' becomes 'b.c'. Names without the prefix, or without a
        /// dot, are returned unchanged.
        /// </summary>
        private string StripStateName(string state)
        {
            string result = state;
            if (CacheRegistry.StartsWith(result, StringTable.Get(-319886737)))
            {
                int num = result.IndexOf('.');
                if (num >= 0)
                {
                    result = result.Substring(num + 1);
                }
            }
            return result;
        }
        /// <summary>
        /// Built once and cached in allowedStates; later changes to States or to the kids are not
        /// reflected. The field's own States take precedence, and the kids are read only when
        /// States is null. Names are deduplicated after stripping, and the order follows the
        /// dictionary's key enumeration.
        /// </summary>
        public System.Collections.Generic.List<string> AllowedStates
        {
            get
            {
                if (allowedStates == null)
                {
                    System.Collections.Generic.Dictionary<string, int> dictionary = new System.Collections.Generic.Dictionary<string, int>();
                    allowedStates = new System.Collections.Generic.List<string>();
                    if (States != null)
                    {
                        foreach (string text in States.Keys)
                        {
                            // Assigning through the indexer instead of Add keeps two raw names
                            // that strip to the same text from throwing.
                            dictionary[StripStateName(text)] = 1;
                        }
                    }
                    else if (Count > 0)
                    {
                        foreach (DraneZo.Annotations.Annotation annotation in this)
                        {
                            if (annotation.States != null)
                            {
                                foreach (string text2 in annotation.States.Keys)
                                {
                                    dictionary[StripStateName(text2)] = 1;
                                }
                            }
                        }
                    }
                    foreach (string item in dictionary.Keys)
                    {
                        allowedStates.Add(item);
                    }
                }
                return allowedStates;
            }
        }
        /// <summary>
        /// Uses one specific name if it appears among the allowed states. Failing that, it takes
        /// the last allowed name that is neither of two excluded names. With no candidate it falls
        /// back to the specific name. Neither loop breaks, so the last match wins.
        /// </summary>
        internal string GetOnStateName()
        {
            string stateName;
            string onStateKey = null;
            foreach (string item in AllowedStates)
            {
                stateName = item;
                if (stateName != StringTable.Get(-320258098))
                {
                    continue;
                }
                onStateKey = stateName;
            }
            if (onStateKey == null)
            {
                foreach (string item2 in AllowedStates)
                {
                    if (item2 != StringTable.Get(-320257688) && item2 != StringTable.Get(-320575349))
                    {
                        onStateKey = item2;
                    }
                }
            }
            if (onStateKey == null)
            {
                onStateKey = StringTable.Get(-320258098);
            }
            return onStateKey;
        }
        /// <summary>
        /// Starts from the default off name and switches to the alternative name only when that
        /// name is among the allowed states.
        /// </summary>
        internal string GetOffStateName()
        {
            string stateName;
            string offStateKey = StringTable.Get(-320257688);
            foreach (string item in AllowedStates)
            {
                stateName = item;
                if (stateName != StringTable.Get(-320575349))
                {
                    continue;
                }
                offStateKey = stateName;
            }
            return offStateKey;
        }
        /// <summary>
        /// The getter maps the first character of the stored style string and throws if that
        /// character is unmapped. The setter writes the mapped string and then refreshes the
        /// widgets.
        /// </summary>
        public BoxStyle Style
        {
            get
            {
                BoxStyle boxStyle = GetStyleFromValue(GetCurrentValue());
                return boxStyle;
            }
            set
            {
                SetCurrentValue(GetValueForStyle(value));
                RefreshWidgetValues();
            }
        }
        /// <summary>
        /// With kids, the getter reports the last kid whose state is not the off name, so a group
        /// whose kids are all off reports the base state. The setter also assigns Value, and when
        /// the field is on a page that again runs UpdateKidsState.
        /// </summary>
        public override string ActiveState
        {
            get
            {
                var state = base.ActiveState;
                if (Count > 0)
                {
                    foreach (Annotations.WidgetAnnotation a in this)
                    {
                        if (a.ActiveState != StringTable.Get(-320257688))
                        {
                            state = a.ActiveState;
                        }
                    }
                }
                return state;
            }
            set
            {
                if (Count > 0)
                {
                    UpdateKidsState(this, value, true);
                }
                else
                {
                    base.ActiveState = value;
                }
                Value = value;
            }
        }
        public bool Checked
        {
            get
            {
                // Compares names exactly, so a field whose on state is missing from AllowedStates
                // can still read as checked only if GetOnStateName falls back to the same name.
                return (ActiveState == GetOnStateName());
            }
            set
            {
                // Value is written before ActiveState. Both setters recompute the state names, so
                // AllowedStates must already be built or buildable.
                Value = (value == true) ? GetOnStateName() : GetOffStateName();
                ActiveState = (value == true) ? GetOnStateName() : GetOffStateName();
                // For static XFA forms, the off name is written as a different string. The entry
                // is written only when it differs from what is stored.
                var xfaValue = (Value == StringTable.Get(-320257688)) ? StringTable.Get(-319896977) : (Value);
                if (document != null && document.Form.Type == FormType.Static)
                {
                    if (document.Form.XFA[FullName] != xfaValue)
                    {
                        document.Form.XFA[FullName] = xfaValue;
                    }
                }
            }
        }
        /// <summary>
        /// Reads and writes the same key that GetKidCheckBoxStyle looks up first on each kid.
        /// </summary>
        internal string GetCurrentValue()
        {
            return GetActionValue(StringTable.Get(-319943394));
        }
        internal void SetCurrentValue(string value)
        {
            SetActionProperty(StringTable.Get(-319943394), value);
        }
        private BoxStyle GetKidBoxStyle(DraneZo.Annotations.Annotation kid)
        {
            BoxStyle boxStyle = GetStyleFromValue(GetKidCheckBoxStyle(kid));
            return boxStyle;
        }
        /// <summary>
        /// Lookup order: the kid's own entry, then the same key inside the kid's characteristics
        /// dictionary, and finally the field's current value.
        /// </summary>
        private string GetKidCheckBoxStyle(DraneZo.Annotations.Annotation kid)
        {
            if (kid.AnnotationData.ContainsKey(StringTable.Get(-319943394)))
            {
                return DataEntryReader.GetString(kid.AnnotationData, StringTable.Get(-319943394));
            }
            else if (kid.AnnotationData.ContainsKey(StringTable.Get(-320251893)))
            {
                PdfDictionary characteristics = kid.AnnotationData[StringTable.Get(-320251893)].ToDictionary();
                if (characteristics.ContainsKey(StringTable.Get(-319943394)))
                {
                    return DataEntryReader.GetString(characteristics, StringTable.Get(-319943394));
                }
            }
            return GetCurrentValue();
        }
        /// <summary>
        /// After the base entries, adds fixed flag, border-style and characteristics entries. The
        /// characteristics dictionary is added only when none exists, so existing characteristics
        /// survive. The two state entries default to the off name only when absent.
        /// </summary>
        internal override void WriteAnnotationData(FormContext data)
        {
            base.WriteAnnotationData(data);
            AnnotationData.Add(StringTable.Get(-320233618), new NameObject(StringTable.Get(-320257343)));
            AnnotationData.Add(StringTable.Get(-319926097), new PdfNumberValue(4));
            DictionaryValue bsDictionary = new DictionaryValue(data);
            bsDictionary.UpdateValue(StringTable.Get(-319925846), new NameObject(StringTable.Get(-319925846)));
            bsDictionary.UpdateValue(StringTable.Get(-319925979), new PdfNumberValue(1));
            AnnotationData.Add(StringTable.Get(-320257721), bsDictionary);
            DictionaryValue mkDictionary = new DictionaryValue(data);
            // The array is placed in the dictionary before its element is added; the dictionary
            // holds the array itself, so the later Add still shows up in it.
            AnnotationAction borderArr = new AnnotationAction(data);
            mkDictionary.UpdateValue(StringTable.Get(-320251886), borderArr);
            borderArr.Add(new PdfNumberValue(1));
            if (!AnnotationData.ContainsKey(StringTable.Get(-320251893)))
            {
                AnnotationData.Add(StringTable.Get(-320251893), mkDictionary);
            }
            PdfDictionary apDictionary = new DictionaryValue((FormContext)GetPage());
            AnnotationData.Add(StringTable.Get(-320258026), apDictionary);
            if (!AnnotationData.ContainsKey(StringTable.Get(-319925987)))
            {
                AnnotationData.Add(StringTable.Get(-319925987), new NameObject(StringTable.Get(-320257688)));
            }
            if (!AnnotationData.ContainsKey(StringTable.Get(-320257700)))
            {
                AnnotationData.Add(StringTable.Get(-320257700), new NameObject(StringTable.Get(-320257688)));
            }
            // Stores two off forms under fixed keys and two on forms under keys formatted from a
            // sub-dictionary name and the on-state name. OnDocumentPopulated uses the same key
            // pattern.
            States[StringTable.Get(-320594118)] = PrepareForm(false, this);
            States[string.Format(StringTable.Get(-319885315), StringTable.Get(-319913073), GetOnStateName())] = PrepareForm(true, this);
            States[StringTable.Get(-320597810)] = PrepareForm(false, this);
            States[string.Format(StringTable.Get(-319885315), StringTable.Get(-319926226), GetOnStateName())] = PrepareForm(true, this);
        }
        /// <summary>
        /// The field itself uses GetOnStateName. A kid uses the last non-off key in its existing
        /// appearance sub-dictionary, checking the first sub-dictionary name and then the second,
        /// so a kid keeps its own on name. The kid's appearance entry must exist, because the
        /// indexer is read directly.
        /// </summary>
        internal override void OnDocumentPopulated(DraneZo.Annotations.Annotation annotation)
        {
            string activeValue = GetOnStateName();
            if (annotation != this)
            {
                PdfDictionary parentNormalDictionary = null;
                PdfDictionary parentAppearanceDictionary = annotation.AnnotationData[StringTable.Get(-320258026)].ToDictionary();
                if (parentAppearanceDictionary.ContainsKey(StringTable.Get(-319913073)))
                {
                    parentNormalDictionary = parentAppearanceDictionary[StringTable.Get(-319913073)].ToDictionary();
                }
                else if (parentAppearanceDictionary.ContainsKey(StringTable.Get(-319926226)))
                {
                    parentNormalDictionary = parentAppearanceDictionary[StringTable.Get(-319926226)].ToDictionary();
                }
                if (parentNormalDictionary != null)
                {
                    foreach (string stateName in parentNormalDictionary.Keys)
                    {
                        if (stateName != StringTable.Get(-320257688))
                        {
                            activeValue = stateName;
                        }
                    }
                }
            }
            annotation.Appearance[StringTable.Get(-320594118)] = PrepareForm(false, annotation);
            annotation.Appearance[string.Format(StringTable.Get(-319885315), StringTable.Get(-319913073), activeValue)] = PrepareForm(true, annotation);
            annotation.Appearance[StringTable.Get(-320597810)] = PrepareForm(false, annotation);
            annotation.Appearance[string.Format(StringTable.Get(-319885315), StringTable.Get(-319926226), activeValue)] = PrepareForm(true, annotation);
        }
        /// <summary>
        /// Sizes the BBox to the annotation's rotated rectangle but takes the rotation from the
        /// field's own characteristics. The symbol font is registered before any content is built.
        /// The Force call sits in finally, so it runs even if building the operators throws.
        /// </summary>
        private XForm PrepareForm(bool isActive, DraneZo.Annotations.Annotation annotation)
        {
            XForm xform = DraneZo.XForm.NewXForm((FormContext)GetPage());            
            xform.BBox = new Rectangle(0, 0, annotation.RotatedRect.Width, annotation.RotatedRect.Height);
            xform.Matrix = Matrix.Rotation(Matrix.GetAngle(this.Characteristics.Rotate));
            xform.Resources.Fonts.Add(symbolFont, StringTable.Get(-319929479));

            Document.SuggestLibraryModeAsWriting();
            try
            {
                xform.Contents.Add(BuildAppearanceOperators(new Annotations.Annotation.AppearanceOptions(isActive), annotation));
            }
            finally
            {
                Document.ForceLibraryModeAsWriting();
            }

            return xform;
        }
        internal override bool IsRenderable()
        {
            return RequiresRenderAppearance();
        }
        /// <summary>
        /// The box side is min(width, height) minus twice the border width, and the glyph origin
        /// centres a square of side boxHeight / 1.5. For a 20x14 rect with border 1: boxHeight =
        /// 12, XPos = (20 - 8) / 2 = 6, YPos = (14 - 8) / 2 = 3. An inactive form gets only the
        /// GSave/GRestore pair after the matrix content.
        /// </summary>
        internal override System.Collections.Generic.List<Operator> BuildAppearanceOperators(DraneZo.Annotations.Annotation.AppearanceOptions r, DraneZo.Annotations.Annotation annotation)
        {
            System.Collections.Generic.List<Operator> contents = GenerateContentWithMatrix(r, annotation);
            Rectangle rect = annotation.RotatedRect;
            double borderWidth = 0;
            if (Border != null)
            {
                borderWidth = Border.Width;
            }
            double boxHeight = System.Math.Min(rect.Height, rect.Width) - borderWidth * 2;
            double XPos = (rect.Width - boxHeight / 1.5) / 2;
            double YPos = (rect.Height - boxHeight / 1.5) / 2;
            contents.Add(new Operators.GSave());
            // Black is used when the field has no color.
            System.Drawing.Color foreColor = System.Drawing.Color.Black;
            if (Color != null)
            {
                foreColor = Color.ToRgb();
            }
            if (r.IsActive)
            {
                // A cross is stroked as two diagonals inset 2 units from each corner instead of
                // drawn as a glyph.
                if (GetKidBoxStyle(annotation) == BoxStyle.Cross)
                {
                    contents.Add(new Operators.SetRGBColorStroke(foreColor));
                    contents.Add(new Operators.MoveTo(2, 2));
                    contents.Add(new Operators.LineTo(annotation.RotatedRect.Width - 2, annotation.RotatedRect.Height - 2));
                    contents.Add(new Operators.Stroke());
                    contents.Add(new Operators.MoveTo(annotation.RotatedRect.Width - 2, 2));
                    contents.Add(new Operators.LineTo(2, annotation.RotatedRect.Height - 2));
                    contents.Add(new Operators.Stroke());
                }
                else
                {
                    contents.Add(new Operators.SetRGBColor(foreColor));
                    contents.Add(new Operators.BT());
                    contents.Add(new Operators.MoveTextPosition(XPos, YPos));
                    // The font size equals boxHeight, so the glyph scales with the smaller side of
                    // the widget.
                    contents.Add(new Operators.SelectFont(symbolFont, boxHeight));
                    string character = GetKidCheckBoxStyle(annotation);
                    // An empty or missing style string falls back to the check value before the
                    // first character is taken.
                    if ((character == null) || (character == string.Empty))
                    {
                        character = StringTable.Get(-319832912);
                    }
                    character = character.Substring(0, 1);
                    contents.Add(new Operators.ShowText(character));
                    contents.Add(new Operators.ET());
                }
            }
            contents.Add(new Operators.GRestore());
            return contents;
        }
        /// <summary>
        /// Recurses through the kid tree. An annotation with States gets its state entry set to the
        /// given state when some key ends with it at the first occurrence of that state, for
        /// example key 'N.Yes' with state 'Yes' gives i = 2 and 2 + 3 = 5 = length. With no such
        /// key the entry is set to the off name. For a field with kids, the result is recomputed
        /// from the kids alone. Passing the off name always returns true.
        /// </summary>
        private bool UpdateKidsState(DraneZo.Annotations.Annotation annotation, string state, bool root)
        {
            bool updated = false;
            if (annotation.States != null)
            {
                string val = StringTable.Get(-320257688);
                foreach (string key in annotation.States.Keys)
                {
                    int i = key.IndexOf(state);
                    if (i != -1 && key.Length == i + state.Length)
                    {
                        val = state;
                        updated = true;
                    }
                }
                annotation.AnnotationData.UpdateValue(StringTable.Get(-320257700), new NameObject(val));
            }
            if (annotation is Field)
            {
                if ((annotation as Field).Count > 0)
                {
                    updated = false;
                    foreach (DraneZo.Annotations.Annotation kid in (annotation as Field))
                    {
                        if (UpdateKidsState(kid, state, false))
                        {
                            updated = true;
                        }
                    }
                }
            }
            if (state == StringTable.Get(-320257688))
            {
                updated = true;
            }
            return updated;
        }  
        /// <summary>
        /// Off a page, only the raw value is stored. On a page, null removes the value entry. Any
        /// other value writes the name, propagates it to the kids and, for static XFA forms, writes
        /// the converted value when the stored one is not equal.
        /// </summary>
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                
                if (GetPage() == null)
                {
                    SetRawValue(value);
                }
                else
                {
                    if (value == null) 
                    {
                        if (AnnotationData.ContainsKey(StringTable.Get(-319925987)))
                        {
                            AnnotationData.Remove(StringTable.Get(-319925987));
                        }
                    } 
                    else 
                    {
                        AnnotationData.UpdateValue(StringTable.Get(-319925987), new NameObject(value));
                        UpdateKidsState(this, value, true);
                        if ((document != null) 
                            && (document.Form.Type == FormType.Static) 
                            && !IsEqualTo(document.Form.XFA[FullName])) 
                        {
                            document.Form.XFA[FullName] = GetConformXFAValue(value);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// An enum value outside the six cases returns a separate fallback string instead of
        /// throwing.
        /// </summary>
        internal static string GetValueForStyle(BoxStyle value)
        {
            switch (value)
            {
                case BoxStyle.Check:
                    return StringTable.Get(-319832912);
                case BoxStyle.Cross:
                    return StringTable.Get(-319859330);
                case BoxStyle.Diamond:
                    return StringTable.Get(-319919777);
                case BoxStyle.Star:
                    return StringTable.Get(-319926081);
                case BoxStyle.Square:
                    return StringTable.Get(-319885297);
                case BoxStyle.Circle:
                    return StringTable.Get(-319924931);
            }
            return StringTable.Get(-319888405);
        }
        /// <summary>
        /// Null or empty input gives Check, and the six characters map as in GetStyleFromContents.
        /// Any other leading character throws, which the Style getter passes on.
        /// </summary>
        internal static BoxStyle GetStyleFromValue(string value)
        {
            BoxStyle result = BoxStyle.Check;
            if (value != null)
            {
                if (value.Length > 0)
                {
                    char theChar = value[0];
                    switch (theChar)
                    {
                        case '4':
                            return BoxStyle.Check;
                        case '8':
                            return BoxStyle.Cross;
                        case 'H':
                            return BoxStyle.Star;
                        case 'n':
                            return BoxStyle.Square;
                        case 'l':
                            return BoxStyle.Circle;
                        case 'u':
                            return BoxStyle.Diamond;
                    }

                    throw new System.ArgumentException(StringTable.Get(-320597806));
                }
            }
            return result;
        }
        /// <summary>
        /// Copies only Name, Width and Height. The clone is built with the parameterless
        /// constructor, so it gets no document, options, value or appearance from this field.
        /// </summary>
        public override object Clone()
        {
            CheckboxField field = new CheckboxField();
            field.Name = this.Name;
            field.Width = Width;
            field.Height = Height;
            return field;
        }
    }
}
