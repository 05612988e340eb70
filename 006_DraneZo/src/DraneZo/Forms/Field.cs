/*
 * Wraps one interactive form field that is either held in memory only or backed by a dictionary in
 * the document's object model, and acts as a read-only collection of its child widgets. The static
 * CreateField factory inspects a field dictionary's type entry and flag bits to choose the
 * concrete field class, and the indexers create child wrappers only when they are first accessed.
 * Value reads and writes go through SetRawValue, which updates the dictionary, the widgets, the
 * XFA data of static forms and any linked field. For fields with a calculate action, Recalculate
 * evaluates the script in the document's JavaScript engine, with the other fields' names and
 * values placed before it. XFA helpers find the field's template node from its dotted full name,
 * and Flatten, Rect, TabOrder and AnnotationIndex work on the field's page and its annotation
 * array.
 */
using System;
using System.IO;
using DraneZo;
using System.Xml;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using DraneZo.Annotations;

namespace DraneZo.Forms
{
    /// <summary>
    /// Implements common functionality for Form fields
    /// </summary>
    public class Field : WidgetAnnotation, ICollection<WidgetAnnotation>
    {
        /// <summary>
        /// Private lock object returned by SyncRoot; no code in the class locks on it.
        /// </summary>
        private object SyncLockObject;
        /// <summary>
        /// Partial, alternate and mapping names kept while the field has no engine object;
        /// WriteAnnotationData copies them into the dictionary later.
        /// </summary>
        private string partialNameValue;
        private string alternateNameValue;
        private string mappingNameValue;
        /// <summary>
        /// Re-entrancy guard for Recalculate: it is false only while a recalculation runs, so a
        /// nested call caused by that recalculation returns false at once.
        /// </summary>
        private bool RecalcReady;
        /// <summary>
        /// Last value set or calculated; calculated fields and fields without an engine object
        /// return it from Value, so it can differ from the stored dictionary entry.
        /// </summary>
        private string rawValue;
        /// <summary>
        /// Cached result of GetXfaBinding; an empty string means the lookup already ran and found
        /// nothing.
        /// </summary>
        private string xfaBindingName;
        /// <summary>
        /// Next field in a chain that receives every value set here; LinkField appends to the end
        /// of the chain.
        /// </summary>
        private Field linkedField;
        /// <summary>
        /// Namespace manager built on first use by GetXfaNamespaces and reused for later XPath
        /// queries.
        /// </summary>
        private XmlNamespaceManager xfaNamespaces;
        private bool sharedFlag;
        /// <summary>
        /// Static settings shared by all fields; null until first read, when the getters set their
        /// defaults.
        /// </summary>
        private static bool? fitIntoRectangleValue;
        private static double? maxFontSizeValue;
        /// <summary>
        /// Holds both raw host objects taken from the dictionary and WidgetAnnotation wrappers that
        /// replace them; GetField(int) swaps a host for its wrapper on first access.
        /// </summary>
        private List<object> childWidgets;
        /// <summary>
        /// Maps partial names to child wrappers; filled by GetField(int) and FindChildField,
        /// cleared per name by RemoveChildField, and passed to the lookup notification and
        /// Form.ResolveField.
        /// </summary>
        private FontLookup<string, object> partialNameCache;
        /// <summary>
        /// Set only by CreateField, for a non-terminal field whose kids are not all radio options.
        /// </summary>
        private bool isGroupFlag;
        /// <summary>
        /// Script text placed between the calculation-order prefix and a calculate script in
        /// GetScriptJs.
        /// </summary>
        private string ScriptPrefix;

        /// <summary>
        /// Wraps an existing field object, so the child list starts from the dictionary's child
        /// array.
        /// </summary>
        internal Field(Host host, Document document) : base(host, document)
        {
            SyncLockObject = new object();
            RecalcReady = true;
            ScriptPrefix = StringTable.GetString(-320597607);
            ParentDocument = document;
            childWidgets = new List<object>();
            // Only array values are read; if the entry is missing or not an array, the field has
            // no children.
            if (host.GetDictionary().ContainsKey(StringTable.GetString(-319946182)))
            {
                if (host.GetDictionary()[StringTable.GetString(-319946182)].IsArray())
                {
                    foreach (IPdfValue kid in (EntryList)host.GetDictionary()[StringTable.GetString(-319946182)])
                    {
                        // Only entries for which AsSelf returns an object are kept, so other kinds
                        // of array entries are skipped and do not count toward Count.
                        if (kid.AsSelf() != null)
                            childWidgets.Add(kid.AsSelf());
                    }
                }
            }
            partialNameCache = new FontLookup<string, object>();
        }
        /// <summary>
        /// Leaves childWidgets and partialNameCache null; Count and AddChildWidget allow for a null
        /// child list.
        /// </summary>
        internal  Field()
        {
            SyncLockObject = new object();
            RecalcReady = true;
            ScriptPrefix = StringTable.GetString(-320597607);
        }

        /// <summary>
        /// Creates a field in the document.
        /// </summary>
        /// <param name="doc">The document the field belongs to.</param>
        public Field(Document doc) : base(doc)
        {
            SyncLockObject = new object();
            RecalcReady = true;
            ScriptPrefix = StringTable.GetString(-320597607);
            childWidgets = new List<object>();
            partialNameCache = new FontLookup<string, object>();
        }

        internal Field(Document document, Rectangle rect) : base(document, rect)
        {
            SyncLockObject = new object();
            RecalcReady = true;
            ScriptPrefix = StringTable.GetString(-320597607);
            childWidgets = new List<object>();
            partialNameCache = new FontLookup<string, object>();
        }

        internal Field(Page page, Rectangle rect) : base(page, rect)
        {
            SyncLockObject = new object();
            RecalcReady = true;
            ScriptPrefix = StringTable.GetString(-320597607);
            childWidgets = new List<object>();
            partialNameCache = new FontLookup<string, object>();
        }

        /// <summary>
        /// Checks whether the field value equals the specified value.
        /// </summary>
        /// <param name="value">The value to compare with.</param>
        /// <returns>True if the values are equal.</returns>
        protected internal virtual bool IsEqualTo(string value)
        {
            return Value == value;
        }
        /// <summary>
        /// Converts the value to the form that is stored in XFA data.
        /// </summary>
        /// <param name="value">The field value.</param>
        /// <returns>The value for XFA data.</returns>
        protected internal virtual string GetConformXFAValue(string value)
        {
            return value;
        }
        /// <summary>
        /// Gets or sets PartialName of the field
        /// </summary>
        public string PartialName
        {
            get
            {
                // With no engine object the name lives only in memory; once one exists, reads and
                // writes go straight to the dictionary and the in-memory copy is ignored.
                if (GetEngineObject() == null)
                    return this.partialNameValue;
                return DataEntryReader.GetString(GetEngineDict(), StringTable.GetString(-319925947));
            }
            set
            {
                if (GetEngineObject() == null)
                    partialNameValue = value;
                else
                    GetEngineDict().Set(StringTable.GetString(-319925947), new PdfStringValue((FormContext)GetEngineObject(), value));
            }
        }
        /// <summary>
        /// Gets or sets AlternateName of the field
        /// </summary>
        public string AlternateName
        {
            get
            {
                // Same memory-or-dictionary split as PartialName, under a different dictionary
                // key.
                if (GetEngineObject() == null)
                    return this.alternateNameValue;
                return DataEntryReader.GetString(GetEngineDict(), StringTable.GetString(-320455893));
            }
            set
            {
                if (GetEngineObject() == null)
                    alternateNameValue = value;
                else
                    GetEngineDict().Set(StringTable.GetString(-320455893), new PdfStringValue((FormContext)GetEngineObject(), value));
            }
        }
        /// <summary>
        /// Gets or sets MappingName of the field
        /// </summary>
        public string MappingName
        {
            get
            {
                // Same memory-or-dictionary split as PartialName, under a third key.
                if (GetEngineObject() == null)
                    return this.mappingNameValue;
                return DataEntryReader.GetString(GetEngineDict(), StringTable.GetString(-320575336));
            }
            set
            {
                if (GetEngineObject() == null)
                    mappingNameValue = value;
                else
                    GetEngineDict().Set(StringTable.GetString(-320575336), new PdfStringValue((FormContext)GetEngineObject(), value));
            }
        }

        /// <summary>
        /// Gets the Calculation Order String of all fields required by this field.
        /// </summary>
        /// <returns>Calculation Order String</returns>
        private string GetCO()
        {
            // Builds the script text that goes before a calculate script: each other field adds an
            // entry pairing its escaped full name with its escaped value, entries are joined by a
            // separator, and the whole list is wrapped in a fixed prefix and suffix.
            Annotation widget = null;
            string res = String.Empty;
            foreach (WidgetAnnotation fld in ParentDocument.Form)
            {
                widget = fld;
                // Widgets that are not Field instances are skipped, and so is this field, whether
                // reached as the same instance or as another wrapper with the same object number.
                if (!(widget is Field))
                    continue;
                if (widget == this) continue;
                Field widgetField = widget as Field;
                if (widgetField.GetEngineObject().ObjectNumber() == GetEngineObject().ObjectNumber()) continue;

                // The separator goes before every entry except the first, so two fields give
                // entry, separator, entry.
                if (res != string.Empty)
                {
                    res += StringTable.GetString(-319905091);
                }
                // Calculated fields give their stored rawValue and others give Value, so building
                // this list never starts another recalculation of a calculated field.
                string name = widgetField.CollectValueCO();
                name = name.Replace(',', '.'); // for numbers localization
                // The backslash, both quote marks and line breaks are escaped, so a name or value
                // holding them stays one string in the script.
                string fullName = widgetField.FullName.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
                name = name.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
                res = res + StringTable.GetString(-319896967) + fullName + StringTable.GetString(-320597648) + name + StringTable.GetString(-319896967);
            }
            // The prefix and suffix are added even when no other field qualifies, so the result is
            // never an empty string.
            res = StringTable.GetString(-320597754) + res + StringTable.GetString(-320597743);
            return res;
        }

        /// <summary>
        /// Evaluates the field-list prefix, ScriptPrefix and the calculate script as one script, so
        /// the script can refer to the other fields; a null or unresolved result becomes an empty
        /// string.
        /// </summary>
        private string GetScriptJs(string field)
        {
            string co = GetCO();
            JavascriptEngine engine = JavascriptAction.GetEngine(ParentDocument);
            string scriptJs = co + ScriptPrefix + field;
            ScriptValue js = engine.Evaluate(scriptJs);
            if (js == null || js.ResolvedValue() == null)
                return string.Empty;
            return js.ToString();
        }

        /// <summary>
        /// Recalculates field only when it has valid JavaScript for calculation
        /// </summary>
        public bool Recalculate()
        {
            bool res = false;

            if (!RecalcReady)
                return res;
            // Cleared before any work and restored in the finally block, so a call that comes back
            // here through SetRawValue, a linked field or form-wide recalculation stops at the
            // guard.
            RecalcReady = false;
            try
            {
                if (Actions==null)
                    return res;
                // Looks up the calculate action under the same key that HasCalculateAction checks.
                if (Actions.GetAction(StringTable.GetString(-319922369))!=null)
                {
                    PdfAction action = Actions.GetAction(StringTable.GetString(-319922369));
                    if (action!=null)
                    {
                        if (action.GetScripts().ContainsKey(StringTable.GetString(-320253663)))
                        {
                            string jsScript = null;
                            IPdfValue link = action.GetScripts()[StringTable.GetString(-320253663)];
                            // Script text comes either from a string-like value or from a stream;
                            // a stream is decoded with its filters and read fully into memory
                            // before the text encoding is chosen.
                            if (link.GetCatalog()!=null)
                                jsScript = link.GetCatalog().GetText();
                            else
                                if (link.GetStream()!=null)
                                {
                                    Stream origStrem = link.GetStream().GetData().GetDecodedStream();
                                    MemoryStream ms = new MemoryStream();
                                    // Rewinds the decoded stream, so the whole script is read even
                                    // if the stream was read before.
                                    origStrem.Seek(0, SeekOrigin.Begin);
                                    byte[] buffer = new byte[1024];
                                    int loadedBytes = 0;
                                    while ((loadedBytes = origStrem.Read(buffer, 0, buffer.Length))>0)
                                    {
                                        ms.Write(buffer, 0, loadedBytes);
                                    }
                                    var stream = ms.ToArray();
                                    // A leading FE FF pair is treated as a byte-order mark; any
                                    // other start, including a stream shorter than two bytes, is
                                    // read as ASCII.
                                    if (stream.Length >= 2 && stream[0] == 0xFE && stream[1] == 0xFF) //Unicode BE
                                    {
                                        var bufferUnicode = new Byte[stream.Length - 2];
                                        for (int i = 0; i < bufferUnicode.Length; i++)
                                            bufferUnicode[i] = stream[i + 2];
                                        // After the mark, a zero first byte or a non-zero second
                                        // byte means big-endian; for example 00 41 gives "A"
                                        // big-endian, while 41 00 is read as little-endian "A".
                                        // Fewer than two bytes stay big-endian.
                                        if (bufferUnicode.Length < 2 || bufferUnicode[0] == 0 || bufferUnicode[1] != 0)
                                            jsScript = System.Text.Encoding.BigEndianUnicode.GetString(bufferUnicode);
                                        else
                                            jsScript = System.Text.Encoding.Unicode.GetString(bufferUnicode);
                                    }
                                    else // ascii text
                                    {
                                        // Reads the whole buffer as ASCII, so bytes above 0x7F do
                                        // not keep their original characters.
                                        jsScript = System.Text.Encoding.ASCII.GetString(ms.ToArray());
                                    }
                            }
                            if (jsScript != null && jsScript.Trim().Length > 0)
                            {
                                try
                                {
                                    string scriptJs = GetScriptJs(jsScript);

									// Stores the result only when it differs, so re-evaluating to
									// the same value writes nothing and returns false.
									if (rawValue != scriptJs)
                                    {
                                        res = true;
                                        SetRawValue(scriptJs);
                                    }
                                }
                                catch (ScriptException)
                                {
                                    // Script and operation errors clear only the in-memory value;
                                    // the dictionary keeps its last stored value and the method
                                    // returns false.
                                    rawValue = String.Empty;
                                }
                                catch (OperationException)
                                {
                                    rawValue = String.Empty;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                RecalcReady = true;
            }
            return res;
        }
        /// <summary>
        /// Has field a calculation action
        /// </summary>
        internal bool HasCalculateAction()
        {
            if (Actions == null)
                return false;
            return Actions.GetAction(StringTable.GetString(-319922369)) != null;
        }

        /// <summary>
        /// Returns the value this field contributes to another field's calculation list, with null
        /// turned into an empty string.
        /// </summary>
        private string CollectValueCO()
        {
            string value = String.Empty;
            if (HasCalculateAction())
                value = rawValue;
            else
                value = Value;
            if (value == null)
                value = string.Empty;
            return value;
        }

        /// <summary>
        /// Gets or sets the value of the form field.
        /// </summary>
        public virtual string Value
        {
            get
            {
                // Fields without an engine object return whatever was last set in memory.
                if (GetEngineObject() == null)
                    return rawValue;

                if (HasCalculateAction())
                {
                    // A calculated field computes its value lazily, the first time it is read
                    // while rawValue is null, and otherwise returns the last result.
                    if (rawValue == null)
                        Recalculate();
                    return rawValue;
                }

                // Reads the value entry as a string first and, when that gives null, tries the
                // resolved form of the same entry.
                string res = DataEntryReader.GetString(GetEngineDict(), StringTable.GetString(-319925987));
                if (res == null)
                    res = DataEntryReader.GetResolvedString(GetEngineDict(), StringTable.GetString(-319925987));
                return res;
            }
            set
            {
                // The new value is always stored, even on calculated fields, where a later
                // recalculation can overwrite it.
                SetRawValue(value);
                if (!HasCalculateAction()) // value will be calculated in the event
                {
                    if (ParentDocument != null)
                    {
                        // Runs form-wide recalculation at most Form.Count - 1 times and stops
                        // early once a pass reports no change; with five fields that is up to four
                        // passes, and with one field none.
                        for (int i = 1; i < ParentDocument.Form.Count; i++)
                        {
                            if (!ParentDocument.Form.RecalculateFields())
                                break;
                        }
                    }
                    // Recalculates this field last; for a field without a calculate action this
                    // returns without doing anything.
                    Recalculate();
                }
            }
        }
        #region ICollection Members

        /// <summary>
        /// Gets a value indicating whether access to the collection is synchronized.
        /// </summary>
        public bool IsSynchronized
        {
            // Always false; the collection does no locking of its own.
            get { return false; }
        }
        /// <summary>
        /// Gets the number of widgets of the field.
        /// </summary>
        public int Count
        {
            get
            {
                // The child list is null only after the parameterless constructor.
                if (childWidgets == null)
                    return 0;
                return childWidgets.Count;
            }
        }
        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot
        {
            get { return SyncLockObject; }
        }
        /// <summary>
        /// Gets a value indicating whether the field is a group of fields.
        /// </summary>
        public bool IsGroup
        {
            // True only for group fields made by CreateField.
            get { return isGroupFlag; }
        }

        /// <summary>
        /// True only when the dictionary's type entry equals the name that CreateField also tests
        /// for buttons, flag bit 32768 is set, and the dictionary has no child array of its own.
        /// </summary>
        private static bool IsRadioOption(PdfDictionary dict)
        {
            bool res = false;
            if (dict.ContainsKey(StringTable.GetString(-320233618)))
            {
                if (dict[StringTable.GetString(-320233618)].GetFont().ToString() == StringTable.GetString(-320257343)
                    && (WidgetAnnotation.GetFieldFlags(dict) & 32768) != 0)
                    return !dict.ContainsKey(StringTable.GetString(-319946182));
            }
            return res;
        }

        /// <summary>
        /// Stops at the first kid that is not a dictionary or not a radio option, so the result is
        /// true only when every kid qualifies and there is at least one; an empty array gives
        /// false.
        /// </summary>
        private static bool AllKidsAreRadioOptions(PdfDictionary dict)
        {
            bool res = false;
            if (dict.ContainsKey(StringTable.GetString(-319946182)))
            {
                EntryList kids = dict[StringTable.GetString(-319946182)].GetArray();
                int count = 0;
                foreach (IPdfValue kid in kids)
                {
                    if (kid.GetDictionary() == null || !IsRadioOption(kid.GetDictionary()))
                        break;
                    count++;
                }
                if (count > 0 && count == kids.GetCount())
                    res = true;
            }
            return res;
        }

        /// <summary>
        /// Chooses the wrapper class for a field dictionary: non-terminal fields first, then the
        /// field's own type and flag bits, then, for dictionaries without a type, the parent's
        /// type; it returns null when nothing matches.
        /// </summary>
        internal static WidgetAnnotation CreateField(Host host, Document document)
        {
            // A null, null-valued or non-dictionary host gives null instead of an exception.
            if (host == null || host.IsNull() || host.GetDictionary() == null)
                return null;
            PdfDictionary parent = null;
            // The parent dictionary is resolved only when the parent entry exists; otherwise it
            // stays null and the parent-based checks below are skipped.
            if (host.GetDictionary().ContainsKey(StringTable.GetString(-319946383)))
                parent = host.GetDictionary()[StringTable.GetString(-319946383)].AsSelf().ResolvedValue().GetDictionary();
            if (IsNonTerminalField(host.GetDictionary()))
            {
                // A non-terminal field whose kids are all radio options becomes a
                // RadioButtonField; any other non-terminal field becomes a plain Field marked as a
                // group.
                if (host.GetDictionary() != null && AllKidsAreRadioOptions(host.GetDictionary()))
                    return new RadioButtonField(host, document);
                Field group = new Field(host, document);
                group.isGroupFlag = true;
                return group;
            }
            string parentType = null;
            int parentFlags = 0;
            // The parent's type and flags are read only when the parent has a type entry;
            // otherwise parentType stays null and parentFlags stays 0.
            if (host.GetDictionary().ContainsKey(StringTable.GetString(-319946383)))
            {
                if (parent.ContainsKey(StringTable.GetString(-320233618)))
                {
                    parentType = parent[StringTable.GetString(-320233618)].GetFont().GetName();
                    parentFlags = WidgetAnnotation.GetFieldFlags(parent);
                }
            }
            if (host.GetDictionary().ContainsKey(StringTable.GetString(-320233618)))
            {
                IPdfValue typeValue = host.GetDictionary().TryGet(StringTable.GetString(-320233618));
                // A type entry that is present but not a name is treated as an error and throws.
                if (typeValue == null || !typeValue.IsName())
                    throw new ArgumentException(StringTable.GetString(-320597721));
                string type = typeValue.GetFont().GetName();
                if (type == StringTable.GetString(-320257343))
                {
                    // Bit 65536 is tested before bit 32768, so a dictionary with both bits set
                    // becomes a ButtonField.
                    if ((WidgetAnnotation.GetFieldFlags(host) & 65536) != 0)
                        return new ButtonField(host, document);
                    if ((WidgetAnnotation.GetFieldFlags(host) & 32768) != 0)
                    {
                        // A radio-flagged dictionary becomes a single option only when it has no
                        // kids, its parent is non-terminal with only radio-option kids, and it is
                        // a radio option itself; otherwise it is a whole RadioButtonField.
                        if (!host.GetDictionary().ContainsKey(StringTable.GetString(-319946182)) && parent != null
                            && IsNonTerminalField(parent) && AllKidsAreRadioOptions(((IPdfValue)parent).GetDictionary())
                            && IsRadioOption(host.GetDictionary()))
                            return new RadioButtonOptionField(host, document);
                        return new RadioButtonField(host, document);
                    }
                    return new CheckboxField(host, document);
                }
                if (type == StringTable.GetString(-320257321))
                {
                    // Flag bits are tested in a fixed order, so 8192 wins over 1048576 and both
                    // win over 33554432; the extra dictionary key is checked only when none of
                    // them is set.
                    if ((WidgetAnnotation.GetFieldFlags(host) & 8192) != 0)
                        return new PasswordBoxField(host, document);
                    if ((WidgetAnnotation.GetFieldFlags(host) & 1048576) != 0)
                        return new FileSelectBoxField(host, document);
                    if ((WidgetAnnotation.GetFieldFlags(host) & 33554432) != 0)
                        return new RichTextBoxField(host, document);
                    if (host.GetDictionary().ContainsKey(StringTable.GetString(-320599961)))
                        return new BarcodeField(host, document);
                    return new TextBoxField(host, document);
                }
                if (type == StringTable.GetString(-320257314))
                {
                    // Bit 131072 selects a combo box; without it the choice field is a list box.
                    if ((WidgetAnnotation.GetFieldFlags(host) & 131072) != 0)
                        return new ComboBoxField(host, document);
                    return new ListBoxField(host, document);
                }
                // A type name matching none of the four tests falls through and gives null.
                if (type == StringTable.GetString(-320257307))
                    return new SignatureField(host, document);
            }
            else
            {
                // With no type of its own, the dictionary takes the parent's button type and radio
                // bit, so a kid of a radio group becomes an option field.
                if (parentType == StringTable.GetString(-320257343) && (parentFlags & 32768) != 0)
                    return new RadioButtonOptionField(host, document);
                IPdfValue subtype = host.GetDictionary().TryGet(StringTable.GetString(-319944695));
                // Otherwise only a widget subtype gives a plain WidgetAnnotation; anything else
                // gives null.
                if (subtype != null && subtype.IsName() && subtype.GetFont().GetName() == StringTable.GetString(-320257301))
                    return new WidgetAnnotation(host, document);
            }
            return null;
        }

        /// <summary>
        /// Copies the field's children into the array starting at the specified index.
        /// </summary>
        /// <param name="array">The destination array.</param>
        /// <param name="index">The index at which copying begins.</param>
        public void CopyFieldsTo(Field[] array, int index)
        {
            foreach (Field wf in this)
            {
                array.SetValue(wf, index);
                index++;
            }

            Document doc = ((FormContext)GetEngineDict()).ResolveObject().GetDocument();
            IList<Field> fields = array;

            // The early return is taken when the license status is Licensed, or when form settings
            // exist with a non-default kind, are not restricted and the environment flags are not
            // 4096.
            bool licensed = !(FormSettings.GetCurrent() == null || FormSettings.GetCurrent().Kind == default
                              || FormSettings.IsRestricted() || EnvironmentFlags.GetFlags() == 4096)
                            || LicenseManager.GetStatus() == LicenseStatus.Licensed;
            if (licensed)
                return;
            bool unlimited = doc.LicenseInfo != null && doc.LicenseInfo.Mode == EmbeddingMode.Unlimited;
            // Without a return above, an unlimited embedding mode, ignored evaluation limits or a
            // read-only list skips the step that limits the list to four entries.
            if (!unlimited && !Document.IgnoresEvaluationLimits() && !fields.IsReadOnly)
            {
                while (fields.Count > 4)
                    fields.RemoveAt(fields.Count - 1);
            }
        }


        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }


        #endregion
        #region IEnumerable<WidgetAnnotation> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the widgets of the field.</returns>
        public IEnumerator<WidgetAnnotation> GetEnumerator()
        {
            // Enumerates the child list through Form.WidgetEnumerator with the parent document.
            return new Form.WidgetEnumerator(ParentDocument, this.childWidgets);
        }

        private WidgetAnnotation GetField(string name)
        {
            // An empty name returns this field itself.
            if (name == string.Empty) return this;
            PdfDictionary dict = GetEngineDict();
            FontLookup<string, object> collName = partialNameCache;
            object[] objects = new object[2];
            objects[0] = dict;
            objects[1] = collName;
            // The lookup notification receives the dictionary and the name cache before
            // Form.ResolveField searches them.
            ScriptHost.GetInstance().Notify(ScriptHost.GetFieldLookupEvent(), "", objects);
            WidgetAnnotation res = Form.ResolveField(name, partialNameCache, this);
            // The document is set on the result so that a wrapper created by the lookup can reach
            // the form and its pages.
            if ((res != null))
                res.ParentDocument = this.ParentDocument;
            return res;
        }
        private WidgetAnnotation GetField(int index)
        {
            // The index is one-based: with three children, 1 to 3 are valid and 3 reads
            // childWidgets[2]; 0, negative values and 4 throw.
            if (index <= 0 || index > Count)
                throw new IndexOutOfRangeException(StringTable.GetString(-320597284));
            PdfDictionary dict = GetEngineDict();
            // A second index check against the document's evaluation limit, with its own error
            // message.
            if (Document.ExceedsEvaluationLimit(dict.ResolveObject().GetDocument(), index))
                throw new IndexOutOfRangeException(DataEntryReader.GetIndexErrorMessage());
            WidgetAnnotation w = childWidgets[index - 1] as WidgetAnnotation;
            if (w == null)
            {
                // The first access to a child still held as a host builds its wrapper through
                // CreateField; the wrapper replaces the host in the list, and its partial name
                // goes into the cache.
                w = CreateField(childWidgets[index - 1] as Host, this.ParentDocument);
                Field f = w as Field;
                if (f != null)
                {
                    if (f.PartialName != null)
                        partialNameCache[f.PartialName] = w;
                }
                childWidgets[index - 1] = w;
            }
            w.ParentDocument = this.ParentDocument;
            return w;
        }
        #endregion

        internal override void WriteAnnotationData(FormContext context, Rectangle rect)
        {
            base.WriteAnnotationData(context, rect);
            // After the base data is written, the overload below copies the in-memory names and
            // value into the new dictionary.
            this.WriteAnnotationData(context);
        }

        internal virtual void WriteAnnotationData(FormContext context)
        {
            // Only values set in memory are written; a null leaves the entry out.
            if (this.partialNameValue != null)
                GetEngineDict().Add(StringTable.GetString(-319925947), new PdfStringValue(context, this.partialNameValue));
            if (this.alternateNameValue != null)
                GetEngineDict().Add(StringTable.GetString(-320455893), new PdfStringValue(context, this.alternateNameValue));
            if (this.mappingNameValue != null)
                GetEngineDict().Add(StringTable.GetString(-320575336), new PdfStringValue(context, this.mappingNameValue));
            if (this.rawValue != null)
            {
                // A value starting with '/' is written as a name without the slash, for example
                // "/Yes" as the name Yes, and the method returns straight after writing it.
                if (this.rawValue.Length > 0 && this.rawValue[0] == '/')
                {
                    GetEngineDict().Add(StringTable.GetString(-319925987), new NameObject(this.rawValue.Substring(1)));
                    return;
                }
                GetEngineDict().Add(StringTable.GetString(-319925987), new PdfStringValue(context, this.rawValue));
            }
        }
        /// <summary>
        /// Flattens field for pdf files
        /// </summary>
        public override void Flatten()
        {
            // Makes sure this field and each child know their page before flattening; index 0 from
            // PageIndex or FindPageIndex means no page was found.
            if (GetPage() == null)
            {
                int pageIndex = PageIndex;
                if (pageIndex > 0)
                    SetPage(ParentDocument.Pages[pageIndex]);
            }
            foreach (WidgetAnnotation fld in this)
            {
                if (fld.GetPage() == null)
                {
                    int pageIndex = FindPageIndex(fld);
                    if (pageIndex > 0)
                        fld.SetPage(ParentDocument.Pages[pageIndex]);
                }
                // Children are flattened before the field itself.
                fld.Flatten();
            }
            if (GetPage() == null)
            {
                // With one page the field goes on page 1; pages are indexed from 1.
                if (ParentDocument.Pages.Count == 1)
                    SetPage(ParentDocument.Pages[1]);
                else
                {
                    foreach (Page p in ParentDocument.Pages)
                    {
                        foreach (Annotation annot in p.Annotations)
                        {
                            // Otherwise the field takes the first page with a widget annotation
                            // whose partial-name entry equals this field's PartialName.
                            if (annot is WidgetAnnotation && annot.GetEngineDict().ContainsKey(StringTable.GetString(-319925947))
                                && annot.GetEngineDict()[StringTable.GetString(-319925947)].GetCatalog().GetText() == this.PartialName)
                            {
                                SetPage(p);
                                break;
                            }
                        }
                        if (GetPage() != null)
                            break;
                    }
                }
            }
            // The parent is read before the field is flattened and deleted from the form.
            Field parent = Parent;
            base.Flatten();
            ParentDocument.Form.Delete(this);

            // Walks up the ancestors and deletes each one whose child array is now empty; the next
            // ancestor is read before the delete, so the walk carries on past a deleted parent.
            while (parent != null)
            {
                Field f = null;
                if (parent.GetEngineDict().ContainsKey(StringTable.GetString(-319946182))
                    && parent.GetEngineDict()[StringTable.GetString(-319946182)].GetArray() != null
                    && parent.GetEngineDict()[StringTable.GetString(-319946182)].GetArray().GetCount() == 0)
                {
                    f = parent;
                }
                parent = parent.Parent;
                if (f != null)
                    ParentDocument.Form.Delete(f);
            }
        }

        /// <summary>
        /// Gets the child field or widget with the specified name.
        /// </summary>
        /// <param name="name">The name of the child.</param>
        public WidgetAnnotation this[string name]
        {
            get
            {
                // Looks the child up by name; an empty name returns this field.
                return GetField(name);
            }
        }
        /// <summary>
        /// Gets the child field or widget by its one-based index.
        /// </summary>
        /// <param name="index">The index of the child.</param>
        public WidgetAnnotation this[int index]
        {
            get
            {
                // Uses a one-based index; out-of-range values throw IndexOutOfRangeException.
                return GetField(index);
            }
        }

        /// <summary>
        /// True only when the subtype entry is a name equal to the widget subtype name that
        /// CreateField also checks.
        /// </summary>
        private static bool IsWidget(Host host)
        {
            IPdfValue subtype = host.GetDictionary().TryGet(StringTable.GetString(-319944695));
            if (subtype != null)
            {
                if (subtype.IsName())
                    return subtype.GetFont().GetName() == StringTable.GetString(-320257301);
            }
            return false;
        }

        /// <summary>
        /// Decides whether the dictionary groups further fields or is a field merged with its
        /// widget.
        /// </summary>
        private static bool IsNonTerminalField(PdfDictionary source)
        {
            PdfDictionary dict = ((IPdfValue)source).GetDictionary();
            IPdfValue kids = dict.TryGet(StringTable.GetString(-319946182));
            // A missing, non-array or empty child array means a terminal field.
            if (kids == null)
                return false;
            if (!kids.IsArray())
                return false;
            if (kids.GetArray().GetCount() == 0)
                return false;
            // A field with children but no type entry is always non-terminal.
            if (dict.TryGet(StringTable.GetString(-320233618)) == null)
                return true;
            Host firstKid = kids.GetArray()[0] as Host;
            // If the first kid is a widget without its own type entry or partial name, the kids
            // count as widgets of this field, so the field is terminal.
            if (IsWidget(firstKid))
            {
                if (firstKid.GetDictionary().TryGet(StringTable.GetString(-320233618)) == null
                    || !firstKid.GetDictionary().ContainsKey(StringTable.GetString(-319925947)))
                    return false;
            }
            return true;
        }

        #region ICollection Members

        bool ICollection<WidgetAnnotation>.Contains(WidgetAnnotation widget)
        {
            // Checks for both the wrapper and its engine object, because the child list can hold
            // either form.
            return childWidgets.Contains(widget) || childWidgets.Contains(widget.GetEngineObject());
        }

        void ICollection<WidgetAnnotation>.CopyTo(WidgetAnnotation[] widgets, int index)
        {
            foreach (WidgetAnnotation widget in this)
                widgets[index++] = widget;
        }

        bool ICollection<WidgetAnnotation>.IsReadOnly
        {
            // Always read-only, so Add, Remove and Clear throw NotSupportedException; children
            // change only through the internal add and remove methods.
            get { return true; }
        }

        void ICollection<WidgetAnnotation>.Add(WidgetAnnotation widget)
        {
            throw new NotSupportedException(StringTable.GetString(-320597024));
        }

        bool ICollection<WidgetAnnotation>.Remove(WidgetAnnotation widget)
        {
            throw new NotSupportedException(StringTable.GetString(-320597145));
        }

        void ICollection<WidgetAnnotation>.Clear()
        {
            throw new NotSupportedException(StringTable.GetString(-320597084));
        }
        #endregion
        /// <summary>
        /// Looks for a field with specified name in storage
        /// </summary>
        /// <param name="name">The field name</param>
        /// <returns>Returns null when no such field found</returns>
        internal Field FindChildField(string name)
        {
            // Checks the cache first; on a miss it searches the children in order and caches the
            // first one whose PartialName matches. A cached entry that is not a Field gives null.
            Field f = null;
            if (partialNameCache.ContainsKey(name))
            {
                f = partialNameCache[name] as Field;
            }
            else
            {
                foreach (Field w in this)
                {
                    if (w != null && w.PartialName == name)
                    {
                        partialNameCache[name] = w;
                        f = w;
                        break;
                    }
                }
            }
            return f;
        }

        /// <summary>
        /// Adds the widget to the dictionary's child array, creating the array if needed, and to
        /// childWidgets, so the two stay in step.
        /// </summary>
        internal void AddChildWidget(WidgetAnnotation annot)
        {
            if (!GetEngineDict().ContainsKey(StringTable.GetString(-319946182)))
            {
                GetEngineDict().Add(StringTable.GetString(-319946182), new AnnotationAction((FormContext)GetEngineDict()));
            }

            GetEngineDict()[StringTable.GetString(-319946182)].GetArray().Add(annot.GetEngineObject());
            if (this.childWidgets == null)
                this.childWidgets = new List<object>();
            this.childWidgets.Add(annot);
        }

        /// <summary>
        /// Splits a dotted name at its first dot: "a.b.c" finds child "a" and then removes "b.c"
        /// from it recursively. A name without a dot removes that direct child.
        /// </summary>
        internal Field RemoveChildField(string name)
        {
            string parentName = name;
            string childName = string.Empty;
            int dot = name.IndexOf('.');
            if (dot != -1)
            {
                parentName = name.Substring(0, dot);
                childName = name.Substring(dot + 1, name.Length - dot - 1);
            }
            Field parent = FindChildField(parentName);
            Field res = null;
            if (childName == string.Empty)
            {
                // The cache entry is removed even when no child matches.
                partialNameCache.Remove(parentName);
                if (parent != null)
                {
                    GetEngineDict()[StringTable.GetString(-319946182)].GetArray().Remove(parent.GetEngineObject());
                    // Removes the child in whichever form the list holds it, wrapper or engine
                    // object.
                    if (childWidgets.Contains(parent))
                        childWidgets.Remove(parent);
                    if (childWidgets.Contains(parent.GetEngineObject()))
                        childWidgets.Remove(parent.GetEngineObject());
                }
                res = parent;
            }
            else if (parent != null)
                res = parent.RemoveChildField(childName);
            // Returns the removed child or, for a dotted name, whatever the nested call returns;
            // null when no child matches.
            return res;
        }

        internal void SetRawValue(string value)
        {
            // Without an engine object only the in-memory value changes, with no widget refresh,
            // XFA update or linked-field update.
            this.rawValue = value;
            if (GetEngineObject() != null)
            {
                if (value != null)
                {
                    bool unicode = false;
                    string checkUnicode = value;
                    // Any character below 0x20 or above 0x7F, such as a tab or "é", selects
                    // Unicode string encoding; "Abc 1" stays a plain string.
                    foreach (char ar in checkUnicode)
                    {
                        if (ar < 0x20 || ar > 0x7f)
                        {
                            unicode = true;
                            break;
                        }
                    }
                    IPdfValue po = null;
                    // Radio button groups store their value as a name object, whatever characters
                    // it contains.
                    if (this is RadioButtonField)
                    {
                        po = new NameObject(value);
                    }
                    else
                    {
                        if (unicode)
                        {
                            po = new PdfStringValue((FormContext)GetEngineObject(), value, TextEncodingKind.Unicode);
                        }
                        else
                        {
                            po = new PdfStringValue((FormContext)GetEngineObject(), value, false);
                        }
                    }
                    GetEngineDict().Set(StringTable.GetString(-319925987), po);
                }
                else
                {
                    // Setting null removes the value entry instead of storing an empty one.
                    if (GetEngineDict().ContainsKey(StringTable.GetString(-319925987)))
                    {
                        GetEngineDict().Remove(StringTable.GetString(-319925987));
                    }
                }
                // Refreshes the widgets before the XFA data is updated.
                RefreshWidgetValues();
                if (this.ParentDocument != null && ParentDocument.Form.Type == FormType.Static)
                {
                    // Static forms also keep the XFA data in step; it is rewritten only when
                    // IsEqualTo finds the current XFA value differs.
                    if (!IsEqualTo(this.ParentDocument.Form.XFA[FullName]))
                        this.ParentDocument.Form.XFA[FullName] = GetConformXFAValue(value);
                    XmlNode node = ParentDocument.Form.XFA.GetFieldTemplate(FullName);
                    if (node != null)
                    {
                        // After the data is updated, a child node selected from the field's
                        // template is removed when present.
                        XmlNode field = node.SelectSingleNode(StringTable.GetString(-320597313), ParentDocument.Form.XFA.GetNamespaceManager());
                        if (field != null)
                            node.RemoveChild(field);
                    }
                }
                // Setting the linked field's Value runs its own SetRawValue and recalculation, and
                // that continues down the whole chain.
                if (linkedField != null)
                    linkedField.Value = value;
            }
        }

        /// <summary>
        /// Sets location of annotation on page
        /// </summary>
        public virtual void SetPosition(Point point)
        {
            // Moves the lower-left corner to the point and keeps the current width and height.
            Rect = new Rectangle(point.X, point.Y, point.X + Rect.Width, point.Y + Rect.Height);
        }

        /// <summary>
        /// Updates field and subordinate widget annotation values
        /// </summary>
        internal override void RefreshWidgetValues()
        {
            if (GetEngineDict() == null)
                return;
            // A field with a child array refreshes each child widget; otherwise the field is its
            // own widget and refreshes itself.
            if (GetEngineDict().ContainsKey(StringTable.GetString(-319946182)))
            {
                foreach (WidgetAnnotation w in this)
                {
                    this.UpdatePdfValues(w);
                }
            }
            else
                this.UpdatePdfValues(this);
        }
        /// <summary>
        /// Gets XML Subform full name
        /// </summary>
        internal string GetXfaBinding()
        {
            if (xfaBindingName == null)
            {
                // Set to empty before the search, so a lookup that finds nothing is cached too and
                // is not repeated.
                xfaBindingName = string.Empty;
                XmlNode fieldTemplate = FindXfaNode();
                if (fieldTemplate != null)
                {
                    string result = StringTable.GetString(-319881370);
                    XmlNamespaceManager manager = new XmlNamespaceManager(this.ParentDocument.Form.XFA.Template.OwnerDocument.NameTable);
                    manager.AddNamespace(StringTable.GetString(-320599578), fieldTemplate.NamespaceURI);
                    manager.AddNamespace(StringTable.GetString(-320467057), StringTable.GetString(-320467051));
                    // Walks from the template node up through its ancestors. Each one with a
                    // matching child node and attribute replaces the placeholder token in the
                    // result with its attribute value; an outer value takes effect only if an
                    // inner value brought the token back.
                    for (XmlNode node2 = fieldTemplate; node2 != null; node2 = node2.ParentNode)
                    {
                        XmlNode node = node2.SelectSingleNode(StringTable.GetString(-320597423), manager);
                        if ((node != null) && (node.Attributes[StringTable.GetString(-320597406)] != null))
                        {
                            result = result.Replace(StringTable.GetString(-319881370), node.Attributes[StringTable.GetString(-320597406)].Value);
                        }
                    }
                    // If nothing replaced the token, the binding is an empty string.
                    if (result == StringTable.GetString(-319881370))
                    {
                        result = string.Empty;
                    }
                    xfaBindingName = result;
                }
            }
            return xfaBindingName;
        }

        internal XmlNamespaceManager GetXfaNamespaces()
        {
            if (xfaNamespaces == null)
            {
                // Binds one prefix to the template's namespace and caches the manager for every
                // later XPath query on this field.
                xfaNamespaces = new XmlNamespaceManager(ParentDocument.Form.XFA.Template.OwnerDocument.NameTable);
                xfaNamespaces.AddNamespace(StringTable.GetString(-320599578), ParentDocument.Form.XFA.Template.NamespaceURI);
            }
            return xfaNamespaces;
        }

        /// <summary>
        /// Gets the related field node in xfa template
        /// </summary>
        internal XmlNode FindXfaNode()
        {
            // Builds an XPath from the dotted full name: each part loses any "[n]" suffix, so
            // "form1.page1.text[0]" uses form1, page1 and text. The last part uses a different
            // element pattern from the others.
            string partName = FullName;
            // Returns null when the form has no XFA data or no template.
            if (ParentDocument.Form.XFA == null)
                return null;
            if (ParentDocument.Form.XFA.Template == null)
                return null;
            string xpath = String.Empty;
            string[] parts = partName.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                int ind = part.IndexOf('[');
                string name = part;
                if (ind != -1)
                    name = part.Substring(0, ind);
                string field = StringTable.GetString(-320258069);
                if (i == parts.Length - 1)
                    field = StringTable.GetString(-320258092);
                // Parts starting with a certain prefix use a pattern without the name; all other
                // parts use a pattern with their name.
                if ((name).StartsWith(StringTable.GetString(-319881354)))
                    xpath += string.Format(StringTable.GetString(-320597400), field);
                else
                {
                    xpath += string.Format(StringTable.GetString(-320598914), field, name);
                }
            }

            xpath = StringTable.GetString(-319881565) + xpath;
            return ParentDocument.Form.XFA.Template.SelectSingleNode(xpath, GetXfaNamespaces());
        }

        internal void SetXfaData(System.IO.Stream s)
        {
            XmlNode fieldTemplate = FindXfaNode();
            XmlNode fieldData = null;
            if (fieldTemplate != null)
            {
                fieldData = fieldTemplate.SelectSingleNode(StringTable.GetString(-320597383), GetXfaNamespaces());
            }
            // The stream is rewound and read fully, so it must support seeking; its bytes are
            // stored as Base64 text.
            s.Seek(0, SeekOrigin.Begin);
            MemoryStream ms = new MemoryStream();
            byte[] buffer = new byte[1024];
            int loadedBytes = -1;
            while ((loadedBytes = s.Read(buffer, 0, buffer.Length))>0)
            {
                ms.Write(buffer, 0, loadedBytes);
            }
            string data = Convert.ToBase64String(ms.ToArray());
            // Uses the template's child node when there is one; otherwise it writes to the field's
            // data element and sets its content-type attribute, creating the attribute if it is
            // missing.
            if (fieldData!=null)
            {
                fieldData.InnerText = data;
            }
            else
            {
                XmlNode val = ParentDocument.Form.XFA.GetDataElement(FullName);
                XmlAttribute contentType = val.Attributes[StringTable.GetString(-320600045)];
                if (contentType == null)
                {
                    contentType = ParentDocument.Form.XFA.XDP.CreateAttribute(StringTable.GetString(-320600045));
                    val.Attributes.Append(contentType);
                }
                contentType.InnerText = StringTable.GetString(-320097892);
                val.InnerText = data;
            }
        }

        /// <summary>
        /// Decodes the Base64 text of the template's child node; returns null when the template
        /// node or its child is not found.
        /// </summary>
        internal byte[] GetXfaData()
        {
            XmlNode fieldTemplate = FindXfaNode();
            XmlNode fieldData = null;
            byte[] bytes = null;
            if (fieldTemplate != null)
            {
                fieldData = fieldTemplate.SelectSingleNode(StringTable.GetString(-320597383), GetXfaNamespaces());
            }
            if (fieldData != null)
            {
                bytes = Convert.FromBase64String(fieldData.InnerText);
            }
            return bytes;
        }
        ///<summary>
        /// The one-based index of the field's annotation in the Annots array of its page.
        ///</summary>
        public int AnnotationIndex
        {
            get
            {
                // Compares object numbers, not references, so another wrapper of the same
                // annotation counts as a match; the index is one-based and -1 means not found.
                int pageIndex = FindPageIndex(this);
                Page page = ParentDocument.Pages[pageIndex];
                for (int i = 1; i <= page.Annotations.Count; i++)
                {
                    if (page.Annotations[i].GetEngineObject().ObjectNumber() == GetEngineObject().ObjectNumber())
                        return i;
                }
                return -1;
            }
            // Swaps this annotation with the one at the new one-based position: moving from 2 to 5
            // exchanges array entries 1 and 4, so the other annotation takes the old slot.
            set
            {
                int pageIndex = FindPageIndex(this);
                EntryList a = (ParentDocument.Pages[pageIndex].EnginePage as IPdfValue).GetDictionary()[StringTable.GetString(-319946088)].GetArray();
                int i = AnnotationIndex;
                IPdfValue o1 = a[i - 1];
                IPdfValue o = a[value - 1];
                a[i - 1] = o;
                a[value - 1] = o1;
            }
        }

        /// <summary>
        /// Links another field that receives the value of this field
        /// </summary>
        internal void LinkField(Field field)
        {
            // Adds the field to the end of the chain: after A.LinkField(B) and A.LinkField(C), A
            // passes its value to B and B passes it to C. A field is not linked to itself at the
            // hop where it would be added.
            if (field == this) return;
            if (linkedField == null)
            {
                linkedField = field;
                return;
            }
            linkedField.LinkField(field);
        }
        /// <summary>
        /// Gets the annotation's page
        /// </summary>
        public override int PageIndex
        {
            get
            {
                int res = FindPageIndex(this);
                // 0 means the field itself was not found on a page, so the first child with a
                // positive page index is used instead.
                if (res == 0)
                {
                    if (Count > 0)
                    {
                        foreach (WidgetAnnotation w in this)
                        {
                            res = w.PageIndex;
                            if (res > 0)
                                break;
                        }
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// Unions the rectangles of the children that have their own rectangle entry, for one page
        /// or for all pages when page is 0; for example, (0,0,10,10) and (5,-2,20,8) give
        /// (0,-2,20,10). With no matching child the result is all zeros.
        /// </summary>
        private Rectangle GetRect(int page)
        {
            double x1 = 0;
            double y1 = 0;
            double x2 = 0;
            double y2 = 0;
            bool first = true;
            foreach (WidgetAnnotation w in this)
            {
                if (w.GetEngineDict().ContainsKey(StringTable.GetString(-320160706)))
                if ((page == 0) || (w.PageIndex == page))
                {
                    Rectangle rect = w.Rect;
                    if (first)
                    {
                        x1 = rect.LLX;
                        y1 = rect.LLY;
                        x2 = rect.URX;
                        y2 = rect.URY;
                        first = false;
                    }
                    else
                    {
                        x1 = Math.Min(x1, rect.LLX);
                        y1 = Math.Min(y1, rect.LLY);
                        x2 = Math.Max(x2, rect.URX);
                        y2 = Math.Max(y2, rect.URY);
                    }
                }
            }
            return new Rectangle(x1, y1, x2, y2);
        }

        /// <summary>
        /// Gets or sets the bounding rectangle of the field widget annotation in default user space.
        /// </summary>
        public override Rectangle Rect
        {
            get
            {
                if (GetEngineDict() == null)
                {
                    return base.Rect;
                }
                // A field with its own rectangle entry uses it; otherwise the union of its
                // children's rectangles is used, and the base value when there are no children.
                if (GetEngineDict().ContainsKey(StringTable.GetString(-320160706)))
                    return base.Rect;
                if (Count > 0)
                    return GetRect(0);
                return base.Rect;
            }
            set
            {
                // The base rectangle is set first, then the form updates: a standard form
                // refreshes the widgets, and a static form moves the XFA template field and
                // redraws the page's borders.
                base.Rect = value;
                if (ParentDocument != null)
                {
                    int page = FindPageIndex(this);
                    if (ParentDocument.Form.Type == FormType.Standard)
                    {
                        RefreshWidgetValues();
                    }
                    if (ParentDocument.Form.Type == FormType.Static)
                    {
                        XmlNode field = ParentDocument.Form.XFA.GetFieldTemplate(FullName);
                        if (field != null)
                        {
                            Page p = ParentDocument.Pages[page];
                            Point pagePosition = ParentDocument.Form.XFA.GetPagePosition(p);
                            XFA.XfaPlacement h = new XFA.XfaPlacement(p, field);
                            // Converts to XFA placement: x is taken relative to the page position
                            // minus the border width, width grows by the border width, and y is
                            // measured from the page top. With a page height of 792, LLY 100, page
                            // Y 0 and height 20, y is 672.
                            double x = (value.LLX - pagePosition.X) - h.GetBorderWidth();
                            double width = ((value.URX - value.LLX) + h.GetBorderWidth());
                            double height = (value.URY - value.LLY);
                            double y = (p.Rect.Height - (value.LLY + pagePosition.Y)) - height;
                            field.Attributes[StringTable.GetString(-319906653)].Value = x.ToString(StringTable.GetString(-320597473), CultureInfo.InvariantCulture) + StringTable.GetString(-319901717);
                            field.Attributes[StringTable.GetString(-319906626)].Value = y.ToString(StringTable.GetString(-320597473), CultureInfo.InvariantCulture) + StringTable.GetString(-319901717);
                            field.Attributes[StringTable.GetString(-319907130)].Value = width.ToString(StringTable.GetString(-320597473), CultureInfo.InvariantCulture) + StringTable.GetString(-319901717);
                            field.Attributes[StringTable.GetString(-319906596)].Value = height.ToString(StringTable.GetString(-320597473), CultureInfo.InvariantCulture) + StringTable.GetString(-319901717);
                        }
                        ParentDocument.Form.DrawFieldBorders(page);
                    }
                }
            }
        }

        /// <summary>
        /// Copies a value in depth so the result shares no containers with the source: indirect
        /// objects get a new object number, streams keep their filter and raw data, and
        /// dictionaries and arrays are copied entry by entry. Any other value is returned as it is.
        /// </summary>
        private IPdfValue RecreateObject(IPdfValue d)
        {
            if (d.AsSelf() != null)
                return new ModelBase(d as FormContext, (d as FormContext).ResolveObject().GetNewObjectNumber(), 0, RecreateObject(d.AsSelf().ResolvedValue()));

            if (d.GetStream() != null)
            {
                ITagSet s = new PdfStreamBuilder(d as FormContext);
                PdfEncryptionInfo filter = null;
                // The filter is built from the source stream's filter entry, or set to none when
                // that entry is missing, so the raw bytes are decoded as before.
                if (((PdfDictionary)d.GetStream()).ContainsKey(StringTable.GetString(-319945635)))
                    filter = FilterFactory.Create(((PdfDictionary)d.GetStream())[StringTable.GetString(-319945635)]);
                else
                    filter = FilterFactory.Create(FilterKind.None);
                PdfDictionary parameters = new DictionaryValue(d as FormContext);
                Stream data = d.GetStream().GetData().GetRawStream();
                s.GetData().Initialize(filter, parameters, data);
                foreach (string i in ((PdfDictionary)d.GetStream()).GetKeys())
                {
                    ((PdfDictionary)s).Set(i, RecreateObject(((PdfDictionary)d.GetStream())[i]));
                }
                return s;
            }
            else if (d.GetDictionary() != null)
            {
                PdfDictionary d1 = new DictionaryValue(d as FormContext);
                foreach (string i in d.GetDictionary().GetKeys())
                {
                    d1.Set(i, RecreateObject(d.GetDictionary()[i]));
                }
                return d1;
            }
            else if (d.GetArray() != null)
            {
                EntryList raw = new AnnotationAction(d as FormContext);
                foreach (IPdfValue i in d.GetArray())
                {
                    raw.Add(RecreateObject(i));
                }
                return raw;
            }

            return d;
        }

        /// <summary>
        /// Adds a new widget that copies its settings from the first existing kid or, when there is
        /// no kid, from the field's own dictionary; the widget takes the given rectangle and this
        /// field as its parent.
        /// </summary>
        internal Host CreateChildWidget(Rectangle rect)
        {
            PdfDictionary source = GetEngineDict();
            if (GetEngineDict().ContainsKey(StringTable.GetString(-319946182)))
            {
                if (GetEngineDict()[StringTable.GetString(-319946182)].GetArray() != null
                    && GetEngineDict()[StringTable.GetString(-319946182)].GetArray().GetCount() > 0)
                    source = GetEngineDict()[StringTable.GetString(-319946182)].GetArray()[0].GetDictionary();
            }
            PdfDictionary widgetDict = new DictionaryValue((FormContext)GetEngineDict());
            Host widget = new ModelBase((FormContext)GetEngineDict(), ((FormContext)GetEngineDict()).ResolveObject().GetNewObjectNumber(), 0, widgetDict);
            // This entry is copied without a presence check, and the two entries copied after it
            // only when the source has them.
            widget.GetDictionary().Set(StringTable.GetString(-319926097), source[StringTable.GetString(-319926097)]);
            if (source.ContainsKey(StringTable.GetString(-320251893)))
                widget.GetDictionary().Set(StringTable.GetString(-320251893), source[StringTable.GetString(-320251893)]);
            widget.GetDictionary().Set(StringTable.GetString(-319946383), GetEngineObject());
            widget.GetDictionary().Set(StringTable.GetString(-319944695), new NameObject(StringTable.GetString(-320257301)));
            widget.GetDictionary().Set(StringTable.GetString(-319905397), new NameObject(StringTable.GetString(-320257613)));
            if (source.ContainsKey(StringTable.GetString(-320257700)))
                widget.GetDictionary().Set(StringTable.GetString(-320257700), source[StringTable.GetString(-320257700)]);
            widget.GetDictionary().Set(StringTable.GetString(-320160706), new AnnotationAction((FormContext)GetEngineDict(), new IPdfValue[]
            {
                new PdfNumberValue(rect.LLX), new PdfNumberValue(rect.LLY), new PdfNumberValue(rect.URX), new PdfNumberValue(rect.URY)
            }));
            // Makes sure the child array exists before the widget is appended to it.
            if (!GetEngineDict().ContainsKey(StringTable.GetString(-319946182)))
                GetEngineDict().Set(StringTable.GetString(-319946182), new AnnotationAction((FormContext)GetEngineDict()));
            // This entry is copied in depth for the widget and then removed from the field's own
            // dictionary, so after the call it lives on the widget, not on the field.
            if (source.ContainsKey(StringTable.GetString(-320258026)))
                widget.GetDictionary().Set(StringTable.GetString(-320258026), RecreateObject(source[StringTable.GetString(-320258026)]));
            if (GetEngineDict().ContainsKey(StringTable.GetString(-320258026)))
                GetEngineDict().Remove(StringTable.GetString(-320258026));
            // Appends the new widget to both the child array and childWidgets, as AddChildWidget
            // does.
            GetEngineDict()[StringTable.GetString(-319946182)].GetArray().Add(widget);
            if (childWidgets == null)
                childWidgets = new List<object>();
            childWidgets.Add(widget);
            return widget;
        }
        /// <summary>
        /// Gets an instance of a copy of the field
        /// </summary>
        internal virtual Field Clone2()
        {
            // Shallow copy: the clone shares the child list, the name cache, the linked field and
            // the XFA caches with the original.
            Field res = (Field)this.MemberwiseClone();
            return res;
        }
        /// <summary>
        /// Gets or sets the flag indicating that field is shared between several field instances
        /// </summary>
        public  bool IsSharedField
        {
            get { return sharedFlag; }
            set { sharedFlag = value; }
        }
        /// <summary>
        /// Shows whether font size can be changed to fit field to rectangle.
        /// </summary>
        public static bool FitIntoRectangle
        {
            // Defaults to true on first read; the setting is static and applies to every field.
            get
            {
                if (!fitIntoRectangleValue.HasValue)
                {
                    fitIntoRectangleValue = new bool?(true);
                }
                return fitIntoRectangleValue.Value;
            }
            set
            {
                fitIntoRectangleValue = new bool?(value);
            }
        }
        /// <summary>
        /// Gets or sets the maximum font size that could be set to field for fitting a field rectangle.
        /// </summary>
        public static double MaxFontSize
        {
            get
            {
                // Defaults to -1.0 on first read; the setter accepts -1.0 or any positive size and
                // throws for 0 and for other negative values.
                if (!maxFontSizeValue.HasValue)
                {
                    maxFontSizeValue = new double?(-1.0);
                }
                return maxFontSizeValue.Value;
            }
            set
            {
                if ((value != -1.0) && (value <= 0.0))
                {
                    throw new ArgumentException(StringTable.GetString(-320597469));
                }
                maxFontSizeValue = new double?(value);
            }
        }

        internal override bool UpdateFont()
        {
            // Returns exactly what WasUpdated reports.
            if (!WasUpdated())
                return false;
            return true;
        }
        /// <summary>
        /// Returns string value from the action dictionary of the field
        /// </summary>
        /// <param name="key">The entry key.</param>
        internal string GetActionValue(string key)
        {
            // Returns null when the entry is missing or is not a dictionary; otherwise reads the
            // key from it as a string.
            if (GetEngineDict().ContainsKey(StringTable.GetString(-320251893)))
            {
                var dict = GetEngineDict()[StringTable.GetString(-320251893)] as PdfDictionary;
                if (dict == null)
                    return null;
                return DataEntryReader.GetString(dict, key);
            }
            return null;
        }

        internal static void SetActionProperty(Annotation annotation, string key, string val)
        {
            // Creates the dictionary when missing, sets the value as a string, and then, for a
            // field, does the same on every child widget, so kids nested under group fields get it
            // too.
            if (!annotation.GetEngineDict().ContainsKey(StringTable.GetString(-320251893)))
            {
                DictionaryValue dict = new DictionaryValue((FormContext)annotation.GetEngineDict());
                annotation.GetEngineDict().Add(StringTable.GetString(-320251893), dict);
            }
            annotation.GetEngineDict()[StringTable.GetString(-320251893)].GetDictionary().Set(key, new PdfStringValue((FormContext)annotation.GetEngineDict(), val));
            if (annotation is Field)
            {
                foreach (WidgetAnnotation wd in annotation as Field)
                {
                    string keyAttr = key;
                    string valAttr = val;
                    SetActionProperty(wd, keyAttr, valAttr);
                }
            }
        }

        internal void SetActionProperty(string key, string val)
        {
            SetActionProperty(this, key, val);
        }

        /// <summary>
        /// Gets or sets the one-based position of the field in the tab order of its page.
        /// </summary>
        public int TabOrder
        {
            get
            {
                // Uses PageIndex, so a field with no page of its own uses the page of its first
                // placed child; the position is one-based, found by object number, and -1 means
                // not found.
                Page page = ParentDocument.Pages[PageIndex];
                for (int i = 1; i <= page.Annotations.Count; i++)
                {
                    if (page.Annotations[i].GetEngineObject().ObjectNumber() == GetEngineObject().ObjectNumber())
                        return i;
                }
                return -1;
            }
            set
            {
                Page page = ParentDocument.Pages[PageIndex];
                int current = -1;
                // Moves the annotation instead of swapping it: it is removed first and inserted at
                // the zero-based target, so [A,B,C,D] with A set to 3 becomes [B,C,A,D]. When the
                // annotation is not in the array, it is only inserted.
                int target = value - 1;
                EntryList annots = (page.EnginePage as IPdfValue).GetDictionary()[StringTable.GetString(-319946088)].GetArray();
                for (int i = 0; i < annots.GetCount(); i++)
                {
                    if (annots[i].AsSelf().ObjectNumber() == GetEngineObject().ObjectNumber())
                    {
                        current = i;
                        break;
                    }
                }
                if (current == target)
                    return;
                if (current != -1)
                    annots.RemoveAt(current);
                annots.InsertAt(GetEngineObject(), target);
            }
        }
    }
}
