/*
 * Models a radio-button group as a choice field whose child widgets, addressed with 1-based
 * indexes this[1] to this[Count], are RadioButtonOptionField instances. The selected index is kept
 * in one of two ways. When the field dictionary holds the key from Literals.Get(2023727847), the
 * index comes from the Options' Selected flags and is set through each widget's ActiveState and
 * the field value. Otherwise it is the position of the group's ActiveState in a sorted, cached
 * list of appearance-state names. Add and AddOption register the option name, link a widget back
 * to this group and redraw it. initSelected decides whether selecting one widget first resets all
 * the others, and updateSelectedIndex blocks re-entrant Selected sets.
 */
using System;
using System.Collections.Generic;
using DraneZo.Annotations;

namespace DraneZo.Forms
{
    public sealed partial class RadioButtonField : ChoiceField
    {
        /// <summary>
        /// Every constructor starts the group with initSelected true and an empty radioButtons
        /// list.
        /// </summary>
        internal RadioButtonField(FieldDictionary container, Document doc) : base(container, doc)
        {
            initSelected = true;
            radioButtons = new List<RadioButtonOptionField>();
        }

        internal RadioButtonField(Page page, Rectangle rect) : base(page, rect)
        {
            initSelected = true;
            radioButtons = new List<RadioButtonOptionField>();
        }

        internal RadioButtonField(Document doc, Rectangle rect) : base(doc, rect)
        {
            initSelected = true;
            radioButtons = new List<RadioButtonOptionField>();
        }

        /// <summary>
        /// Determines whether this instance is equal to the specified value, in order to represent form data.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the specified value is equal; otherwise, <c>false</c>.
        /// </returns>
        protected internal override bool IsEqualTo(string value)
        {
            // Finds the first option whose Value equals the argument and reports whether its Index
            // is the selected one. With no matching option the base comparison decides, and any
            // exception yields false.
            try
            {
                int sel = Selected;
                foreach (Option option in Options)
                {
                    if (option.Value == value)
                    {
                        if (option.Index == sel)
                        {
                            return true;
                        }
                        return false;
                    }
                }
                return base.IsEqualTo(value);
            }
            catch
            {
                return false;
            }
        }

        protected internal override string GetConformXFAValue(string value)
        {
            try
            {
                // Returns the selected option's value; if the lookup throws, the incoming value is
                // returned unchanged.
                return Options[Selected].Value;
            }
            catch
            {
                return value;
            }
        }

        /// <summary>
        /// Gets the check state of the first option.
        /// </summary>
        internal RadioStateKind GetCheckedState()
        {
            // Reads only the first widget, so a group whose widgets differ reports the first
            // widget's state; an empty group reports None.
            if (Count > 0)
            {
                return (this[1] as RadioButtonOptionField).GetCheckState();
            }
            return RadioStateKind.None;
        }

        /// <summary>
        /// Sets the check state of every option.
        /// </summary>
        internal void SetCheckedState(RadioStateKind v)
        {
            // Each widget stores the state and redraws itself through SetCheckState.
            foreach (WidgetAnnotation field in this)
            {
                (field as RadioButtonOptionField).SetCheckState(v);
            }
        }

        /// <summary>
        /// Gets or sets the style of field appearance.
        /// </summary>
        /// <value>The style.</value>
        public BoxStyle Style
        {
            get
            {
                // The style is read from the first widget only, and an empty group reads as
                // Circle.
                if (Count != 0)
                {
                    WidgetAnnotation annot = this[1];
                    if (annot is RadioButtonOptionField)
                    {
                        return (annot as RadioButtonOptionField).Style;
                    }
                    else
                    {
                        // For a first widget that is not a RadioButtonOptionField, the first
                        // appearance state whose key does not end with the suffix formatted from
                        // Literals.Get(2023265163) and the no-selection name decides the style.
                        // Circle is the fallback there and also when every key ends with that
                        // suffix.
                        foreach (string key in annot.States.Keys)
                        {
                            if (!key.EndsWith(string.Format(Literals.Get(2023265163), Literals.Get(2023265214))))
                            {
                                return CheckboxField.ReadBoxStyle(annot
                                    .States[key], BoxStyle.Circle);
                            }
                        }
                        return BoxStyle.Circle;
                    }
                }
                else
                {
                    return BoxStyle.Circle;
                }
            }
            set
            {
                // An empty group ignores the setter; otherwise each widget gets the style and is
                // redrawn immediately.
                if (Count != 0)
                {
                    foreach (WidgetAnnotation field in this)
                    {
                        (field as RadioButtonOptionField).Style = value;
                        field.RefreshAppearance();
                    }
                }
            }
        }

        public override int Selected
        {
            get
            {
                // With this key present, the answer is the first option, scanning 1 to
                // Options.Count, whose Selected flag is set, or -1 if none is set.
                if (GetDictionary().ContainsKey(Literals.Get(2023727847)))
                {
                    for (int i = 1; i <= Options.Count; i++)
                    {
                        if (Options[i].Selected)
                        {
                            return i;
                        }
                    }
                    return -1;
                }
                else
                {
                    return getValueAsSelected();
                }
            }
            set
            {
                // Re-entrancy guard: a set that arrives while another is still running returns at
                // once, so updates made below cannot loop back into this setter. The finally block
                // restores the counter on every exit, including early returns and exceptions.
                if (updateSelectedIndex > 0)
                {
                    return;
                }
                updateSelectedIndex++;
                try
                {
                    if (GetDictionary().ContainsKey(Literals.Get(2023727847)))
                    {
                        // -1 clears the group: the value and every widget's active state become
                        // the no-selection name from Literals.Get(2023265214).
                        if (value == -1)
                        {
                            SetValueInternal(Literals.Get(2023265214));
                            foreach (WidgetAnnotation radioButton in this)
                            {
                                radioButton.ActiveState = Literals.Get(2023265214);
                            }
                            return;
                        }
                        else if (value <= 0 || value > Count)
                        {
                            // Valid indexes are 1 to Count. Zero, negatives other than -1, and
                            // anything above Count end up here.
                            throw new IndexOutOfRangeException(Literals.Get(2022986195));
                        }
                        else
                        {
                            // When initSelected is true, every widget is reset before one is
                            // switched on, so for Count 3 and value 2 only this[2] ends up in its
                            // on state. With initSelected false the other widgets keep whatever
                            // state they had.
                            if (initSelected)
                            {
                                foreach (WidgetAnnotation radioButton in this)
                                {
                                    radioButton.ActiveState = Literals.Get(2023265214);
                                }
                            }
                            // The chosen widget's own on-value becomes both its active state and
                            // the field value, keeping the two in agreement.
                            string vAsString = this[value].GetOnValue();
                            this[value].ActiveState = vAsString;
                            SetValueInternal(vAsString);
                        }
                        return;
                    }
                    else
                    {
                        // Without the key, the index is translated into a state name through the
                        // sorted option-value list.
                        setValueAsSelected(value);
                    }
                }
                finally
                {
                    updateSelectedIndex--;
                }
            }
        }

        /// <summary>
        /// Gets the option values.
        /// </summary>
        /// <returns>The option values.</returns>
        private List<string> GetOptionValues()
        {
            // The list is built once and cached in optionValues. Later calls return the same list,
            // including an empty one when the appearance entries were missing on the first call.
            if (optionValues == null)
            {
                optionValues = new List<string>();
                if (GetDictionary().ContainsKey(Literals.Get(2023264960)))
                {
                    PdfDictionary2 apDictionary = GetDictionary()[Literals.Get(2023264960)].ToDictionary();
                    if (apDictionary != null && apDictionary.ContainsKey(Literals.Get(2023749446)))
                    {
                        PdfDictionary2 nDictionary = apDictionary[Literals.Get(2023749446)].ToDictionary();
                        if (nDictionary != null)
                        {
                            // Collects every state name in the normal appearance sub-dictionary
                            // except the no-selection name.
                            foreach (string key in nDictionary.GetKeys())
                            {
                                //do not collect value for unchecked radio 
                                //buttons, i.e.don't collect "off" but does collect custom
                                if (key != (Literals.Get(2023265214)))
                                {
                                    optionValues.Add(key);
                                }
                            }
                            // Sorting fixes the order that getValueAsSelected and
                            // setValueAsSelected share, so index 1 means the first name in sorted
                            // order whatever the dictionary's key order.
                            optionValues.Sort();
                        }
                    }
                }
            }
            return optionValues;
        }

        /// <summary>
        /// Maps ActiveState to a 1-based index in the sorted list. With names [A, B], a state of B
        /// gives 2 and the no-selection name gives -1. A name not in the list gives IndexOf's -1
        /// plus 1, which is 0.
        /// </summary>
        private int getValueAsSelected()
        {
            int retValue = -1;
            string valueAsName = ActiveState;
            if (valueAsName != (Literals.Get(2023265214)))
            {
                retValue = GetOptionValues().IndexOf(valueAsName) + 1;
            }
            return retValue;
        }

        /// <summary>
        /// The inverse of getValueAsSelected. Either -1 or an index outside 1 to the list count
        /// sets the no-selection name without throwing, and index 2 with [A, B] sets B.
        /// </summary>
        private void setValueAsSelected(int index)
        {
            if (index == -1)
            {
                Value = Literals.Get(2023265214);
            }
            else
            {
                List<string> optionTypes = GetOptionValues();
                if (index >= 1 && index <= optionTypes.Count)
                {
                    Value = optionTypes[index - 1];
                }
                else
                {
                    Value = Literals.Get(2023265214);
                }
            }
        }

        /// <summary>
        /// Gets the options.
        /// </summary>
        /// <value>The options.</value>
        public override OptionCollection Options
        {
            get
            {
                // Each access builds a new collection over the current field dictionary, so it
                // reflects entries changed since the previous call.
                return new OptionCollection(new RadioOptionSource(GetDictionary(), this));
            }
        }

        /// <summary>
        /// After the base entries, removes two keys and writes fixed entries: a name value, the
        /// number 49152, an empty array, a nested dictionary with a name value and 0, and a
        /// dictionary holding the array [1] plus a 0 entry. It then redraws.
        /// </summary>
        internal override void WriteAnnotationValues(PdfContext builder)
        {
            base.WriteAnnotationValues(builder);
            GetDictionary().Remove(Literals.Get(2023687091));
            GetDictionary().Remove(Literals.Get(2023726172));
            GetDictionary().Set(Literals.Get(2023286154), new NameValue(Literals.Get(2023264277)));
            GetDictionary().Set(Literals.Get(2023264738), new NumberValue(49152.0));
            GetDictionary().Set(Literals.Get(2022983818), new PdfArray(builder));
            PdfDictionary dictionary = new PdfDictionary(builder);
            dictionary.Add(Literals.Get(2023749570), new NameValue(Literals.Get(2023749570)));
            dictionary.Add(Literals.Get(2023748703), new NumberValue(0.0));
            GetDictionary().Add(Literals.Get(2023265135), dictionary);
            PdfDictionary dictionary2 = new PdfDictionary(builder);
            PdfArray array = new PdfArray(builder);
            dictionary2.Add(Literals.Get(2023267040), array);
            dictionary2.Add(Literals.Get(2022983868), new NumberValue(0.0));
            array.Add(new NumberValue(1.0));
            GetDictionary().Add(Literals.Get(2023267071), dictionary2);
            RefreshAppearance();
        }

        internal override void RefreshAppearance()
        {
            // Copies shared entries from the first widget into the group before any widget is
            // redrawn.
            UpdateAppearanceStyle();
            for (int i = 1; i <= Count; i++)
            {
                var a = Options[i];
                var currentoption = (this[i] as RadioButtonOptionField);
                // Called for its side effect: it reloads the widget's on-state name from its
                // appearance dictionary before RefreshAppearance draws with it.
                currentoption.GetOptionName();
                currentoption.RefreshAppearance();
            }
        }

        /// <summary>
        /// Attaches an existing widget to the group. base.AddOption is called, not this class's
        /// override, so only the option name is registered and no second widget is created.
        /// </summary>
        public void Add(RadioButtonOptionField newItem)
        {
            base.AddOption(newItem.GetOptionName());
            if (newItem.GetDictionary() == null)
            {
                // A widget without a dictionary is initialized on the owner document using its own
                // rectangle.
                newItem.Initialize(OwnerDocument, newItem.Rect);
            }
            FieldDictionary injectTo = newItem.GetConvertedItem();
            // Creates an empty appearance dictionary only when the entry is missing or is not a
            // dictionary, so an existing one keeps its states.
            if (!((IPdfValue)injectTo).ToDictionary().ContainsKey(Literals.Get(2023264960))
                || ((IPdfValue)injectTo).ToDictionary()[Literals.Get(2023264960)].ToDictionary() == null)
            {
                ((IPdfValue)injectTo).ToDictionary().Add(Literals.Get(2023264960),
                    new PdfDictionary((PdfContext)GetConvertedItem()));
            }
            // The entry under Literals.Get(2023689133) is copied from the group when the group has
            // one. The widget then gets a back-reference to the group's converted item, the number
            // 4, and the no-selection name under the key from Literals.Get(2023265154).
            if (GetDictionary().ContainsKey(Literals.Get(2023689133)))
            {
                ((IPdfValue)injectTo).ToDictionary().Add(Literals.Get(2023689133), GetDictionary()[Literals.Get(2023689133)]);
            }
            ((IPdfValue)injectTo).ToDictionary().Add(Literals.Get(2023728568), GetConvertedItem());
            ((IPdfValue)injectTo).ToDictionary().Add(Literals.Get(2023749317), new NumberValue(4.0));
            ((IPdfValue)injectTo).ToDictionary().Add(Literals.Get(2023265154), new NameValue(Literals.Get(2023265214)));
            newItem.RefreshAppearance();
            AddChildWidget(newItem);
            // parentRadioButtons is set last, after the widget has been added as a child.
            newItem.parentRadioButtons = this;
        }

        /// <summary>
        /// Creates a new widget on the group's page and appends it to the page's annotation array,
        /// creating the array if the page has none. It then links the widget to the group as Add
        /// does, except that the appearance dictionary is always a new empty one.
        /// </summary>
        public void AddOption(string optionName, Rectangle rect)
        {
            base.AddOption(optionName);
            RadioButtonOptionField newField = new RadioButtonOptionField(GetPage(), rect);
            newField.SetOptionName(optionName);
            newField.Rect = rect;
            if (GetPage().EnginePage.GetPageDictionary().GetAnnotations() == null)
            {
                GetPage().EnginePage.GetPageDictionary().SetAnnotations(
                    new PdfArray((PdfContext)GetPage().EnginePage));
            }
            if (newField.GetDictionary() == null)
            {
                newField.Initialize(GetPage(), newField.Rect);
            }
            GetPage().EnginePage.GetPageDictionary().GetAnnotations().Add(newField.GetConvertedItem());
            FieldDictionary injectTo = newField.GetConvertedItem();
            ((IPdfValue)injectTo).ToDictionary().Add(Literals.Get(2023264960), new PdfDictionary((PdfContext)GetConvertedItem()));
            if (GetDictionary().ContainsKey(Literals.Get(2023689133)))
            {
                ((IPdfValue)injectTo).ToDictionary().Add(Literals.Get(2023689133), GetDictionary()[Literals.Get(2023689133)]);
            }
            ((IPdfValue)injectTo).ToDictionary().Add(Literals.Get(2023728568), GetConvertedItem());
            ((IPdfValue)injectTo).ToDictionary().Add(Literals.Get(2023749317), new NumberValue(4.0));
            ((IPdfValue)injectTo).ToDictionary().Add(Literals.Get(2023265154), new NameValue(Literals.Get(2023265214)));
            // Refreshes the cached on-state name before the first redraw.
            newField.GetOptionName();
            newField.RefreshAppearance();
            AddChildWidget(newField);
        }

        /// <summary>
        /// Stacks a 16-unit-high widget under the lowest existing one, spanning the group's full
        /// width. With the group top at 700 and widgets whose bottoms are 684 and 668, the new
        /// rectangle runs from 652 to 668; with no widgets it runs from 684 to 700.
        /// </summary>
        public override void AddOption(string optionName)
        {
            double h = 16;
            double top = Rect.URY;
            foreach (WidgetAnnotation f in this)
            {
                if (f.Rect.LLY <= top)
                {
                    top = f.Rect.LLY;
                }
            }
            AddOption(optionName,
                new Rectangle(Rect.LLX, top - h, Rect.URX, top));
        }

        /// <summary>
        /// Sets the position.
        /// </summary>
        /// <param name="point">The point.</param>
        public override void SetPosition(Point point)
        {
            // Shifts every widget by the same amount so the group's lower-left corner lands on
            // point. With corner (100, 500) and point (150, 400), a widget at (120, 530) moves to
            // (170, 430), and sizes and spacing are kept.
            Point p = this.GetPosition();
            foreach (WidgetAnnotation f in this)
            {
                double left = point.X + f.Rect.LLX - p.X;
                double bottom = point.Y + f.Rect.LLY - p.Y;
                f.Rect = new Rectangle(left, bottom, left + f.Rect.Width,
                    bottom + f.Rect.Height);
            }
        }

        /// <summary>
        /// Returns the smallest left edge and the smallest bottom edge over all widgets, taken
        /// independently, so the point need not be any one widget's corner. An empty group gives
        /// (0, 0).
        /// </summary>
        private Point GetPosition()
        {
            double leftPos = 0;
            double bottomPost = 0;
            int i = 0;
            foreach (WidgetAnnotation a in this)
            {
                if (i == 0)
                {
                    leftPos = a.Rect.LLX;
                    bottomPost = a.Rect.LLY;
                }
                else
                {
                    if (leftPos > a.Rect.LLX)
                    {
                        leftPos = a.Rect.LLX;
                    }
                    if (bottomPost > a.Rect.LLY)
                    {
                        bottomPost = a.Rect.LLY;
                    }
                }
                i++;
            }
            return new Point(leftPos, bottomPost);
        }

        /// <summary>
        /// Gets the page number.
        /// </summary>
        /// <value>The page number.</value>
        public override int PageIndex
        {
            get
            {
                // The group reports the page of its first widget, or 0 when it has none.
                if (Count > 0)
                {
                    return ((Field)this[1]).PageIndex;
                }
                return 0;
            }
        }

        /// <summary>
        /// Fills in two entries missing from the group dictionary with the first widget's values;
        /// entries already present are left unchanged.
        /// </summary>
        private void UpdateAppearanceStyle()
        {
            if (Count > 0)
            {
                if (!GetDictionary().ContainsKey(Literals.Get(2023264738)))
                {
                    GetDictionary().Add(Literals.Get(2023264738), this[1].GetDictionary()[Literals.Get(2023264738)]);
                }
                if (!GetDictionary().ContainsKey(Literals.Get(2023286154)))
                {
                    GetDictionary().Add(Literals.Get(2023286154), this[1].GetDictionary()[Literals.Get(2023286154)]);
                }
            }
        }

        public override string Value
        {
            get
            {
                return base.Value;
            }
            /* if Widget's /AS are used to determine the Selected 
            index returns base implementation
            */
            set
            {
                // With the key present, the base class stores the value.
                if (GetDictionary().ContainsKey(Literals.Get(2023727847)))
                {
                    base.Value = value;
                }
                else
                { //old appearance mode 
                    bool foundVal = false;
                    // A value is accepted only if some state key ends with the separator from
                    // Literals.Get(2023703740) followed by it. Otherwise the no-selection name is
                    // used, and whichever name results becomes both ActiveState and the stored
                    // value.
                    foreach (string key in States.Keys)
                    {
                        if (key.EndsWith(Literals.Get(2023703740) + value))
                        {
                            foundVal = true;
                            break;
                        }
                    }
                    if (!foundVal)
                    {
                        value = Literals.Get(2023265214);
                    }
                    ActiveState = value;
                    SetValueInternal(value);
                }
            }
        }

        /// <summary>
        /// Reports initSelected, the flag the Selected setter uses to decide whether to reset the
        /// other widgets.
        /// </summary>
        internal bool IsExclusive()
        {
            return initSelected;
        }

        internal void SetExclusive(bool newValue)
        {
            initSelected = newValue;
        }
    }
}
