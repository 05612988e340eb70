/*
 * Base for list and combo box fields that keeps the selection in the field dictionary in two
 * forms. One form is the stored value, either a string or a string array keyed by 1580565914. The
 * other is an array of zero-based option positions keyed by 1580727643. Callers see 1-based option
 * indices. Options wraps the same dictionary and is shared by Selected, SelectedItems, Value and
 * the export/import overrides, which convert between the stored forms. Flag properties test bits
 * of the engine object's widget flags and write them through the inherited SetFlag.
 */
using DraneZo.Annotations;
using DraneZo.Operators;
using System;
using System.Collections.Generic;

namespace DraneZo.Forms
{
    /// <summary>
    /// ListBoxField and ComboBoxField base class
    /// </summary>
    public abstract class ChoiceField : Field
    {
        /// <summary>
        /// No selected value;
        /// </summary>
        protected const int ValueNotSelected = -1;

        /// <summary>
        /// Bit masks tested against WidgetAnnotation.GetFlags of the engine object; each property
        /// reports true when its bit is set and writes it back through SetFlag.
        /// </summary>
        private const int CommitOnSelChangeFlag = 0x4000000;

        private const int MultiSelectFlag = 0x200000;

        /// <summary>
        /// Backing store for Options, created on first read. LoadOptions uses it directly, so
        /// Options must have been read before LoadOptions is called.
        /// </summary>
        private OptionCollection field;

        /// <summary>
        ///  Gets or sets whether the field value is committed immediately when the selection changes.
        /// </summary>
        public bool CommitImmediately
        {
            get { return (WidgetAnnotation.GetFlags(GetEngineObject()) & CommitOnSelChangeFlag) != 0; }
            set { SetFlag(CommitOnSelChangeFlag, value); }
        }

        /// <summary>
        /// Gets or sets whether a list box or combo box allows multiple selection.
        /// </summary>
        /// <remarks>
        /// When the <see cref="MultiSelect"/> is disabled, field value saved as string, otherwise - as string array.
        /// </remarks>
        public bool MultiSelect
        {
            get { return (WidgetAnnotation.GetFlags(GetEngineObject()) & MultiSelectFlag) != 0; }
            set { SetFlag(MultiSelectFlag, value); }
        }

        /// <summary>
        /// Gets or sets the index of item, which was selected In the field.
        /// </summary>
        public virtual int Selected
        {
            get
            {
                // The stored value is tried as a plain string first. If it is absent, the first
                // element of the array form is used, so a multi-select field reports the first of
                // its stored values.
                var value = CommonHelpers.GetStringEntry(GetDictionary(), MessageLookup.DecodeString(1580565914));
                if (value == null)
                {
                    var collection = CommonHelpers.GetArrayEntries(GetDictionary(), MessageLookup.DecodeString(1580565914));
                    if (collection != null && collection.Count > 0)
                        value = collection[0].ToString();
                }

                var option = Options[value];
                // Returns -1 when nothing is stored or the stored text matches no option, for
                // example a typed combo box value. Example: a stored array of "b","c" resolves
                // through "b" and returns that option's Index.
                if (value != null && option != null)
                    return option.Index;

                return -1;
            }

            set
            {
                // Indices 1..Count write that option's value, and -1 writes an empty string. Any
                // other number, such as 0 or Count+1, leaves the raw value unchanged but still
                // goes through the position-array steps below.
                if (value > 0 && value <= Options.Count)
                    SetRawValue(Options[value].Value);
                else if (value == -1)
                    SetRawValue(String.Empty);

                // The position array must exist before the loops below read it through the
                // indexer.
                if (!GetDictionary().ContainsKey(MessageLookup.DecodeString(1580727643)))
                    GetDictionary().SetChild(MessageLookup.DecodeString(1580727643), new JsonArrayNode((DocumentContext)GetEngineObject()));

                // In multi-select mode the zero-based position value-1 is inserted before the
                // first entry larger than it, so an ascending array stays ascending. Example:
                // [0,3] with value 3 inserts 2 at pos 1, giving [0,2,3]. A position that is
                // already present is not larger than itself, so a second copy goes after it. In
                // every other case the array is emptied.
                if (MultiSelect && value != -1)
                {
                    bool added = false;
                    var pos = 0;
                    foreach (IStreamObject obj in GetDictionary()[MessageLookup.DecodeString(1580727643)].GetSdl())
                    {
                        // Entries with no numeric value are never compared, but pos still advances
                        // past them so the insert position stays aligned with the list.
                        if (obj.HasSm())
                        {
                            if (obj.GetSm().IntValue() > value - 1)
                            {
                                GetDictionary()[MessageLookup.DecodeString(1580727643)].GetSdl().Insert(new NumericValue4(value - 1), pos);
                                added = true;
                                break;
                            }
                        }

                        pos++;
                    }

                    // No entry was larger, so the position is appended; pos now equals the entry
                    // count.
                    if (!added)
                        GetDictionary()[MessageLookup.DecodeString(1580727643)].GetSdl().Insert(new NumericValue4(value - 1), pos);
                }
                else
                    while (GetDictionary()[MessageLookup.DecodeString(1580727643)].GetSdl().GetCount() > 0)
                        GetDictionary()[MessageLookup.DecodeString(1580727643)].GetSdl().RemoveAt(0);

                // Only an array left empty by the clearing branch is refilled, with the single
                // position for an in-range index. Example: single-select, Selected = 2 gives [1].
                // After a -1 or out-of-range value the array stays empty.
                if (GetDictionary()[MessageLookup.DecodeString(1580727643)].GetSdl().GetCount() == 0)
                    if (value > 0 && value <= Options.Count)
                        GetDictionary()[MessageLookup.DecodeString(1580727643)].GetSdl().Add(new NumericValue4(value - 1));
            }
        }

        /// <summary>
        /// Gets or sets indices of items, which was selected in the field.
        /// </summary>
        /// <remarks>
        /// When <see cref="MultiSelect"/> disabled, it is similar to <see cref="Selected"/>,
        /// but instead of a field indices it returns an array.
        /// Indices start from 1.
        /// </remarks>
        public virtual int[] SelectedItems
        {
            get
            {
                int x;
                int[] tmp = null;
                // In multi-select mode a single stored string still yields a one-element array.
                // The array form maps each value to its option Index, using -1 for unknown values.
                // If neither form is stored, the getter returns null.
                if (MultiSelect)
                {
                    {
                        var val = CommonHelpers.GetStringEntry(GetDictionary(), MessageLookup.DecodeString(1580565914));
                        if (val != null)
                        {
                            var opt = Options[val];
                            return new[] { opt != null ? opt.Index : -1 };
                        }
                    }

                    {
                        var coll = CommonHelpers.GetArrayEntries(GetDictionary(), MessageLookup.DecodeString(1580565914));
                        if (coll != null)
                        {
                            tmp = new int[coll.Count];
                            for (x = 0; x < coll.Count; x++)
                            {
                                var val = coll[x].ToString();
                                var opt = Options[val];
                                if (opt != null)
                                    tmp[x] = opt.Index;
                                else
                                    tmp[x] = -1;
                            }
                        }
                    }
                }
                else
                    return new[] { Selected };

                return tmp;
            }

            set
            {
                // Null clears the selection through Selected; with multi-select the index array is
                // dropped as well.
                if (value == null)
                {
                    Selected = ValueNotSelected;
                    if (MultiSelect)
                        GetDictionary().RemoveChild(MessageLookup.DecodeString(1580727643));
                    return;
                }

                // Array.Sort reorders the caller's array in place. Each 1-based index becomes a
                // zero-based position plus that option's value, kept as parallel arrays. Example:
                // {3,1} writes positions [0,2] and the values of options 1 and 3.
                if (MultiSelect)
                {
                    var indicesArray = new JsonArrayNode((DocumentContext)GetEngineObject());
                    var valuesArray = new JsonArrayNode((DocumentContext)GetEngineObject());
                    if (value != null)
                    {
                        Array.Sort(value);
                        for (int x = 0; x < value.Length; x++)
                        {
                            var index = value[x];
                            indicesArray.Add(new NumericValue4(index - 1));
                            valuesArray.Add(new EncodedText2((DocumentContext)GetEngineObject(), Options[index].Value));
                        }
                    }

                    GetDictionary().AddChild(MessageLookup.DecodeString(1580727643), indicesArray);
                    GetDictionary().AddChild(MessageLookup.DecodeString(1580565914), valuesArray);
                }
                else
                    throw new Exception(MessageLookup.DecodeString(1581039083));
            }
        }

        /// <summary>
        /// Gets the items of the field.
        /// </summary>
        public virtual OptionCollection Options
        {
            // The collection is created once and cached, so every caller sees the same
            // OptionCollection over the field dictionary.
            get { return field ?? (field = new OptionCollection(new OptionSource(GetDictionary(), this))); }
        }

        /// <summary>
        /// Replaces the cached options with the given strings, keeping their order.
        /// </summary>
        internal void LoadOptions(List<string> options)
        {
            string option = null;
            field.Clear();
            foreach (string str in options)
            {
                option = str;
                field.AddItem(option);
            }
        }

        /// <summary>
        /// Adds the item to items of the field.
        /// </summary>
        /// <param name="optionName">The name of the option.</param>
        public virtual void AddOption(string optionName)
        {
            // Appearances are rebuilt after each change so the drawn list matches the new options.
            Options.AddItem(optionName);
            UpdateAppearances();
        }

        /// <summary>
        /// Adds the item to items of the field.
        /// </summary>
        /// <param name="export">The export value of the option.</param>
        /// <param name="name">The name of the option.</param>
        public virtual void AddOption(string export, string name)
        {
            Options.AddItem(export, name);
            UpdateAppearances();
        }

        /// <summary>
        /// Removes the item from items of the field.
        /// </summary>
        /// <param name="optionName">The name of the option.</param>
        public virtual void DeleteOption(string optionName)
        {
            // After the option is removed, only the first child widget that is a
            // RadioButtonOptionField with the same OptionName is detached. It is taken off this
            // field and the form, and its options are registered again. Other widgets are skipped.
            RadioButtonOptionField radioField = null;
            Options.RemoveItem(optionName);
            foreach (var widget in this)
            {
                var rb = widget as RadioButtonOptionField;
                if (rb != null)
                    radioField = rb;
                else
                    continue;

                if (radioField.OptionName == optionName)
                {
                    RemoveWidget(radioField);
                    DocumentSource2.Form.Delete(radioField);
                    radioField.RegisterOptions();
                    break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the field.
        /// </summary>
        public override string Value
        {
            get { return base.Value; }
            set
            {
                // Text that matches an option goes through Selected, which keeps the position
                // array in step. Other text is stored as-is, with the selection cleared and the
                // position array removed.
                var option = Options[value];
                if (option != null)
                {
                    Selected = option.Index;
                    return;
                }

                Selected = ValueNotSelected;
                SetRawValue(value);
                GetDictionary().RemoveChild(MessageLookup.DecodeString(1580727643));
            }
        }

        internal override FieldExportData ExportState(out FieldSerializationResult result, ExportFieldsOptions options)
        {
            var fe = base.ExportState(out result, options);
            if (GetDictionary().ContainsKey(MessageLookup.DecodeString(1581036086)))
            {
                // Option values are copied only when the options key is present. The indexer is
                // 1-based, so fe.Options[0] holds Options[1].Value.
                fe.Options = new string[Options.Count];
                for (var i = 0; i < Options.Count; i++)
                    fe.Options[i] = Options[i + 1].Value;
            }

            if (GetDictionary().ContainsKey(MessageLookup.DecodeString(1580727643)))
                fe.Indexes = FormFieldTransfer.GetPageIndexes(GetDictionary()[MessageLookup.DecodeString(1580727643)]);

            // The value is exported only when it is actually stored, so an unset field leaves
            // fe.Value as the base left it.
            if (GetDictionary().ContainsKey(MessageLookup.DecodeString(1580565914)))
                fe.Value = Value;

            if (GetDictionary().ContainsKey(MessageLookup.DecodeString(1581196543)))
            {
                // The default value is exported only when its entry resolves through GetEpg to a
                // non-null text object.
                var it = GetDictionary()[MessageLookup.DecodeString(1581196543)].GetEpg();
                if (it != null)
                    fe.DefaultValue = it.GetText();
            }

            return fe;
        }

        internal override FieldSerializationResult ImportState(FieldExportData fe, ImportFieldsOptions options)
        {
            var res = base.ImportState(fe, options);
            // Imported options are appended to the existing ones, not swapped in for them.
            if (fe.Options != null)
                for (var i = 0; i < fe.Options.Length; i++)
                    Options.AddItem(fe.Options[i]);

            // The position array is rebuilt only from a non-empty index list; an empty or missing
            // list leaves the dictionary untouched.
            if (fe.Indexes != null && fe.Indexes.Length > 0)
            {
                IMutableNodeList indexes = FormFieldTransfer.CreateAnnotationList(GetDictionary(), fe.Indexes);
                GetDictionary().AddChild(MessageLookup.DecodeString(1580727643), (IStreamObject)indexes);
            }

            return res;
        }
    }
}
