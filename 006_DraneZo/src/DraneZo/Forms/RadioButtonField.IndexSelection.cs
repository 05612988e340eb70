using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;

namespace DraneZo.Forms {
    /// <summary>
    /// Class for work with Pdf document RadioButton field.</summary>
    /// <remarks> 
    /// <include file="try_it_code_examples.xml" path="PdfForms/RadioButtonField/Selected/*" />
    /// </remarks>
    public sealed partial class RadioButtonField : ChoiceField {
        /// <summary>
        /// Constructor for Form deserialize
        /// </summary>
        /// <param name="acro"></param>
        /// <param name="doc"></param>
        internal RadioButtonField(Host acro, Document doc) : base(acro, doc) {
            // Selection is exclusive by default, and the option list starts empty.
            exclusiveSelection = true;
            optionFields = new List<RadioButtonOptionField>();
        }

        /// <summary>
        /// Create RadioButtonField on a page in the specified rectangle
        /// </summary>
        /// <param name="page">Page the field to be placed on</param>
        /// <param name="rect">Rectangle where the field to be placed</param>
        internal RadioButtonField(Page page, Rectangle rect) : base(page, rect) {
            exclusiveSelection = true;
            optionFields = new List<RadioButtonOptionField>();
        }

        /// <summary>
        /// Create RadioButtonField on a document in the specified rectangle
        /// </summary>
        /// <param name="doc">Document the field to be placed on</param>
        /// <param name="rect">Rectangle where the field to be placed</param>
        internal RadioButtonField(Document doc, Rectangle rect) : base(doc, rect) {
            exclusiveSelection = true;
            optionFields = new List<RadioButtonOptionField>();
        }

        /// <summary>
        /// If the field state is equal to the specified parameter
        /// </summary>
        /// <param name="value">Value to compare</param>
        /// <returns><c> True </c> if the field state is equal to <c> value </c>.</returns>
        protected internal override bool IsEqualTo(string value) {
            // The first option whose value matches decides the result. Any exception during the
            // lookup yields false.
            try {
                var selected = Selected;
                foreach (var item in Options) {
                    if (item.Value == value) {
                        return item.Index == selected;
                    }
                }

                return base.IsEqualTo(value);
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Returns the field value in XFA form (method overridden in ChoiceField derived classes)
        /// </summary>
        /// <param name="value">Base value</param>
        /// <returns>Value</returns>
        protected internal override string GetConformXFAValue(string value) {
            try {
                // Any failure of this lookup returns the passed value unchanged.
                return Options[Selected].Value;
            } catch {
                return value;
            }
        }

        /// <summary>
        /// Returns the option state of the first widget in the radio group
        /// </summary>
        internal OptionState GetFirstOptionAppearance() {
            if (Count > 0) {
                // Widgets are indexed from 1. An empty group returns the default state.
                return (this[1] as RadioButtonOptionField).GetOptionState();
            }

            return default(OptionState);
        }

        /// <summary>
        /// Sets the option state for all widgets in the radio group
        /// </summary>
        internal void ApplyAppearance(OptionState state) {
            foreach (WidgetAnnotation widget in this) {
                (widget as RadioButtonOptionField).SetOptionState(state);
            }
        }

        /// <summary>
        /// Gets or sets the box style.
        /// </summary>
        /// <value>
        /// The box style used for representing radio button in 
        /// <see cref="T:DraneZo.Forms.ChoiceField" />.
        /// </value>
        public BoxStyle Style {
            get {
                // The first widget decides the style for the whole group. An empty group, or one
                // with no usable state, reports Circle.
                if (Count != 0) {
                    WidgetAnnotation wa = this[1];

                    if (wa is RadioButtonOptionField) {
                        return (wa as RadioButtonOptionField).Style;
                    }

                    // Used only when the first widget is not an option field: the first state
                    // whose name lacks the formatted suffix provides the style.
                    foreach (var k in wa.States.Keys) {
                        if (!k.EndsWith(string.Format(StringTable.GetString(-320257693), StringTable.GetString(-320257688))))
                            return CheckboxField.GetStyleFromContents(wa.States[k], BoxStyle.Circle);
                    }

                    return BoxStyle.Circle;
                } else {
                    return BoxStyle.Circle;
                }

            }
            set {
                // An empty group ignores the assignment.
                if (Count > 0) {
                    foreach (WidgetAnnotation wa in this) {
                        (wa as RadioButtonOptionField).Style = value;
                        // Each widget is refreshed right after its style changes, so its
                        // appearance is rebuilt with the new style.
                        wa.RefreshWidgetValues();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected option in one-based radio buttons' index.
        /// </summary>
        /// <value>Index of the selected widget. If there is no widget is selected, the property
        /// returns -1.</value> 
        public override int Selected {
            get {
                // When the field's dictionary has this entry, the selection is read from the
                // options themselves and the first selected one wins. Otherwise it is derived from
                // the active state and the sorted export values.
                if (GetDictionary().ContainsKey(StringTable.GetString(-319946182)))
                {
                    for (int i = 1; i <= Options.Count; i++) {
                        if (Options[i].Selected)
                            return i;
                    }

                    return -1;
                }

                return GetSelectedIndex();
            }
            set {
                // Re-entrancy guard. An assignment made while another assignment to Selected is
                // still running returns without effect. This keeps the widget state updates below
                // from starting a nested selection.
                if (selectionDepth > 0)
                    return;

                selectionDepth++;

                try {
                    if (GetDictionary().ContainsKey(StringTable.GetString(-319946182)))
                    {
                        // -1 clears the group. The raw value and every widget's active state get
                        // the same state name, so no widget stays on.
                        if (value == -1) {
                            SetRawValue(StringTable.GetString(-320257688));
                            foreach (WidgetAnnotation widget in this)
                                widget.ActiveState = StringTable.GetString(-320257688);
                            return;
                        }

                        // Only 1..Count is accepted here. The SelectByIndex path instead falls
                        // back to the cleared state for out-of-range values.
                        if (value <= 0 || value > Count) {
                            throw new IndexOutOfRangeException(StringTable.GetString(-320477004));
                        }

                        // With exclusive selection, every widget is switched off first, so only
                        // the chosen one ends up on.
                        if (exclusiveSelection) {
                            foreach (WidgetAnnotation widget in this)
                                widget.ActiveState = StringTable.GetString(-320257688);
                        }

                        // The raw value is set to the chosen widget's own on-state name, so the
                        // field value and that widget's active state match.
                        string valueName = this[value].GetOnStateName();
                        this[value].ActiveState = valueName;
                        SetRawValue(valueName);
                        return;
                    }

                    SelectByIndex(value);
                } finally {
                    selectionDepth--;
                }
            }
        }

        /// <summary>
        /// Returns the present appearance states on the widgets
        /// </summary>
        private List<string> GetExportValues() {
            // Built once and kept. Later changes to the widgets' states are not picked up while
            // the cached list exists.
            if (exportValues == null) {
                exportValues = new List<string>();

                if (GetDictionary().ContainsKey(StringTable.GetString(-320258026)))
                {
                    PdfDictionary kids = GetDictionary()[StringTable.GetString(-320258026)].ToDictionary();
                    if (kids != null) {
                        if (kids.ContainsKey(StringTable.GetString(-319926226)))
                        {
                            PdfDictionary ap = kids[StringTable.GetString(-319926226)].ToDictionary();
                            if (ap != null) {
                                var hs = ap.GetKeys();
                                foreach (string key in hs) {
                                    if (key != StringTable.GetString(-320257688))
                                        exportValues.Add(key);
                                }

                                // Sorting means indexes follow the alphabetical order of the state
                                // names, not the widget order. For example, keys B, A and the
                                // excluded name give [A, B], so active state B maps to index 2.
                                exportValues.Sort();
                            }
                        }
                    }
                }
            }

            return exportValues;
        }

        /// <summary>
        /// Returns the index of the selected option
        /// </summary>
        private int GetSelectedIndex() {
            int index = -1;
            string activeState = ActiveState;
            if (activeState != StringTable.GetString(-320257688))
            {
                // IndexOf returns -1 for an unknown state, so an active state missing from the
                // export values yields 0, not -1.
                index = GetExportValues().IndexOf(activeState) + 1;
            }

            return index;
        }

        /// <summary>
        /// Selects the option in the item with the specified position
        /// </summary>
        /// <param name="value"></param>
        private void SelectByIndex(int value) {
            if (value == -1) {
                Value = StringTable.GetString(-320257688);
                return;
            }

            List<string> list = GetExportValues();

            // Converts the one-based index to the list position. For example, 2 selects list[1].
            // Anything outside 1..list.Count clears the selection.
            if (value >= 1 && value <= list.Count) {
                Value = list[value - 1];
            } else {
                Value = StringTable.GetString(-320257688);
            }
        }

        /// <summary>
        /// Return collection of available options
        /// </summary>
        public override OptionCollection Options {
            // A new collection is created on every access. Loops that index Options repeatedly
            // build a new one each time.
            get { return new OptionCollection(new CellRange(GetDictionary(), this)); }
        }

        /// <summary>
        /// Initialize field dictionrary with required keys
        /// </summary>
        /// <param name="context">Context of the form the radio button belongs to</param>
        internal override void WriteAnnotationData(FormContext context) {
            // The base entries are written first, and some are then removed or replaced with
            // radio-group values.
            base.WriteAnnotationData(context);

            GetDictionary().Remove(StringTable.GetString(-319905397));
            GetDictionary().Remove(StringTable.GetString(-319944695));
            GetDictionary().Add(StringTable.GetString(-320233618), new NameObject(StringTable.GetString(-320257343)));
            GetDictionary().Add(StringTable.GetString(-320257220), new PdfNumberValue(49152d));
            GetDictionary().Add(StringTable.GetString(-320594017), new AnnotationAction(context));

            DictionaryValue asposeOffAp = new DictionaryValue(context);
            asposeOffAp.Set(StringTable.GetString(-319925846), new NameObject(StringTable.GetString(-319925846)));
            asposeOffAp.Set(StringTable.GetString(-319925979), new PdfNumberValue(0d));
            GetDictionary().Set(StringTable.GetString(-320257721), asposeOffAp);
            DictionaryValue offAp = new DictionaryValue(context);
            AnnotationAction zb = new AnnotationAction(context);
            offAp.Set(StringTable.GetString(-320251886), zb);
            offAp.Set(StringTable.GetString(-320594011), new PdfNumberValue(0d));
            zb.Add(new PdfNumberValue(1d));
            GetDictionary().Set(StringTable.GetString(-320251893), offAp);
            // Refresh runs last. By then the entries added above are present, so
            // AdjustFieldProperties does not copy the first widget's values over them.
            RefreshWidgetValues();
        }

        /// <summary>
        /// Fill in the quidget's form data
        /// </summary>
        internal override void RefreshWidgetValues() {
            // Field-level entries are filled from the first widget before the widgets refresh, so
            // each widget sees a complete parent.
            AdjustFieldProperties();
            for (int i = 1; i <= Count; i++) {
                Option option = Options[i];
                RadioButtonOptionField rbOptionField = this[i] as RadioButtonOptionField;
                rbOptionField.LoadOptionName();
                rbOptionField.RefreshWidgetValues();
            }
        }

        /// <summary>
        /// Draw arc of equal width pen
        /// </summary>
        /// <param name="ops">Operators to be written in a content stream</param>
        /// <param name="x">X-coordinate of the center of circle</param>
        /// <param name="y">Y-coordinate of the center of circle</param>
        /// <param name="r">Radius of circle</param>
        private void AddCircle(List<Operator> ops, Double x, Double y, Double r) {
            // Two cubic curves with control points at 4/3 of the radius above and below the centre
            // line each approximate a half circle. Together they approximate the full circle.
            double k = 4.0D / 3.0D;

            ops.Add(new MoveTo(x - r, y));
            ops.Add(new CurveTo(x - r, y + k * r, x + r, y + k * r, x + r, y));
            ops.Add(new CurveTo(x + r, y - k * r, x - r, y - k * r, x - r, y));
        }

        /// <summary>
        /// Adds option to radiobutton
        /// </summary>
        /// <param name="newItem">New option</param>
        public void AddOptionField(RadioButtonOptionField newItem) {
            // The option name is registered on the field before the widget's dictionary is
            // prepared and linked.
            base.AddOption(newItem.LoadOptionName());

            if (newItem.GetDictionary() == null) {
                newItem.InitializeDictionary(DocumentContext, newItem.Rect);
            }

            Host newWidget = newItem.GetHostObject();
            if (!(newWidget.ToDictionary().ContainsKey(StringTable.GetString(-320258026))
                  && newWidget.ToDictionary()[StringTable.GetString(-320258026)].ToDictionary() != null))
            {
                // Ensures the widget has a dictionary under this key, replacing a missing or
                // non-dictionary entry.
                newWidget.ToDictionary().Set(StringTable.GetString(-320258026), new DictionaryValue((FormContext)GetHostObject()));
            }

            if (GetDictionary().ContainsKey(StringTable.GetString(-319899239)))
            {
                newWidget.ToDictionary().Set(StringTable.GetString(-319899239), GetDictionary()[StringTable.GetString(-319899239)]);
            }


            // Links the widget back to this field, so the widget and the field refer to each
            // other.
            newWidget.ToDictionary().Set(StringTable.GetString(-319946383), GetHostObject());
            newWidget.ToDictionary().Set(StringTable.GetString(-319926097), new PdfNumberValue(4d));
            newWidget.ToDictionary().Set(StringTable.GetString(-320257700), new NameObject(StringTable.GetString(-320257688)));
            newItem.RefreshWidgetValues();
            AddChildWidget(newItem);
            newItem.ParentField = this;
        }

        /// <summary>
        /// Adds option to radiobutton
        /// </summary>
        /// <param name="optionName">New option</param>
        /// <param name="rect">rect</param>
        public void AddOption(string optionName, Rectangle rect) {
            // Create WidgetAnnotaion
            base.AddOption(optionName);

            RadioButtonOptionField newItem = new RadioButtonOptionField(GetPage(), rect);
            newItem.SetOptionName(optionName);
            newItem.Rect = rect;

            // The page's annotation array is created when absent, so the new widget can be
            // appended to it.
            if (GetPage().EnginePage.GetPageDictionary().GetAnnotations() == null) {
                GetPage().EnginePage.GetPageDictionary().SetAnnotations(new AnnotationAction((FormContext)GetPage().EnginePage));
            }

            if (newItem.GetDictionary() == null) {
                newItem.InitializeDictionary(GetPage(), newItem.Rect);
            }

            GetPage().EnginePage.GetPageDictionary().GetAnnotations().Add(newItem.GetHostObject());

            Host newWidget = newItem.GetHostObject();
            newWidget.ToDictionary().Set(StringTable.GetString(-320258026), new DictionaryValue((FormContext)GetHostObject()));
            if (GetDictionary().ContainsKey(StringTable.GetString(-319899239)))
            {
                newWidget.ToDictionary().Set(StringTable.GetString(-319899239), GetDictionary()[StringTable.GetString(-319899239)]);
            }
            newWidget.ToDictionary().Set(StringTable.GetString(-319946383), GetHostObject());
            newWidget.ToDictionary().Set(StringTable.GetString(-319926097), new PdfNumberValue(4d));
            newWidget.ToDictionary().Set(StringTable.GetString(-320257700), new NameObject(StringTable.GetString(-320257688)));

            newItem.LoadOptionName();
            newItem.RefreshWidgetValues();
            AddChildWidget(newItem);
        }

        /// <summary>
        /// Adds option to radiobutton
        /// </summary>
        /// <param name="optionName">New option</param>
        public override void AddOption(string optionName) {
            double w = 16;

            // Stacks a 16-unit-high box below the lowest widget, spanning the field's full width.
            // For example, with URY 700 and the lowest widget LLY 668, the new rect runs from 652
            // to 668. With no widgets, it runs from 684 to 700.
            double y = Rect.URY;
            foreach (WidgetAnnotation wid in this) {
                if (wid.Rect.LLY <= y) {
                    y = wid.Rect.LLY;
                }
            }

            Rectangle rect =
                new Rectangle(Rect.LLX, y - w, Rect.URX, y);
            AddOption(optionName, rect);
        }

        /// <summary>
        /// Moves the field on a new position
        /// </summary>
        /// <param name="point">New coordinates</param>
        public override void SetPosition(Point point) {
            // Every widget is shifted by the same offset, so their layout relative to each other
            // is kept. For example, with old corner (100,500) and point (150,400), a widget at
            // (120,532) moves to (170,432).
            Point oldPos = GetLowerLeftCorner();

            foreach (WidgetAnnotation wa in this) {
                double llx = point.X + wa.Rect.LLX - oldPos.X;
                double lly = point.Y + wa.Rect.LLY - oldPos.Y;

                wa.Rect = new Rectangle(llx, lly, llx + wa.Rect.Width, lly + wa.Rect.Height);
            }
        }

        /// <summary>
        /// Returns the lower left cox-ner of the object
        /// </summary>
        private Point GetLowerLeftCorner() {
            // The minimum X and minimum Y are taken independently, so the result need not be the
            // corner of any single widget. With no widgets, it is (0,0).
            double x = 0, y = 0;
            int i = 0;
            foreach (WidgetAnnotation wa in this) {
                if (i == 0) {
                    x = wa.Rect.LLX;
                    y = wa.Rect.LLY;
                } else {
                    if (x > wa.Rect.LLX)
                        x = wa.Rect.LLX;
                    if (y > wa.Rect.LLY)
                        y = wa.Rect.LLY;
                }

                i++;
            }

            return new Point(x, y);
        }

        /// <summary>
        /// Gets page index where the field placed on
        /// </summary>
        /// <value>page index
        /// </value>
        public override int PageIndex {
            // Taken from the first widget. A group with no widgets reports 0.
            get { return Count > 0 ? ((Field)this[1]).PageIndex : 0; }
        }

        /// <summary>
        /// Adjust properties of the field
        /// </summary>
        private void AdjustFieldProperties() {
            if (Count > 0) {
                // Each entry is copied from the first widget only when the field lacks it, so
                // existing field values are never overwritten.
                if (!GetDictionary().ContainsKey(StringTable.GetString(-320257220)))
                    GetDictionary().Set(StringTable.GetString(-320257220), this[1].GetDictionary()[StringTable.GetString(-320257220)]);
                if (!GetDictionary().ContainsKey(StringTable.GetString(-320233618)))
                    GetDictionary().Set(StringTable.GetString(-320233618), this[1].GetDictionary()[StringTable.GetString(-320233618)]);
            }
        }

        /// <summary>
        /// Gets or sets value of the field
        /// </summary>
        /// <value>Field's value
        /// </value>
        public override string Value {
            get { return base.Value; }
            set {
                // With this entry present, the value is passed to the base setter unchanged.
                if (GetDictionary().ContainsKey(StringTable.GetString(-319946182)))
                {
                    base.Value = value;
                    return;
                }

                bool find = false;
                // A value is accepted only if some state name ends with the separator followed by
                // it. Any other value is replaced by the cleared state name.
                foreach (string s in States.Keys) {
                    if (s.EndsWith(StringTable.GetString(-319886737) + value))
                    {
                        find = true;
                        break;
                    }
                }

                if (!find)
                    value = StringTable.GetString(-320257688);

                // The active state and the raw value are always set to the same name.
                ActiveState = value;
                SetRawValue(value);
            }
        }

        /// <summary>
        /// Define wether the selection option off must be conformed to by the other options
        /// </summary>
        internal bool IsExclusiveSelection() {
            return this.exclusiveSelection;
        }

        /// <summary>
        /// Define wether the selection option off must be conformed to by the other options
        /// </summary>
        internal void SetExclusiveSelection(bool value) {
            exclusiveSelection = value;
        }
    }
}
