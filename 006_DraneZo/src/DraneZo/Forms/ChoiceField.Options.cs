/*
 * Exposes a choice field's flag switches, its option list and its selection state, all held in the
 * field's annotation dictionary. The selection lives in two entries: a value entry holding a
 * string or an array, and an index array of numbers written as the selected index minus one.
 * Options wraps the same dictionary lazily. The Value setter sends a value that matches an option
 * through Selected, so both entries stay updated together.
 */
namespace DraneZo.Forms
{
    public abstract partial class ChoiceField : Field
    {
        public bool CommitImmediately
        {
            get
            {
                // Tests one bit of the flags that WidgetAnnotation.FieldFlags returns for the
                // current page. The setter passes the same mask to SetFieldFlags.
                return ((Annotations.WidgetAnnotation.FieldFlags(GetPage()) & 67108864) != 0);
            }
            set
            {
                SetFieldFlags(67108864, value);
            }
        }

        
        public bool MultiSelect
        {
            get
            {
                return ((Annotations.WidgetAnnotation.FieldFlags(GetPage()) & 2097152) != 0);
            }
            set
            {
                SetFieldFlags(2097152, value);
            }
        }

        
        /// <summary>
        /// Reads the value entry as a string, or else the first element of an array. It returns
        /// that option's Index, or -1 when there is no value or no matching option.
        /// </summary>
        public virtual int Selected
        {
            get
            {
                string text = DataEntryReader.GetString(AnnotationData, StringTable.Get(-319925987));
                System.Collections.Generic.List<IPdfValue> list;
                if (text == null)
                {
                    list = DataEntryReader.GetArray(AnnotationData, StringTable.Get(-319925987));
                    if (list != null)
                    {
                        if (list.Count > 0)
                        {
                            text = list[0].ToString();
                        }
                    }
                }
                Option option = Options[text];
                if (text != null && option != null)
                {
                    return option.Index;
                }
                return -1;
            }
            set
            {
                // Only values from 1 to Options.Count write an option's value, and -1 clears the
                // value to an empty string. Any other number leaves the raw value alone but still
                // reaches the index-array code below.
                if (value > 0 && value <= Options.Count)
                {
                    SetRawValue(Options[value].Value);
                }
                else if (value == -1)
                {
                    SetRawValue(string.Empty);
                }
                // The index array is created on demand so the following code can always read it.
                if (!AnnotationData.ContainsKey(StringTable.Get(-319899150)))
                {
                    AnnotationData.Add(StringTable.Get(-319899150), new AnnotationAction((FormContext)GetPage()));
                }
                // In multi-select mode the first stored index greater than value - 1 is
                // overwritten, otherwise value - 1 is appended. With [0, 3] and value 2, the entry
                // 3 is replaced by 1, giving [0, 1].
                if (this.MultiSelect && value != -1)
                {
                    bool found = false;
                    int index = 0;
                    foreach (IPdfValue child in AnnotationData[StringTable.Get(-319899150)].GetArray())
                    {
                        if (child.IsNumbericValue() && child.GetNumbericValue().ToInt() > (value - 1))
                        {
                            AnnotationData[StringTable.Get(-319899150)].GetArray().ReplaceAt(new PdfNumberValue((value - 1)), index);
                            found = true;
                            break;
                        }
                        index++;
                    }
                    if (!found)
                    {
                        AnnotationData[StringTable.Get(-319899150)].GetArray().Add(new PdfNumberValue((value - 1)));
                    }
                }
                else
                {
                    // In single-select mode, or for -1, the array is emptied and refilled only for
                    // an in-range value, so -1 leaves it empty.
                    while (AnnotationData[StringTable.Get(-319899150)].GetArray().Count > 0)
                    {
                        AnnotationData[StringTable.Get(-319899150)].GetArray().RemoveAt(0);
                    }
                    if (value > 0 && value <= Options.Count)
                    {
                        AnnotationData[StringTable.Get(-319899150)].GetArray().Add(new PdfNumberValue((value - 1)));
                    }
                }
            }
        }
        
        
        public virtual int[] SelectedItems
        {
            get
            {
                // Returns null in multi-select mode when the value entry is neither a string nor
                // an array.
                int[] indexes = null;
                if (MultiSelect)
                {                    
                    string text = DataEntryReader.GetString(AnnotationData, StringTable.Get(-319925987));
                    if (text != null)
                    {
                        Option option = Options[text];
                        return new int[] { (option != null) ? option.Index : -1 };
                    }
                    System.Collections.Generic.IList<IPdfValue> array = DataEntryReader.GetArray(AnnotationData, StringTable.Get(-319925987));
                    if (array != null)
                    {
                        indexes = new int[array.Count];
                        for (int i = 0; i < array.Count; i++)
                        {
                            string ch = array[i].ToString();
                            Option option = Options[ch];
                            if (option != null)
                                indexes[i] = option.Index;
                            else
                                indexes[i] = -1;
                        }
                    }
                }
                else
                    return new int[] { Selected };
                return indexes;
            }
            set
            {
                // Null clears the selection and, in multi-select mode, drops the index array. A
                // non-null array in single-select mode throws. In multi-select mode the caller's
                // array is sorted in place, and parallel index (i - 1) and value arrays replace
                // both entries.
                if (value == null)
                {
                    Selected = -1;
                    if (MultiSelect)
                        AnnotationData.Remove(StringTable.Get(-319899150));
                }
                else
                {
                    if (MultiSelect)
                    {
                        AnnotationAction indicesArr = new AnnotationAction((FormContext)GetPage());
                        AnnotationAction valuesArr = new AnnotationAction((FormContext)GetPage());
                        if (value != null)
                        {
                            System.Array.Sort(value);
                            for (int i = 0; i < value.Length; i++)
                            {
                                int index = value[i];
                                indicesArr.Add(new PdfNumberValue((index - 1)));
                                valuesArr.Add(new PdfStringValue((FormContext)GetPage(), Options[index].Value));
                            }
                        }
                        AnnotationData.UpdateValue(StringTable.Get(-319899150), indicesArr);
                        AnnotationData.UpdateValue(StringTable.Get(-319925987), valuesArr);
                    }
                    else
                        throw new System.Exception(StringTable.Get(-320597762));
                }
            }
        }
        
        
        public virtual OptionCollection Options
        {
            get
            {
                // Created once and reused; it reads and writes the same AnnotationData as the
                // selection properties.
                if (optionCollection == null) optionCollection = new OptionCollection(new OptionSource(AnnotationData, this));
                return optionCollection;
            }
        }

        public virtual void AddOption(string optionName)
        {
            Options.Add(optionName);
            // Widgets are refreshed after an addition, but DeleteOption does not refresh them.
            RefreshWidgetValues();
        }
        public virtual void AddOption(string export, string name)
        {
            Options.Add(export, name);
            RefreshWidgetValues();
        }
        public virtual void DeleteOption(string optionName)
        {
            Options.Delete(optionName);
        }
        
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // The return keeps an option match from reaching the removal of the index array
                // below. A value with no matching option is stored raw and the index array is
                // dropped.
                Option option = Options[value];
                if (option != null)
                {
                    Selected = option.Index;
                    return;
                }
                SetRawValue(value);
                AnnotationData.Remove(StringTable.Get(-319899150));
            }
        }
    }
}
