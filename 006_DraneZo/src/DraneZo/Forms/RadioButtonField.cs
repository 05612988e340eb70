using System;
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Operators;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents a field that contains the option buttons. Only one option button on a form can be selected at a time.
    /// </summary>
    public sealed class RadioButtonField : ChoiceField
    {
        private List<string> stateNames = null;
        private int selectionDepth = 0;
        private bool clearOthersOnSelect = true;

        internal RadioButtonField(IChannelState state, Document document) : base(state, document)
        { }

        internal RadioButtonField(Page page, Rectangle rect) : base(page, rect)
        { }

        internal RadioButtonField(Document document, Rectangle rect) : base(document, rect)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadioButtonField"/> class.
        /// </summary>
        /// <param name="page">Page to which form field should be added.</param>
        public RadioButtonField(Page page) : base(page, new Rectangle(0, 0, 0, 0, true))
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadioButtonField"/> class.
        /// </summary>
        /// <param name="doc">Document to which form field should be added.</param>
        public RadioButtonField(Document doc) : base(doc, new Rectangle(0, 0, 0, 0, true))
        { hdzv = doc; }

        #region Override functions

        /// <summary>
        /// Determines whether the specified value is equal to the value of the field.
        /// </summary>
        /// <param name="value">A value to compare.</param>
        /// <returns>Returns true if the values are equal.</returns>
        protected internal override bool IsEqualTo(string value)
        {
            int optionNumber;
            try
            {
                optionNumber = Selected;

                // The first option whose Value matches decides the result. Base comparison is used
                // only when no option matches, and any exception counts as not equal.
                foreach (Option option in Options)
                {
                    if (option.Value == value)
                    {
                        if (option.Index == optionNumber)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                return base.IsEqualTo(value);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Compares the specified value to a special data object and return the value of the corresponding field on
        /// the template which the data object conforms to.
        /// </summary>
        /// <param name="value">A value to get conformed value of.</param>
        /// <returns>Conformed value.</returns>
        protected internal override string GetConformXFAValue(string value)
        {
            string tempValue;
            try
            {
                // If reading the selected option throws, the given value is returned unchanged.
                tempValue = Options[Selected].Value;
            }
            catch
            {
                tempValue = value;
            }
            return tempValue;
        }
        #endregion

        /// <summary>
        /// Uses the first widget (indexing is 1-based) as the reference. With no widgets it returns
        /// the default style.
        /// </summary>
        internal RadioStyle GetWidgetReference()
        {
            if (Count > 0)
            {
                RadioButtonOptionField fieldtemp = this[1] as RadioButtonOptionField;
                return fieldtemp.ReadStyle();
            }
            return default(RadioStyle);
        }

        internal void SetWidgetReference(RadioStyle style)
        {
            foreach (DraneZo.Annotations.WidgetAnnotation field in this)
            {
                (field as RadioButtonOptionField).ApplyStyle(style);
            }
        }

        /// <summary>
        /// Gets or sets the style of the field.
        /// </summary>
        public BoxStyle Style
        {
            get
            {
                if (Count > 0)
                {
                    var field = this[1];
                    if (field is RadioButtonOptionField)
                        return (field as RadioButtonOptionField).Style;
                    // If the first widget is not an option field, the style is read from the first
                    // of its appearance states whose name lacks this suffix. Circle is the result
                    // when none qualifies or the group is empty.
                    foreach (string state in field.States.Keys)
                    {
                        if (!state.EndsWith(string.Format(MessageLookup.GetString(1580698558), MessageLookup.GetString(1581164895))))
                        {
                            return CheckboxField.ReadStyleFromForm(field.States[state], BoxStyle.Circle);
                        }
                    }
                    return BoxStyle.Circle;
                }
                return BoxStyle.Circle;
            }
            set
            {
                // With no widgets the setter does nothing. Each widget is redrawn so the new style
                // shows.
                if (Count > 0)
                {
                    foreach (DraneZo.Annotations.WidgetAnnotation field in this)
                    {
                        (field as RadioButtonOptionField).Style = value;
                        field.RefreshAppearance();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected option index.
        /// </summary>
        public override int Selected
        {
            get
            {
                // Option numbers are 1-based. Which path is used depends on whether this key is
                // present; only the state-name path can return 0, which happens when the active
                // state is missing from the sorted name list.
                if (heam().ContainsKey(MessageLookup.GetString(1580231742)))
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
                    return GetSelectedFromState();
                }
            }
            set
            {
                // Guards against re-entry. Setting ActiveState on the widgets or calling hhqp can
                // lead back into this setter, and any nested call returns without doing anything.
                // The finally block lowers the depth even when an out-of-range index throws, so
                // later sets still work.
                if (selectionDepth > 0)
                {
                    return;
                }
                selectionDepth++;
                try
                {
                    if (heam().ContainsKey(MessageLookup.GetString(1580231742)))
                    {
                        if (value == -1)
                        {
                            hhqp(MessageLookup.GetString(1581164895));
                            foreach (var f in this)
                            {
                                f.ActiveState = MessageLookup.GetString(1581164895);
                            }
                            return;
                        }
                        else if (value <= 0 || value > Count)
                        {
                            throw new IndexOutOfRangeException(MessageLookup.GetString(1581029341));
                        }
                        // When clearOthersOnSelect is false, the other widgets keep their current
                        // states, so more than one can look checked.
                        if (clearOthersOnSelect)
                        {
                            foreach (var f in this)
                            {
                                f.ActiveState = MessageLookup.GetString(1581164895);
                            }
                        }
                        string stateName = this[value].GetCheckedStateName();
                        this[value].ActiveState = stateName;
                        hhqp(stateName);
                    }
                    else
                    {
                        SetSelectedByState(value);
                    }
                }
                finally
                {
                    selectionDepth--;
                }
            }
        }

        /// <summary>
        /// The list is built once and cached, so names added after the first call are never picked
        /// up. It excludes the unselected state and is sorted with the default string comparer,
        /// which makes an option's number its sorted position plus one. For example, names
        /// {"b","a"} sort to ["a","b"], so state "b" gives 2.
        /// </summary>
        private List<string> GetStateNames()
        {
            if (stateNames == null)
            {
                stateNames = new List<string>();
                if (heam().ContainsKey(MessageLookup.GetString(1580665644)))
                {
                    var outerMap = heam()[MessageLookup.GetString(1580665644)].__na9da9eac0c02df734c1add76();
                    if (outerMap != null)
                    {
                        if (outerMap.ContainsKey(MessageLookup.GetString(1580565994)))
                        {
                            var innerMap = outerMap[MessageLookup.GetString(1580565994)].__na9da9eac0c02df734c1add76();
                            if (innerMap != null)
                            {
                                foreach (string key in innerMap.Keys())
                                {
                                    if (key != MessageLookup.GetString(1581164895))
                                    {
                                        stateNames.Add(key);
                                    }
                                }
                                stateNames.Sort();
                            }
                        }
                    }
                }
            }
            return stateNames;
        }

        private int GetSelectedFromState()
        {
            int index = -1;
            string state = ActiveState;
            if (state != MessageLookup.GetString(1581164895))
            {
                // If the state is not in the list, IndexOf returns -1, and adding 1 makes this 0,
                // not -1.
                index = GetStateNames().IndexOf(state) + 1;
            }
            return index;
        }

        private void SetSelectedByState(int index)
        {
            if (index == -1)
            {
                Value = MessageLookup.GetString(1581164895);
                return;
            }
            var states = GetStateNames();
            if (index >= 1 && index <= states.Count)
            {
                Value = states[index - 1];
                return;
            }
            Value = MessageLookup.GetString(1581164895);
        }

        /// <summary>
        /// Gets all the options for the field.
        /// </summary>
        public override OptionCollection Options
        {
            get { return new OptionCollection(new ItemCollection6(heam(), this)); }
        }

        /// <summary>
        /// Gets or sets value indicating whether field has to be toggled from ON state to OFF or not.
        /// </summary>
        public bool NoToggleToOff
        {
            get
            {
                // The flags are read from the widget dictionary when one exists and from the
                // cached flags otherwise. 1<<14 is 16384.
                var ff = (heal() != null) ? DraneZo.Annotations.WidgetAnnotation.GetFlags(heal()) : this.flags;
                return (ff & (1 << 14)) == (1 << 14);
            }
            set
            {
                SetFlag(1 << 14, value);
            }
        }

        internal override void BuildWidgetDictionary(DocumentContext context)
        {
            base.BuildWidgetDictionary(context);
            heam().RemoveChild(MessageLookup.GetString(1580725613));
            heam().RemoveChild(MessageLookup.GetString(1580230355));
            heam().SetChild(MessageLookup.GetString(1581196324), new PathReference(MessageLookup.GetString(1581216402)));
            // 49152 is 1<<15 plus 1<<14, so it includes the bit that NoToggleToOff tests.
            heam().SetChild(MessageLookup.GetString(1581219054), new NumericValue4(49152d));
            heam().SetChild(MessageLookup.GetString(1581036086), new JsonArrayNode(context));

            DictionaryNode characteristics = new DictionaryNode(context);
            characteristics.AddChild(MessageLookup.GetString(1580566002), new PathReference(MessageLookup.GetString(1580566002)));
            characteristics.AddChild(MessageLookup.GetString(1580565906), new NumericValue4(0d));
            heam().AddChild(MessageLookup.GetString(1581216291), characteristics);

            DictionaryNode states = new DictionaryNode(context);
            JsonArrayNode outline2 = new JsonArrayNode(context);
            states.AddChild(MessageLookup.GetString(1581218762), outline2);
            states.AddChild(MessageLookup.GetString(1581036232), new NumericValue4(0d));
            outline2.Add(new NumericValue4(1d));

            heam().AddChild(MessageLookup.GetString(1581218963), states);
            // This runs last so the child widgets refresh against the entries written above.
            RefreshAppearance();
        }

        internal override void RefreshAppearance()
        {
            // This must come before the loop so that the group holds the first option's entries
            // before each child redraws from them.
            InheritFromFirstOption();
            for (int i = 1; i <= Count; i++)
            {
                var tmpOpt = Options[i];
                RadioButtonOptionField fieldTemp = this[i] as RadioButtonOptionField;
                fieldTemp.ReadOptionName();
                fieldTemp.RefreshAppearance();
            }
        }

        /// <summary>
        /// Draws a circle as two cubic curves, each spanning half of it from (x-r,y) to (x+r,y).
        /// The control points sit 4/3·r above or below the centre. For example, r=3 gives c=4.
        /// </summary>
        private void AddCircle(List<Operator> oper, double x, double y, double r) //Circle
        {
            double c = 4d / 3d * r;
            oper.Add(new MoveTo(x - r, y));
            oper.Add(new CurveTo(x - r, y + c, x + r, y + c, x + r, y));
            oper.Add(new CurveTo(x + r, y - c, x - r, y - c, x - r, y));
        }

        /// <summary>
        /// Adds a new RadioButtonOptionField. Note that the widget annotation will not be placed on any particular page, 
        /// you need to access page's annotations collection or each radio button field and add them explicitly.
        /// </summary>
        /// <param name="newItem">The new item.</param>
        /// <exception cref="ArgumentNullException">If the option name of <paramref name="newItem"/> is null or empty string.</exception>
        /// <exception cref="ArgumentException">If the option name of <paramref name="newItem"/> duplicates existing option.</exception>
        public void Add(RadioButtonOptionField newItem)
        {
            //Add option to options collection
            base.AddOption(newItem.ReadOptionName());

            //Create annotation dictionary and set initial values
            if (newItem.heam() == null)
            {
                // A dictionary is created only for an item that has none, using the document kept
                // by the Document constructor.
                newItem.Initialize(hdzv, newItem.Rect);
            }

            //Group all widget annotations into parent field
            IChannelState tmpAnnot = newItem.heal();
            // Each widget gets these entries, including a link to this group's dictionary and the
            // unselected appearance state. Entries already present on the item are replaced.
            if (!tmpAnnot.__na9da9eac0c02df734c1add76().ContainsKey(MessageLookup.GetString(1580665644)) || tmpAnnot.__na9da9eac0c02df734c1add76()[MessageLookup.GetString(1580665644)].__na9da9eac0c02df734c1add76() == null)
            {
                tmpAnnot.__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1580665644), new DictionaryNode(heal()));
            }
            if (heam().ContainsKey(MessageLookup.GetString(1580727666)))
            {
                tmpAnnot.__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1580727666), heam()[MessageLookup.GetString(1580727666)]);
            }
            tmpAnnot.__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1580231945), heal());
            tmpAnnot.__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1580565794), new NumericValue4(4d));
            tmpAnnot.__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1581216452), new PathReference(MessageLookup.GetString(1581164895)));

            //Fix Appearance states to match widget option value
            newItem.RefreshAppearance();

            //Add widget annotation into fields annotation list
            hhqm(newItem);
            // This is set only after the widget has been added to the group.
            newItem.radioGroup = this;
        }

        /// <summary>
        /// Adds a new option to the collection. Neither page nor form do not contain a reference to newly created widget annotation 
        /// so it should be placed to the page or form explicitly.
        /// </summary>
        /// <param name="optionName">Name of the option.</param>
        /// <param name="rect">Location of the field.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="optionName"/> is null or empty string.</exception>
        /// <exception cref="ArgumentException">If <paramref name="optionName"/> duplicates existing option.</exception>
        public void AddOption(string optionName, Rectangle rect)
        {
            // Call internal method to add options collection
            base.AddOption(optionName);

            // The name is validated by base.AddOption before any widget or array is created, so a
            // null, empty or duplicate name changes nothing.
            var radioButtonOptionField = new RadioButtonOptionField(heau(), rect);
            radioButtonOptionField.SetOptionName(optionName);
            radioButtonOptionField.Rect = rect;

            //Create parent field hierarchy if missing
            if (heau().hjxy.__n5fec31c1d8b52bf0bb64d73d().__n62e99e889e13b7fffc036db5() == null)
            {
                heau().hjxy.__n5fec31c1d8b52bf0bb64d73d().__ne1251402b3baf63d732ec8cd(new JsonArrayNode(heau().hjxy));
            }

            if (radioButtonOptionField.heam() == null)
            {
                radioButtonOptionField.Initialize(heau(), radioButtonOptionField.Rect);
            }

            heau().hjxy.__n5fec31c1d8b52bf0bb64d73d().__n62e99e889e13b7fffc036db5().Add(radioButtonOptionField.heal());

            // Synchronize properties from parent
            IChannelState widget = radioButtonOptionField.heal();
            widget.__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1580665644), new DictionaryNode(heal()));
            if (heam().ContainsKey(MessageLookup.GetString(1580727666)))
            {
                widget.__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1580727666), heam()[MessageLookup.GetString(1580727666)]);
            }
            widget.__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1580231945), heal());
            widget.__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1580565794), new NumericValue4(4d));
            widget.__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1581216452), new PathReference(MessageLookup.GetString(1581164895)));

            //Fix Appearance states to match widget option value
            radioButtonOptionField.ReadOptionName();
            radioButtonOptionField.RefreshAppearance();

            hhqm(radioButtonOptionField);
        }

        /// <summary>
        /// Adds a new option to the collection. Neither page nor form do not contain a reference to newly created widget annotation 
        /// so it should be placed to the page or form explicitly.
        /// </summary>
        /// <param name="optionName">Name of the option.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="optionName"/> is null or empty string.</exception>
        /// <exception cref="ArgumentException">If <paramref name="optionName"/> duplicates existing option.</exception>
        public override void AddOption(string optionName)
        {
            // The new option is stacked 16 units below the lowest widget, starting from the
            // group's top edge. For example, with URY 700 and widgets whose LLY is 684 and 668,
            // the new rectangle spans from 652 to 668 across the group's x range.
            const double kidSize = 16;

            //find the invisible location
            double top = Rect.URY;
            foreach (DraneZo.Annotations.WidgetAnnotation field in this)
            {
                if (field.Rect.LLY <= top)
                {
                    top = field.Rect.LLY;
                }
            }
            AddOption(optionName, new Rectangle(Rect.LLX, top - kidSize, Rect.URX, top, true));
        }

        /// <summary>
        /// Sets the position of the symbol representing bottom-left corner of the first (visually)
        /// radio button.
        /// </summary>
        public override void SetPosition(Point point)
        {
            // Moves every widget by the same offset, which keeps their spacing. For example, with
            // an origin of (100,200), a widget at (120,230) and a point of (10,10), the widget
            // ends at (30,40).
            Point oldPos = GetOrigin();
            foreach (DraneZo.Annotations.WidgetAnnotation annotation in this)
            {
                double x = point.X + annotation.Rect.LLX - oldPos.X;
                double y = point.Y + annotation.Rect.LLY - oldPos.Y;
                annotation.Rect = new Rectangle(x, y, x + annotation.Rect.Width, y + annotation.Rect.Height, true);
            }
        }

        /// <summary>
        /// Takes the smallest LLX and the smallest LLY independently, so the result need not be a
        /// corner of any single widget. It is (0,0) when there are no widgets.
        /// </summary>
        private Point GetOrigin()
        {
            double x = 0;
            double y = 0;
            int index = 0;
            foreach (DraneZo.Annotations.WidgetAnnotation annotation in this)
            {
                if (index == 0)
                {
                    x = annotation.Rect.LLX;
                    y = annotation.Rect.LLY;
                }
                else
                {
                    if (x > annotation.Rect.LLX)
                    {
                        x = annotation.Rect.LLX;
                    }
                    if (y > annotation.Rect.LLY)
                    {
                        y = annotation.Rect.LLY;
                    }
                }
                index++;
            }
            return new Point(x, y);
        }

        /// <summary>
        /// Gets the pageIndex where form appears.
        /// </summary>
        public override int PageIndex
        {
            get
            {
                // With at least one widget, the page is taken from the first one.
                return (Count > 0) ? ((Field)(object)this[1]).PageIndex : base.PageIndex;
            }
        }

        /// <summary>
        /// Copies these entries from the first option only when the group lacks them. Existing
        /// values are never overwritten.
        /// </summary>
        private void InheritFromFirstOption()
        {
            if (Count > 0)
            {
                if (!heam().ContainsKey(MessageLookup.GetString(1581219054)))
                {
                    heam().AddChild(MessageLookup.GetString(1581219054), this[1].heam()[MessageLookup.GetString(1581219054)]);
                }
                if (!heam().ContainsKey(MessageLookup.GetString(1581196324)))
                {
                    heam().AddChild(MessageLookup.GetString(1581196324), this[1].heam()[MessageLookup.GetString(1581196324)]);
                }
            }
        }

        /// <summary>
        /// Gets or sets the field's value.
        /// </summary>
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                if (heam().ContainsKey(MessageLookup.GetString(1580231742)))
                {
                    base.Value = value;
                    return;
                }
                // Without the key, a value is accepted only when some appearance state name ends
                // with this separator plus the value. Otherwise the unselected state is stored.
                // Both ActiveState and hhqp receive the same value.
                bool flag = false;
                foreach (string key in this.States.Keys)
                {
                    if (key.EndsWith(MessageLookup.GetString(1580704052) + value))
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    value = MessageLookup.GetString(1581164895);
                }
                ActiveState = value;
                hhqp(value);
            }
        }

        internal bool GetClearOthersOnSelect()
        {
            return this.clearOthersOnSelect;
        }

        internal void SetClearOthersOnSelect(bool resetOthers)
        {
            clearOthersOnSelect = resetOthers;
        }

        /// <inheritdoc />
        internal override FieldExportData ExportState(out FieldSerializationResult result, ExportFieldsOptions opt)
        {
            FieldExportData jio = base.ExportState(out result, opt);
            jio.FieldType = FieldType.Radio;
            //Serializing child fields
            ExportChildFields(jio, result, opt);
            return jio;
        }

        private void ExportChildFields(FieldExportData jio, FieldSerializationResult result, ExportFieldsOptions opt)
        {
            if (heam().ContainsKey(MessageLookup.GetString(1580231742)))
            {
                if (jio.ChildFields == null)
                {
                    jio.ChildFields = new List<FieldExportData>();
                }
                // A child whose status is worse than OK is reported under its name, which is empty
                // if it produced no data. The loop still goes on, and children with no data are
                // left out.
                foreach (DraneZo.Annotations.WidgetAnnotation child in this)
                {
                    FieldExportData kidJio = child.ToFieldData(out FieldSerializationResult r, opt);
                    string kidName = kidJio != null ? kidJio.Name : string.Empty;
                    if (r != null)
                    {
                        if (r.FieldSerializationStatus > FieldSerializationStatus.OK)
                        {
                            result.ReportStatus(r.FieldSerializationStatus, String.Format(MessageLookup.GetString(1581029310), kidName));
                        }
                    }
                    if (kidJio != null)
                    {
                        jio.ChildFields.Add(kidJio);
                    }
                }
            }
        }

        internal override FieldSerializationResult ImportState(FieldExportData fieldDescription, ImportFieldsOptions options)
        {
            FieldSerializationResult result = base.ImportState(fieldDescription, options);
            // A null value leaves the stored value as it was. The base import runs first, and hebi
            // runs after the value is written.
            if (fieldDescription.Value != null)
            {
                heam().AddChild(MessageLookup.GetString(1580565914), new PathReference(fieldDescription.Value));
            }
            hebi(fieldDescription, options, result);
            return result;
        }
    }
}
