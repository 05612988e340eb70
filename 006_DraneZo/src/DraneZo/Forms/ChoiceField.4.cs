namespace DraneZo.Forms
{
    using System;
    using System.Collections.Generic;
    using DraneZo.Annotations;


    /// <summary>
    /// Represents the choice field.
    /// According to "PDF 32000-1:2008, 12.7.4.4"
    /// Choice fields include list boxes and combo boxes—descriptive text followed by one or more choices.
    /// </summary>
    /// <seealso cref="DraneZo.Forms.Field" />
    public abstract class ChoiceField : Field
    {
        /// <summary>
        /// Created on first access from the field dictionary and reused afterwards.
        /// </summary>
        private OptionCollection optionStore;

        internal ChoiceField(FieldDictionary val, Document doc) : base(val, doc)
        { }

        internal ChoiceField()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ChoiceField class, specifying the location and dimensions
        /// of the field on a page.
        /// </summary>
        /// <param name="page">Specifies the annotation's target page. This must not be null.</param>
        /// <param name="rect">Specifies the location of the widget on the page. This must not be null.</param>
        public ChoiceField(Page page, Rectangle rect) : base(page, rect)
        { }

        /// <summary>
        /// Initializes a new instance of the ChoiceField class, specifying the location and dimensions
        /// of the field on a page.
        /// </summary>
        public ChoiceField(Document doc) : base(doc)
        { }

        /// <summary>
        /// Initializes a new instance of the ChoiceField class, specifying the location and dimensions
        /// of the field on a page.
        /// </summary>
        /// <param name="doc">Specifies the document for adding button.</param>
        /// <param name="rect">Specifies the area to draw the widget in default user space units.
        /// Specify ‘Rect’ function to avoid checking.</param>
        public ChoiceField(Document doc, Rectangle rect) : base(doc, rect)
        { }

        /// <summary>
        /// Gets or sets a value indicating whether [commit immediately].
        /// </summary>
        /// <value><c>true</c> if [commit immediately]; otherwise, <c>false</c>.</value>
        /// <capability>Commit immediately when selecting new value.</capability>
        public bool CommitImmediately
        {
            get
            {
                // Bit 1 << 26 of the field flags. The getter and setter must use the same bit.
                return (WidgetAnnotation.GetWidgetFlags((IPdfValue)this.GetEngineObject()) & 67108864) != 0;
            }

            set
            {
                this.SetFlag(67108864, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [multi select].
        /// </summary>
        /// <value><c>true</c> if [multi select]; otherwise, <c>false</c>.</value>
        /// <capability>Set multi selectablility.</capability>
        public bool MultiSelect
        {
            get
            {
                // Bit 1 << 21 of the field flags. SelectedItems and the Selected setter branch on
                // it.
                return (WidgetAnnotation.GetWidgetFlags((IPdfValue)this.GetEngineObject()) & 2097152) != 0;
            }

            set
            {
                this.SetFlag(2097152, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected index of the widget.
        /// </summary>
        /// <value>The selected index.</value>
        /// <capability>Get or set the selected index of the widget.</capability>
        public virtual int Selected
        {
            get
            {

                // V may be a single name or an array. For an array, only the first entry is used.
                string s = DictionaryHelper.GetName(AnnotationDictionary, Annotation.ANNOTATION_V);
                if (s == null)
                {
                    List<IPdfValue> vs = DictionaryHelper.GetArray(AnnotationDictionary, Annotation.ANNOTATION_V);
                    if (vs != null && vs.Count > 0)
                    {
                        s = vs[0].ToString();
                    }
                }
                Option o = Options[s];
                // Returns the option's Index, or -1 when V is missing or names no option.
                if (s != null && o != null)
                {
                    return o.Index;
                }

                return -1;
            }

            set
            {
                if (value > 0 && value <= Options.Count)
                {
                    SetValueInternal(Options[value].Value);
                }
                else if (value == -1)
                {
                    SetValueInternal(string.Empty);
                }
                if (!AnnotationDictionary.Contains(Annotation.ANNOTATION_I))
                {
                    AnnotationDictionary.Set(Annotation.ANNOTATION_I, new PdfArray((PdfContext)this.GetEngineObject()));
                }

                #region selecting multiple values
                if (this.MultiSelect && value != -1)
                {
                    bool isChanged = false;

                    int changingIndex = 0;
                    foreach (IPdfValue entry in
                        (PdfArray)AnnotationDictionary[Annotation.ANNOTATION_I].Value)
                    {
                        if (entry.IsDirect() && ((NumberValue)entry).IntValue > value - 1)
                        {
                            ((PdfArray)AnnotationDictionary[Annotation.ANNOTATION_I].Value).Insert(
                                new NumberValue(value - 1), changingIndex);
                            isChanged = true;
                            // The loop stops right after inserting, so the array is not enumerated
                            // again after the change.
                            break;
                        }
                        changingIndex++;
                    }
                    // No larger entry was found, so the index is appended at the end.
                    if (!isChanged)
                    {
                        ((PdfArray)AnnotationDictionary[Annotation.ANNOTATION_I].Value).Insert(
                            new NumberValue(value - 1), changingIndex);
                        return;
                    }
                }/* selecting single value */
                else
                {
                    while (((PdfArray)AnnotationDictionary[Annotation.ANNOTATION_I].Value).Count > 0)
                    {
                        ((PdfArray)AnnotationDictionary[Annotation.ANNOTATION_I].Value).Delete(0);
                    }
                    if (value > 0 && value <= Options.Count)
                    {
                        ((PdfArray)AnnotationDictionary[Annotation.ANNOTATION_I].Value).Add(
                            new NumberValue(value - 1));
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Gets array of selected item indexes of the widget.
        /// </summary>
        /// <value>The selected item indexes.</value>
        /// <capability>Get or set array of selected item indexes of the widget.</capability>
        public virtual int[] SelectedItems
        {
            get
            {
                int[] sel = null;
                // Multi-select: a name in V gives one index, and an array in V maps each entry,
                // with -1 for unknown values. No V at all returns null.
                if (this.MultiSelect)
                {
                    string s = DictionaryHelper.GetName(AnnotationDictionary, Annotation.ANNOTATION_V);
                    if (s != null)
                    {
                        Option o = Options[s];
                        return new int[] { o != null ? o.Index : -1 };
                    }
                    IList<IPdfValue> vs = DictionaryHelper.GetArray(AnnotationDictionary, Annotation.ANNOTATION_V);
                    if (vs != null)
                    {
                        sel = new int[vs.Count];
                        for (int i = 0; i < vs.Count; i++)
                        {
                            s = vs[i].ToString();
                            Option o = Options[s];
                            if (o != null)
                            {
                                sel[i] = o.Index;
                            }
                            else
                            {
                                sel[i] = -1;
                            }
                        }
                    }
                }
                else
                {
                    // Without multi-select, this is always a one-element array holding Selected,
                    // which may be -1.
                    return new[] { Selected };
                }
                return sel;
            }

            set
            {
                if (value == null)
                {
                    // Null clears the selection through Selected = -1; with multi-select the index
                    // array is dropped as well.
                    Selected = -1;
                    if (this.MultiSelect)
                    {
                        AnnotationDictionary.Delete(Annotation.ANNOTATION_I);
                    }
                    return;
                }
                if (this.MultiSelect)
                {
                    PdfArray arr1 = new PdfArray((PdfContext)this.GetEngineObject());
                    PdfArray arr2 = new PdfArray((PdfContext)this.GetEngineObject());
                    if (value != null)
                    {
                        Array.Sort(value);
                        for (int i = 0; i < value.Length; i++)
                        {
                            int index = value[i];
                            arr1.Add(new NumberValue(index - 1));
                            arr2.Add(new OptionValueItem((PdfContext)this.GetEngineObject(), Options[index].Value));
                        }
                    }
                    AnnotationDictionary.Set(Annotation.ANNOTATION_I, arr1);
                    AnnotationDictionary.Set(Annotation.ANNOTATION_V, arr2);
                }
                else
                {
                    // Setting several items requires MultiSelect to be true first.
                    throw new Exception("Multi-selection is disabled");
                }
            }
        }

        /// <summary>
        /// Gets an array of options.
        /// </summary>
        public virtual OptionCollection Options
        {
            get
            {
                if (optionStore == null)
                {
                    optionStore = new OptionCollection(new FieldWidget(AnnotationDictionary, this));
                }
                return optionStore;
            }
        }

        /// <summary>
        /// Adds the option.
        /// </summary>
        /// <param name="optionName">Name of the option.</param>
        /// <remarks>Exception in case fails.</remarks>
        /// <capability>Add the option.</capability>
        public virtual void AddOption(String optionName)
        {
            Options.Add(optionName);
            // The refresh makes the drawn appearance include the new option.
            RefreshAppearance();
        }

        /// <summary>
        /// Adds the option.
        /// </summary>
        /// <param name="export">The export.</param>
        /// <param name="name">The name.</param>
        /// <remarks>Exception in case fails.</remarks>
        /// <capability>Add the option.</capability>
        public virtual void AddOption(String export, String name)
        {
            Options.Add(export, name);
            RefreshAppearance();
        }

        /// <summary>
        /// Deletes the option.
        /// </summary>
        /// <param name="optionName">Name of the option.</param>
        /// <capability>Delete the option.</capability>
        public virtual void DeleteOption(String optionName)
        {
            Options.Delete(optionName);
        }

        /// <summary>
        /// Gets or sets the value for a widget.
        /// </summary>
        public override String Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                Option option = Options[value];
                if (option != null)
                {
                    Selected = option.Index;
                }
                else
                {
                    SetValueInternal(value);
                    AnnotationDictionary.Delete(Annotation.ANNOTATION_I);
                }
            }
        }
    }
}
