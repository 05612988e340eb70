using System;
using System.Collections.Generic;

namespace DraneZo.Forms
{
    /// <summary>
    /// A form field that can contain one of a number of choices.
    /// </summary>
    /// <remarks>
    /// A choice field can contain a list of text items that are shown to the user.
    /// Depending on the field settings, the user can select only one of its item or several ones.
    /// </remarks>
    public abstract class ChoiceField : Field
    {
        /// <summary>
        /// -1 is the no-selection value that Selected returns and that its setter takes to clear
        /// the field.
        /// </summary>
        protected const int ValueNotSelected = -1;

        /// <summary>
        /// List of options that form the range of possible values for the field.
        /// </summary>
        private OptionCollection _options;

        /// <summary>
        /// When set, any change to this field will result in a call to the associated field actions.
        /// </summary>
        public bool CommitImmediately
        {
            get => (DraneZo.Annotations.WidgetAnnotation.GetFieldFlags(GetEngineObject()) & 67108864) != 0;
            set => base.SetFieldFlag(67108864, value);
        }

        /// <summary>
        /// Whether a combo box allows multiple selections or not.
        /// When true multiple items can be selected from the items list.
        /// </summary>
        /// <seealso cref="P:DraneZo.Forms.ChoiceField.SelectedItems" />
        /// <seealso cref="P:DraneZo.Forms.ChoiceField.Selected" />
        public bool MultiSelect
        {
            get => (DraneZo.Annotations.WidgetAnnotation.GetFieldFlags(GetEngineObject()) & 2097152) != 0;
            set => base.SetFieldFlag(2097152, value);
        }

        /// <summary>
        /// The index (1-relative) of the selected option, or -1 to select nothing.
        /// </summary>
        /// <seealso cref="P:DraneZo.Forms.ChoiceField.MultiSelect" />
        public virtual int Selected
        {
            get
            {
                // A plain string value is read first. When the entry is an array instead, its
                // first element stands for the whole selection.
                var value = PdfUtilities.ReadStringItem(base.ToBaseDictionary(), StringTable5.Lookup(-844883851));
                if (value is null)
                {
                    var array = PdfUtilities.GetItemList(ToBaseDictionary(), StringTable5.Lookup(-844883851));
                    if (array != null)
                    {
                        if (array.Count > 0)
                        {
                            value = array[0].ToString();
                        }
                    }
                }

                var item = Options[value];
                bool flag;
                // Gives -1 when there is no value or no option matches it, so text that no option
                // holds still reads as "nothing selected".
                if (value is not null)
                {
                    flag = item is not null;
                }
                else
                {
                    flag = false;
                }

                if (flag)
                {
                    return item.Index;
                }
                else
                {
                    return -1;
                }
            }

            set
            {
                // Only 1..Options.Count writes an option's export value as text, and -1 clears the
                // text. Zero and other out-of-range values leave the text as it is, but the index
                // array below is still updated.
                if (value > 0 && value <= Options.Count)
                {
                    SetText(Options[value].Value);
                }
                else if (value == -1)
                {
                    SetText(string.Empty);
                }

                // The index array has to exist before the code below indexes into it.
                if (!ToBaseDictionary().Contains(StringTable5.Lookup(-844737606)))
                {
                    ToBaseDictionary().Add(StringTable5.Lookup(-844737606), new PdfArray2((INodeContainer)GetEngineObject()));
                }

                // Multi-select keeps the stored 0-based indices ascending by inserting value-1
                // before the first larger entry. With [0,3] and value 3, 2 goes in at position 1,
                // giving [0,2,3]. An index that is already present is inserted again after its
                // equal.
                if (MultiSelect && value != -1)
                {
                    var flag = false;
                    var num = 0;
                    foreach (var i in ToBaseDictionary()[StringTable5.Lookup(-844737606)].ToArrayList())
                    {
                        if (i.IsNumber() && i.ToNumber().ToInt() > value - 1)
                        {
                            ToBaseDictionary()[StringTable5.Lookup(-844737606)].ToArrayList().Insert(new PdfNumber((double)(value - 1)), num);
                            flag = true;
                            break;
                        }

                        num++;
                    }

                    // No larger entry was found, so num equals the count and the index is
                    // appended.
                    if (!flag)
                    {
                        ToBaseDictionary()[StringTable5.Lookup(-844737606)].ToArrayList().Insert(new PdfNumber((double)(value - 1)), num);
                    }
                }
                else
                {
                    // Single-select empties the array and then stores at most one 0-based index.
                    // An out-of-range value leaves it empty.
                    while (ToBaseDictionary()[StringTable5.Lookup(-844737606)].ToArrayList().Count() > 0)
                    {
                        ToBaseDictionary()[StringTable5.Lookup(-844737606)].ToArrayList().RemoveAt(0);
                    }

                    if (value > 0 && value <= Options.Count)
                    {
                        ToBaseDictionary()[StringTable5.Lookup(-844737606)].ToArrayList().Add(new PdfNumber((double)(value - 1)));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets an options which need to select in <see cref="P:DraneZo.Forms.ChoiceField.Options" /> by index.
        /// If <see cref="P:DraneZo.Forms.ChoiceField.MultiSelect" /> to true, user can select more then one options in <see cref="P:DraneZo.Forms.ChoiceField.Options" />.
        /// </summary>
        public virtual int[] SelectedItems
        {
            get
            {
                int[] value = null;
                // In multi-select mode, a single string value gives a one-element array, which is
                // -1 if no option matches.
                if (MultiSelect)
                {
                    var value2 = PdfUtilities.ReadStringItem(base.ToBaseDictionary(), StringTable5.Lookup(-844883851));
                    if (value2 is not null)
                    {
                        var item = Options[value2];
                        return new int[] { item is not null ? item.Index : -1 };
                    }

                    // For an array of values, each position maps to its option's index or to -1.
                    // When neither form is stored the getter returns null.
                    var list = PdfUtilities.GetItemList(ToBaseDictionary(), StringTable5.Lookup(-844883851));
                    if (list is not null)
                    {
                        value = new int[list.Count];
                        for (var i = 0; i < list.Count; i++)
                        {
                            var text = list[i].ToString();
                            var option = Options[text];
                            if (option is not null)
                            {
                                value[i] = option.Index;
                            }
                            else
                            {
                                value[i] = -1;
                            }
                        }
                    }
                }
                else
                {
                    // Single-select always returns exactly one element, -1 when nothing is
                    // selected.
                    return new int[] { Selected };
                }

                return value;
            }

            set
            {
                // Null clears the selection in either mode.
                if (value == null)
                {
                    Selected = -1;
                    if (MultiSelect)
                    {
                        ToBaseDictionary().Remove(StringTable5.Lookup(-844737606));
                    }
                }
                else if (MultiSelect)
                {
                    var arrayCollection = new PdfArray2((INodeContainer)GetEngineObject());
                    var dictionaryCollection = new PdfArray2((INodeContainer)GetEngineObject());
                    if (value != null)
                    {
                        // Array.Sort reorders the caller's array in place. Indices and export
                        // values are stored in the same ascending order: {3,1} gives indices [0,2]
                        // and the values of options 1 and 3.
                        Array.Sort(value);
                        for (var i = 0; i < value.Length; i++)
                        {
                            var num = value[i];
                            arrayCollection.Add(new PdfNumber((double)(num - 1)));
                            dictionaryCollection.Add(new PdfString((INodeContainer)GetEngineObject(), Options[num].Value));
                        }
                    }

                    // Both entries are replaced whole, so earlier selections are not merged in.
                    ToBaseDictionary().Set(StringTable5.Lookup(-844737606), arrayCollection);
                    ToBaseDictionary().Set(StringTable5.Lookup(-844883851), dictionaryCollection);
                }
                else
                {
                    // A non-null array is refused when MultiSelect is off.
                    throw new Exception(StringTable5.Lookup(-844303717));
                }
            }
        }

        /// <summary>
        /// Collection of selectable options.
        /// </summary>
        /// <remarks>
        /// The collection of options associated with the field.
        /// </remarks>
        public virtual OptionCollection Options =>
            _options ?? (_options = new OptionCollection(new NodeCollection(ToBaseDictionary(), this)));

        /// <summary>
        /// This uses the _options field directly, so Options must have been read at least once or
        /// _options is still null. Unlike AddOption, it does not refresh the appearance.
        /// </summary>
        internal void ReplaceOptions(List<string> optionNames)
        {
            string value = null;
            _options.Clear();
            foreach (var text in optionNames)
            {
                value = text;
                _options.Add(value);
            }
        }

        /// <summary>
        /// Add a new selection to this template.
        /// </summary>
        /// <param name="optionName">The new option to add. This is equivalent to specifying the same string for both export value and name.</param>
        public virtual void AddOption(string optionName)
        {
            Options.Add(optionName);
            // Redraws so the widget shows the changed option list.
            RefreshAppearance();
        }

        /// <summary>
        /// Add a new selection to this template, using both export value and name.
        /// </summary>
        /// <param name="export">The value to return from when this field enabled</param>
        /// <param name="name">The name for the option presented to the user.</param>
        public virtual void AddOption(string export, string name)
        {
            Options.Add(export, name);
            RefreshAppearance();
        }

        /// <summary>
        /// Delete a selection.
        /// </summary>
        /// <param name="optionName">The option to remove.</param>
        public virtual void DeleteOption(string optionName)
        {
            RadioButtonOptionField radioButtonOptionField = null;
            // After removing the option, only the first child RadioButtonOptionField with the same
            // OptionName is taken off. It is detached from this field, deleted from the form, then
            // detached itself.
            Options.Remove(optionName);
            foreach (DraneZo.Annotations.WidgetAnnotation widgetAnnotation in this)
            {
                radioButtonOptionField = widgetAnnotation as RadioButtonOptionField;
                if (radioButtonOptionField is null)
                {
                    continue;
                }

                if (radioButtonOptionField.OptionName == optionName)
                {
                    DetachWidget(radioButtonOptionField);
                    HandlerDocument.Form.Delete((Field)radioButtonOptionField);
                    radioButtonOptionField.Detach();
                    return;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value of the field.
        /// This property sets Index of the field to an index of found option by its name
        /// or sets Index to -1 if field does't have option with this name.
        /// </summary>
        /// <seealso cref="P:DraneZo.Forms.Field.Value" />
        /// <seealso cref="P:DraneZo.Forms.ChoiceField.MultiSelect" />
        public override string Value
        {
            get => base.Value;
            set
            {
                // A matching option is selected by index, and the Selected setter writes its
                // export value as text.
                var option = Options[value];
                if (option is not null)
                {
                    Selected = option.Index;
                }
                else
                {
                    // Selected = -1 clears the text, so the free text must be written after it.
                    // The index array is removed last so that no stale index stays next to text
                    // that no option holds.
                    Selected = -1;
                    SetText(value);
                    base.ToBaseDictionary().Remove(StringTable5.Lookup(-844737606));
                }
            }
        }
    }
}
