namespace DraneZo.InteractiveFeatures.Forms {
    public abstract class ChoiceField : Field {
        public bool CommitImmediately {
            get {
                // Tests one bit of the field flags read through GetFlags. The setter changes the
                // same bit through SetFlag.
                return !((DraneZo.InteractiveFeatures.Annotations.WidgetAnnotation.GetFlags(GetEngineObject())&
                          67108864) == 0);
            }
            set {
                SetFlag(67108864, value);
            }
        }

        public bool MultiSelect {
            get {
                return !((DraneZo.InteractiveFeatures.Annotations.WidgetAnnotation.GetFlags(GetEngineObject())&
                          2097152) == 0);
            }
            set {
                SetFlag(2097152, value);
            }
        }

        public virtual int Selected {
            get {
                // V may be a single name or an array. For an array, only the first name is used.
                // When V is missing or the name matches no option, the result is -1.
                string name = PdfConversion.PdfDictionaryHelper.smethod_0(GetEngineDictionary(), "V");
                if (name == null) {
                    System.Collections.IList values = PdfConversion.PdfDictionaryHelper.smethod_3(GetEngineDictionary(), "V");
                    if (values != null && values.Count > 0) {
                        name = values[0] as string;
                    }
                }
                Option option = Options[name];
                if (name != null && option != null) {
                    return option.Index;
                }
                return -1;
            }
            set {
                // Values from 1 to Options.Count select that option's name, -1 clears V to an
                // empty string, and any other value leaves V as it was.
                if (value > 0 && value <= Options.Count) {
                    setValue(Options[value].Name);
                } else if (value == -1) {
                    setValue("");
                }
                if (!GetEngineDictionary().imethod_47("I")) {
                    GetEngineDictionary().imethod_50("I", new PdfModel.PdfArray((PdfModel.IPdfContext) GetEngineObject()));
                }
                if (MultiSelect && value != -1) {
                    bool inserted = false;
                    int position = 0;
                    foreach (PdfModel.IPdfValue item in GetEngineDictionary()["I"].imethod_19()) {
                        if (item.imethod_14() && item.imethod_24().imethod_39() > value - 1) {
                            GetEngineDictionary()["I"].imethod_19().imethod_42(new DorroNix.PdfNumber(value - 1), position);
                            inserted = true;
                            break;
                        }
                        position++;
                    }
                    if (!inserted) {
                        GetEngineDictionary()["I"].imethod_19().imethod_42(new DorroNix.PdfNumber(value - 1), position);
                    }
                } else {
                    while (GetEngineDictionary()["I"].imethod_19().imethod_39() > 0) {
                        GetEngineDictionary()["I"].imethod_19().imethod_44(0);
                    }
                    if (value > 0 && value <= Options.Count) {
                        GetEngineDictionary()["I"].imethod_19().imethod_40(new DorroNix.PdfNumber(value - 1));
                    }
                }
            }
        }

        public virtual int[] SelectedItems {
            get {
                // Without multi-select, the result is a one-element array holding Selected, which
                // can be -1. With multi-select and no V, the result is null.
                if (MultiSelect) {
                    int[] indexes = null;
                    System.Collections.IList values;
                    string single = PdfConversion.PdfDictionaryHelper.smethod_0(GetEngineDictionary(), "V");
                    if (single != null) {
                        values = new string[] { single };
                    } else {
                        values = PdfConversion.PdfDictionaryHelper.smethod_3(GetEngineDictionary(), "V");
                    }
                    if (values != null) {
                        indexes = new int[values.Count];
                        for (int i = 0; i < values.Count; i++) {
                            string name = values[i].ToString();
                            Option option = Options[name];
                            indexes[i] = option.Index;
                        }
                    }
                    return indexes;
                }
                return new int[] { Selected };
            }
            set {
                if (value == null) {
                    Selected = -1;
                    if (MultiSelect) {
                        GetEngineDictionary().imethod_51("I");
                    }
                    return;
                }
                PdfModel.PdfArray indexes;
                PdfModel.PdfArray values;
                if (MultiSelect) {
                    indexes = new PdfModel.PdfArray((PdfModel.IPdfContext) GetEngineObject());
                    values = new PdfModel.PdfArray((PdfModel.IPdfContext) GetEngineObject());
                    System.Array.Sort<int>(value);
                    for (int i = 0; i < value.Length; i++) {
                        int index = value[i];
                        indexes.imethod_40(new DorroNix.PdfNumber(index - 1));
                        values.imethod_40(new DorroNix.PdfString((PdfModel.IPdfContext) GetEngineObject(), Options[index].Value));
                    }
                } else {
                    // Non-multi-select fields reject this setter.
                    throw new System.Exception("SelectedItems is applicatble only for multiselect fields");
                }
                GetEngineDictionary().imethod_46("I", indexes);
                GetEngineDictionary().imethod_46("V", values);
            }
        }

        public virtual OptionCollection Options {
            get {
                // A new collection over the current dictionary is built on each access rather than
                // cached.
                return new OptionCollection(new PdfConversion.OptionListAdapter(GetEngineDictionary(), this));
            }
        }

        internal ChoiceField(PdfModel.IAnnotationDictionary annotationDictionary, Document document)
            : base(annotationDictionary, document) {
        }

        public ChoiceField(Page page, Rectangle rect) : base(page, rect) {
        }

        public virtual void AddOption(string optionName) {
            // The one name serves as both the export value and the display name.
            Options.Add(optionName, optionName);
            NotifyChanged();
        }

        public virtual void AddOption(string export, string name) {
            Options.Add(export, name);
            NotifyChanged();
        }

        public virtual void DeleteOption(string optionName) {
            Options.Remove(optionName);
            NotifyChanged();
        }

        public override string Value {
            get {
                return base.Value;
            }
            set {
                // A value that names no option is ignored and leaves the selection unchanged.
                Option option = Options[value];
                if (option != null) {
                    Selected = option.Index;
                }
            }
        }
    }
}
