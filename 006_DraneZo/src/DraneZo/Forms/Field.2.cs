/*
 * Models a PDF form field that is at once a widget annotation and a read-only collection of its
 * child widgets. Children start as object references read from the field's child array; GetField
 * turns each one into a typed widget through the CreateWidget factory and caches it in
 * childWidgets and childrenByName. Names and the value are kept in private fields until the field
 * has an object reference, and WriteAnnotationValues moves them into the dictionary when the page
 * setup is applied. Setting a value writes the dictionary, refreshes the appearance, mirrors the
 * value into the XFA data for static forms and passes it along the nextField chain. Recalculate
 * runs the field's calculate script after a generated script listing the values of the other
 * fields, and further helpers locate the field's XFA template node and move base64 data in and out
 * of it.
 */
namespace DraneZo.Forms
{
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DraneZo;
using DraneZo.Annotations;

/// <summary>
/// Represents the specified form fields or a collection of form fields of a PDF document at particular page.
/// </summary>
/// <example>
/// <para> This example demonstrates working with PDF form field</para>
/// <code>
/// Document doc = new Document();
/// // Add page
/// Page page = doc.Pages.Add();
/// // Instantiate Field object with example of Document object
/// Field field1 = new Field(doc);
/// // Specify position of text element
/// field1.Rect = new Rectangle(10, 710, 50, 730);
/// // Specify alternative name
/// field1.AlternateName = "Name";
/// // Specify partial name
/// field1.PartialName = "txt";
/// // Add form element to form
/// page.Form.Add(field1);
/// page.Form.Delete("txt");
/// doc.Save(@"NewDocument.pdf");
/// </code>
/// </example>
public class Field : WidgetAnnotation, ICollection<WidgetAnnotation>
{
    /// <summary>
    /// Lock object handed out by SyncRoot; it is created in every constructor, so SyncRoot is never
    /// null.
    /// </summary>
    private object syncRootObject;
    /// <summary>
    /// Used only while the field has no object reference; PartialName reads and writes it in that
    /// state, and WriteAnnotationValues copies it into the dictionary once the field is placed.
    /// </summary>
    private string partialNameValue;
    /// <summary>
    /// Used only while the field has no object reference; AlternateName reads and writes it then,
    /// and WriteAnnotationValues copies it into the dictionary.
    /// </summary>
    private string alternateNameValue;
    /// <summary>
    /// Used only while the field has no object reference; MappingName reads and writes it then, and
    /// WriteAnnotationValues copies it into the dictionary.
    /// </summary>
    private string mappingNameValue;
    /// <summary>
    /// Re-entry guard for Recalculate: true means a recalculation may start. Recalculate clears it
    /// for the length of its run, so a nested call made through value propagation returns false
    /// instead of running the script again.
    /// </summary>
    private bool isRecalculating;
    /// <summary>
    /// Last value set through SetValueInternal or produced by the calculate script. For fields with
    /// a calculate action it is the value Value returns, and null there means "not computed yet",
    /// which makes the Value getter run Recalculate once.
    /// </summary>
    private string valueText;
    /// <summary>
    /// Cache for GetXfaNamespacePrefix: null means not computed yet, while an empty string means
    /// computed with nothing found.
    /// </summary>
    private string xfaNamespacePrefix;
    /// <summary>
    /// Next field in a singly linked chain built by LinkNextField; SetValueInternal assigns every
    /// new value to it, and that assignment moves on down the chain.
    /// </summary>
    private Field nextField;
    /// <summary>
    /// Namespace manager built on first use by GetXfaNamespaceManager and then reused for every
    /// XPath query this field makes against the XFA template.
    /// </summary>
    private XmlNamespaceManager xfaNamespaceManager;
    private bool isSharedFieldValue;
    /// <summary>
    /// Static, so one setting applies to every field in the process; null means unset, and the
    /// FitIntoRectangle getter turns it into true on first read.
    /// </summary>
    private static bool? fitIntoRectangleValue;
    /// <summary>
    /// Static and shared by all fields; null means unset, and the MaxFontSize getter stores -1 on
    /// first read.
    /// </summary>
    private static double? maxFontSizeValue;
    /// <summary>
    /// Holds two kinds of entry: object references, added by the reading constructor and
    /// AddWidgetAt, and built WidgetAnnotation objects, added by AddChildWidget or stored by
    /// GetField when it builds an entry on first access. Code that searches it, such as RemoveField
    /// and Contains, checks both forms.
    /// </summary>
    private List<object> childWidgets;
    /// <summary>
    /// Cache from partial name to child widget. GetField and FindFieldByPartialName fill it,
    /// GetWidgetByName synchronizes it with the document before a lookup, and RemoveField drops
    /// names from it.
    /// </summary>
    private NameMap<string, object> childrenByName;
    /// <summary>
    /// Set only by CreateWidget, for dictionaries that pass IsRadioBtn while not all of their
    /// children pass the radio off-state test.
    /// </summary>
    private bool isGroupFlag;
    /// <summary>
    /// Text placed between the generated value-table script and the field's own calculate script in
    /// RunJavascript.
    /// </summary>
    private string scriptPrefix;

    /// <summary>
    ///  Initialize new instance of Field
    /// </summary>
    internal Field(FieldDictionary a, Document b) : base(a, b)
    {
        // Same start-up state as in the other constructors: guard open, so Recalculate may run,
        // and the script prefix loaded.
        syncRootObject = new object();
        isRecalculating = true;
        scriptPrefix = Literals.Get(2022987418);
        
        // The document is stored in this class as well, after the base constructor has run,
        // because GetField, Value and the XFA helpers read it directly.
        document = b;
        childWidgets = new List<object>();
        // The child array entry is read only when it is an array, and only the items that are
        // references are kept; direct items in the array are skipped. A missing entry or one that
        // is not an array leaves the field with no children, so Count is 0.
        if (((IPdfValue)a).AsDictionary().ContainsKey(Literals.Get(2023727847)) && ((IPdfValue)a).AsDictionary()[Literals.Get(2023727847)].IsArray())
        {
            foreach (IPdfValue item222 in (IPdfArrayOwner)((IPdfValue)a).AsDictionary()[Literals.Get(2023727847)])
            {
                if (item222.AsReference() != null)
                {
                    childWidgets.Add(item222.AsReference());
                }
            }
        }
        // The name cache starts empty and is filled lazily as children are looked up.
        childrenByName = new NameMap<string, object>();
    }

    /// <summary>
    /// Parameterless form: childWidgets and childrenByName stay null here. Count returns 0 for a
    /// null list, and AddChildWidget and AddWidgetAt create the list when they first need it.
    /// </summary>
    internal Field()
    {
        syncRootObject = new object();
        isRecalculating = true;
        scriptPrefix = Literals.Get(2022987418);
    }
    
    /// <summary>
    /// Initialize a new instance of Field object for the specified Document object.
    /// </summary>
    /// <param name="doc">document object</param>
    public Field(Document doc) : base(doc)
    {
        syncRootObject = new object();
        isRecalculating = true;
        scriptPrefix = Literals.Get(2022987418);
        childWidgets = new List<object>();
        childrenByName = new NameMap<string, object>();
    }

    internal Field(Document a, Rectangle b) : base(a, b)
    {
        syncRootObject = new object();
        isRecalculating = true;
        scriptPrefix = Literals.Get(2022987418);
        childWidgets = new List<object>();
        childrenByName = new NameMap<string, object>();
    }

    internal Field(Page a, Rectangle b) : base(a, b)
    {
        syncRootObject = new object();
        isRecalculating = true;
        scriptPrefix = Literals.Get(2022987418);
        childWidgets = new List<object>();
        childrenByName = new NameMap<string, object>();
    }

    /// <summary>
    /// Used by SetValueInternal to skip rewriting the XFA data when it already matches. The base
    /// version compares the raw string with Value by ordinal equality, and subclasses may override
    /// it to compare differently.
    /// </summary>
    protected internal virtual bool IsEqualTo(string value)
    {
        return this.Value == value;
    }

    /// <summary>
    /// Hook that turns a value into the form written to XFA data; the base version returns it
    /// unchanged.
    /// </summary>
    protected internal virtual string GetConformXFAValue(string value)
    {
        return value;
    }

    /// <summary>
    /// Gets or sets name for the Widget Annotation.
    /// </summary>
    public string PartialName
    {
        // An unattached field (no object reference) answers from the local field; an attached one
        // reads the string from its dictionary, so a value set before attachment shows only after
        // WriteAnnotationValues has copied it across.
        get
        {
            if (this.GetObjectReference() == null)
            {
                return partialNameValue;
            }
            return DictionaryHelper.GetString(this.GetDictionary(), Literals.Get(2023749631));
        }

        set
        {
            // Same split as the getter: before attachment only the local field changes, after it
            // the dictionary entry is replaced with a string bound to the field's object context.
            if (this.GetObjectReference() == null)
            {
                partialNameValue = value;
            }
            else
            {
                this.GetDictionary().Set(Literals.Get(2023749631), new OptionValueItem((PdfContext)this.GetObjectReference(), value));
            }
        }
    }

    /// <summary>
    /// Gets or sets alternate name for the Widget Annotation.
    /// </summary>
    public string AlternateName
    {
        // Same two-state pattern as PartialName, over the alternate-name entry.
        get
        {
            if (this.GetObjectReference() == null)
            {
                return alternateNameValue;
            }
            return DictionaryHelper.GetString(this.GetDictionary(), Literals.Get(2023209829));
        }

        set
        {
            if (this.GetObjectReference() == null)
            {
                alternateNameValue = value;
            }
            else
            {
                this.GetDictionary().Set(Literals.Get(2023209829), new OptionValueItem((PdfContext)this.GetObjectReference(), value));
            }
        }
    }

    /// <summary>
    /// Gets or sets mapping name for the Widget Annotation.
    /// </summary>
    public string MappingName
    {
        // Same two-state pattern as PartialName, over the mapping-name entry.
        get
        {
            if (this.GetObjectReference() == null)
            {
                return mappingNameValue;
            }
            return DictionaryHelper.GetString(this.GetDictionary(), Literals.Get(2023087821));
        }

        set
        {
            if (this.GetObjectReference() == null)
            {
                mappingNameValue = value;
            }
            else
            {
                this.GetDictionary().Set(Literals.Get(2023087821), new OptionValueItem((PdfContext)this.GetObjectReference(), value));
            }
        }
    }

    /// <summary>
    /// Builds script text declaring the name and value of every other Field in the form, so the
    /// calculate script can refer to them. Each entry is the name, a separator literal and the
    /// value, wrapped in the same literal on both sides; entries are joined by a separator literal,
    /// and the whole list is wrapped by opening and closing literals. An empty form still yields
    /// the opening and closing literals.
    /// </summary>
    private string GetJavascriptForValue()
    {
        string jsArray = string.Empty;

        foreach (Annotation annotation in document.Form)
        {
            // Skips this object by reference; the object-number test below also skips another
            // wrapper object that refers to the same PDF object as this field.
            if (annotation is Field && annotation != this)
            {
                Field calcField = annotation as Field;

                if (calcField.GetObjectReference().GetObjectNumber() != this.GetObjectReference().GetObjectNumber())
                {
                    // The separator is added only before the second and later entries, so the list
                    // never starts with one.
                    if (jsArray != string.Empty)
                    {
                        jsArray += Literals.Get(2023686337);
                    }

                    // GetFieldValue reads valueText directly for calculated fields instead of
                    // going through Value, so building the list does not start another field's
                    // Recalculate.
                    string fieldValue = calcField.GetFieldValue();
                    // Decimal commas become points so the script reads them as numbers; for
                    // example "3,5" becomes "3.5". Every comma is replaced, so "1,234,5" becomes
                    // "1.234.5".
                    fieldValue = fieldValue.Replace(',', '.');
                    // The backslash, both quote marks and line breaks are escaped, so a name or value
                    // holding them stays one string in the script.
                    string fieldName = calcField.FullName.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
                    fieldValue = fieldValue.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");

                    jsArray += Literals.Get(2023710989) + fieldName + Literals.Get(2022987507) + fieldValue + Literals.Get(2023710989);
                }
            }
        }

        jsArray = Literals.Get(2022987493) + jsArray + Literals.Get(2022987538);
        return jsArray;
    }

    private string RunJavascript(string javascriptFunction)
    {
        // The script that runs is the value table, then the prefix, then the calculate script, so
        // the calculate code can use the declared values.
        string jsScript = this.GetJavascriptForValue();
        JavascriptDocument jsa = JavascriptAction.GetDocumentJavascript(document);
        string jsCode = jsScript + scriptPrefix + javascriptFunction;
        Element result = jsa.RunJavascript(jsCode);
        // A null result, or a result without a result object, gives an empty string; otherwise the
        // result's text form is returned.
        if (result != null && result.GetResultObject() != null)
        {
            return result.ToString();
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Recalculates the value of the form field.
    /// </summary>
    /// <returns>Returns true if field value was recalculated</returns>
    public bool Recalculate()
    {
        // The text of the calculate script, filled from either a string or a stream entry.
        string formJScript;
        byte[] data = null;
        int i;
        bool recalculated = false; 

        // While a recalculation is already running the guard is false, and the method returns
        // false without doing anything.
        if (isRecalculating)
        {
            // The guard closes before any work is done, and the finally block reopens it on every
            // exit, including the early return and any exception.
            isRecalculating = false;

            try
            {
            // A field without actions has nothing to calculate and returns false.
            if (Actions == null)
            {
                return false;
            }

            if (Actions.GetAction(Literals.Get(2023749237)) != null)
            {
                PdfAction calculateAction = Actions.GetAction(Literals.Get(2023749237));                        
                
                { // createJSStatement
                    formJScript = null;
            
                    // The calculate action must hold the script entry; it may be a PDF string,
                    // decoded directly, or a stream, read below.
                    if (calculateAction != null && calculateAction.GetDictionary().ContainsKey(Literals.Get(2023269312)))
                    {
                        data = null;
                        
                        IPdfValue jsdict = calculateAction.GetDictionary()[Literals.Get(2023269312)];

                        if (jsdict.AsString() != null)
                        {
                            formJScript = jsdict.AsString().GetDecodedString();
                        }
                        else if (jsdict.AsStream() != null)
                        {
                            // The stream is read in decoded form and copied into memory in
                            // 1024-byte chunks, so its full length is known before the marker
                            // test.
                            System.IO.Stream jsStream = jsdict.AsStream().GetStreamData().ReadDecoded();  

                            MemoryStream ms = new MemoryStream();
                            jsStream.Seek(0, SeekOrigin.Begin);
                            
                            byte[] buf1 = new byte[1024];
                            int count = 0;
                            while ((count = jsStream.Read(buf1, 0, buf1.Length)) > 0)
                            {
                                ms.Write(buf1, 0, count);
                            }                        
                            
                            data = ms.ToArray();

                            // Data starting with the bytes FE FF is treated as UTF-16 text; all
                            // other data is decoded as ASCII, under which .NET turns bytes above
                            // 0x7F into '?'.
                            if (data[0] == 0xFE && data[1] == 0xFF)
                            {
                                // Copies everything after the two marker bytes.
                                byte[] unicodedata = new byte[data.Length - 2];
                                for (i = 0; i < unicodedata.Length; i++)
                                {
                                    unicodedata[i] = data[i + 2];
                                }

                                // Text after the marker is read as big-endian unless only its
                                // second byte is zero. For example, FE FF 00 41 decodes to "A".
                                if (unicodedata.Length < 2 || unicodedata[0] == 0 || unicodedata[1] != 0)
                                {
                                    formJScript = System.Text.Encoding.BigEndianUnicode.GetString(unicodedata);    
                                }
                                else
                                {
                                    formJScript = System.Text.Encoding.Unicode.GetString(unicodedata);
                                }
                            }
                            else
                            { 
                                formJScript = System.Text.Encoding.ASCII.GetString(ms.ToArray());
                            }                            
                        }
                    
                        // A script that is empty or only whitespace is not run, and the method
                        // returns false.
                        if (formJScript != null && formJScript.Trim().Length > 0)
                        {
                            try
                            {
                                string fieldValue = this.RunJavascript(formJScript);
                                // The value is stored only when the script result differs from
                                // valueText, so the method returns true only for a real change.
                                // Storing it through SetValueInternal also updates the dictionary,
                                // the appearance, XFA data and linked fields.
                                if (valueText != fieldValue)
                                {
                                    recalculated = true;
                                    SetValueInternal(fieldValue);
                                }
                            }
                            catch (ScriptRuntimeException)
                            {
                                // Script runtime and parse errors clear the cached value instead
                                // of propagating, and the method returns false; other exception
                                // types still propagate.
                                valueText = string.Empty;
                            }
                            catch (ScriptParseException)
                            {
                                valueText = string.Empty;
                            }
                        }
                    }
                }
            }
            }
            finally
            {
                // Reopens the guard so the next Recalculate call can run.
                isRecalculating = true;
            }
        }

        return recalculated;
    }

    internal bool HasCalculationAction()
    {
        // True only when the field has actions and a calculate action is among them; Value,
        // GetFieldValue and the Value setter branch on this.
        if (Actions == null)
        {
            return false;
        }
        
        return Actions.GetAction(Literals.Get(2023749237)) != null; 
    }

    private string GetFieldValue()
    {
        // The result is never null: a missing value becomes an empty string, so the value list in
        // GetJavascriptForValue can escape and append it without checks.
        string value = string.Empty;

        if (this.HasCalculationAction())
        {
            value = valueText;
        }
        else
        {
            value = this.Value;
        }

        if (value == null)
        {
            value = string.Empty;
        }

        return value;
    }

    /// <summary>
    /// Gets or sets value of the form field.
    /// </summary>
    public virtual string Value
    {
        get
        {
            // An unattached field has no dictionary to read, so it returns whatever was last
            // stored locally.
            if (GetObjectReference() == null)
            {
                return valueText;
            }
            
            // For calculated fields the cached result is the value; a null cache triggers one
            // Recalculate, after which the cache holds the script result, or an empty string if
            // the script failed.
            if (HasCalculationAction())
            {
                if (valueText == null)
                {
                    this.Recalculate();
                }
                return valueText;
            }            
            
            // First the decoded string entry is read; when that gives null, the raw string form of
            // the same entry is tried.
            string v = DictionaryHelper.GetString(GetDictionary(), Literals.Get(2023748695));
            
            if (v == null)
            {
                v = DictionaryHelper.GetRawString(GetDictionary(), Literals.Get(2023748695));
            }
            
            return v;
        }

        set
        {
            // The new value is stored, written to the dictionary and propagated before anything
            // else in the setter runs.
            SetValueInternal(value);
            
            if (!HasCalculationAction())
            {
                if (document != null)
                {
                    int i;
                    for (i = 1; i < document.Form.Count; i++)
                    {
                        if (!document.Form.IsRecalculating())
                        {
                            break;
                        }
                    }
                }

                this.Recalculate();
            }
        }
    }

    public bool IsSynchronized
    {
        // Always false; the collection has no built-in synchronization.
        get { return false; }
    }

    /// <summary>
    /// Returns the number of fields which are part of the current form element group.
    /// </summary>
    public int Count
    {
        get
        {
            // Null only for fields made with the parameterless constructor before a child has been
            // added; such a field counts as empty.
            if (childWidgets == null)
            {
                return 0;
            }
            // Counts unbuilt references and built widgets alike, so enumerating the children does
            // not change the count.
            return childWidgets.Count;
        }
    }

    public object SyncRoot
    {
        get { return syncRootObject; }
    }

    /// <summary>
    /// Checks is this Form element group or separate prom field element.
    /// </summary>
    public bool IsGroup
    {
        // Set only by CreateWidget; fields built any other way report false.
        get { return isGroupFlag; }
    }

    /// <summary>
    /// True only when the dictionary's type entry names the button family that CreateWidget checks,
    /// flag bit 32768 (0x8000, the bit CreateWidget maps to radio classes) is set, and the
    /// dictionary has no child array of its own. Every other dictionary gives false.
    /// </summary>
    private static bool IsRadioButtonOffState(PdfDictionary2 d)
    {
        bool isKidsOption = false;

        if (d.ContainsKey(Literals.Get(2023286154)) && d[Literals.Get(2023286154)].AsName().ToString() == Literals.Get(2023264277) && (WidgetAnnotation.GetFlags((IPdfValue)d) & 32768) != 0)
        {
            return !d.ContainsKey(Literals.Get(2023727847));      
        }
                            
        return isKidsOption;
    }

    /// <summary>
    /// True only when the child array is non-empty and every item passes IsRadioButtonOffState.
    /// Counting stops at the first item whose AsDictionary is null or that fails the test; for
    /// example, with three items where the second fails, c ends at 1, which differs from 3, so the
    /// result is false. An empty array leaves c at 0 and gives false.
    /// </summary>
    private static bool IsRadioButtonKidsField(PdfDictionary2 d)
    {
        bool isKidsOption = false;
        
        if (d.ContainsKey(Literals.Get(2023727847)))
        {   
            IPdfArrayOwner kidsRef = d[Literals.Get(2023727847)].AsArray();   
            int c = 0;

            foreach (IPdfValue item223 in kidsRef)
            {
                if (item223.AsDictionary() == null || !IsRadioButtonOffState(item223.AsDictionary()))
                {
                    break;
                }

                c++;              
            }

            if (c > 0 && c == kidsRef.GetCount())
            {
                isKidsOption = true;
            }
        }

        return isKidsOption;
    }
    
    /// <summary>
    /// Factory that chooses the widget class for a field dictionary. It returns null for a null,
    /// freed or non-dictionary input and for type names it does not handle.
    /// </summary>
    internal static WidgetAnnotation CreateWidget(FieldDictionary dict, Document doc)
    {
        if (dict == null || dict.IsFree() || ((IPdfValue)dict).AsDictionary() == null)
        {
            return null;
        }

        PdfDictionary2 parentDict = null;

        // The parent is reached through the parent entry's reference; its type and flags are used
        // below when this dictionary has no type entry of its own.
        if (((IPdfValue)dict).AsDictionary().ContainsKey(Literals.Get(2023728568)))
        {
            parentDict = ((IPdfValue)dict).AsDictionary()[Literals.Get(2023728568)].AsReference().GetTarget().AsDictionary();
        }

        // This test runs before the type entry is read, so a dictionary whose children pass
        // IsRadioBtn always becomes a RadioButtonField, or a group Field, whatever type it
        // declares.
        if (IsRadioBtn(((IPdfValue)dict).AsDictionary()))
        {
            if (((IPdfValue)dict).AsDictionary() != null && IsRadioButtonKidsField(((IPdfValue)dict).AsDictionary()))
            {
                return new RadioButtonField(dict, doc);
            }
            else
            {
                // A radio-like parent whose children are not all off-state options becomes a plain
                // Field marked as a group.
                return new Field(dict, doc) { isGroupFlag = true };
            }
        }

        string kidsType = null;
        int parentFlags = 0;

        // The parent's type and flags are read only when a parent entry exists and the parent has
        // a type entry; otherwise kidsType stays null and parentFlags stays 0.
        if (((IPdfValue)dict).AsDictionary().ContainsKey(Literals.Get(2023728568)) && parentDict.ContainsKey(Literals.Get(2023286154)))
        {
            kidsType = parentDict[Literals.Get(2023286154)].AsName().GetName();
            parentFlags = WidgetAnnotation.GetFlags((IPdfValue)parentDict);
        }        

        if (((IPdfValue)dict).AsDictionary().ContainsKey(Literals.Get(2023286154)))
        {
            IPdfValue entry = ((IPdfValue)dict).AsDictionary().Get(Literals.Get(2023286154));
            
            // A type entry that is present but is not a name is rejected with an exception rather
            // than ignored.
            if (entry == null || !entry.IsName())
            {
                throw new ArgumentException(Literals.Get(2022987524));
            }

            string type = entry.AsName().GetName();
            // Within the button family, flag 0x10000 is tested before 0x8000, so a dictionary with
            // both bits set becomes a ButtonField.
            if (type == Literals.Get(2023264277))
            {
                // button
                if ((WidgetAnnotation.GetFlags((IPdfValue)dict) & 0x10000) != 0)
                {
                    return new ButtonField(dict, doc);
                }
                else if ((WidgetAnnotation.GetFlags((IPdfValue)dict) & 0x8000) != 0)
                {
                    // An option field is chosen only when this dictionary has no children, its
                    // parent passes IsRadioBtn, all of the parent's children pass the off-state
                    // test, and this dictionary passes it too; any other radio-flagged dictionary
                    // becomes a RadioButtonField.
                    if (!((IPdfValue)dict).AsDictionary().ContainsKey(Literals.Get(2023727847)) && parentDict != null && IsRadioBtn(parentDict) && IsRadioButtonKidsField(((IPdfValue)parentDict).AsDictionary()) && IsRadioButtonOffState(((IPdfValue)dict).AsDictionary()))
                    {
                        return new RadioButtonOptionField(dict, doc);
                    }
                    else
                    {
                        return new RadioButtonField(dict, doc);
                    }
                }
                else
                {
                    // With neither bit set, a button-family dictionary becomes a checkbox.
                    return new CheckboxField(dict, doc);
                }
            }
            else if (type == Literals.Get(2023264287))
            {
                // text input
                if ((WidgetAnnotation.GetFlags((IPdfValue)dict) & 0x2000) != 0)
                {
                    return new PasswordBoxField(dict, doc);
                }
                else if ((WidgetAnnotation.GetFlags((IPdfValue)dict) & 0x100000) != 0)
                {
                    return new FileSelectBoxField(dict, doc);
                }
                else if ((WidgetAnnotation.GetFlags((IPdfValue)dict) & 0x2000000) != 0)
                {
                    return new RichTextBoxField(dict, doc);
                }
                else if (((IPdfValue)dict).AsDictionary().ContainsKey(Literals.Get(2023079508)))
                {
                    return new BarcodeField(dict, doc);
                }                
                else
                {
                    return new TextBoxField(dict, doc);
                }
            }
            else if (type == Literals.Get(2023264256))
            {
                // Within this type, flag 0x20000 selects a combo box and every other value a list
                // box.
                if ((WidgetAnnotation.GetFlags((IPdfValue)dict) & 0x20000) != 0)
                {
                    return new ComboBoxField(dict, doc);
                }
                else
                {
                    return new ListBoxField(dict, doc);
                }
            }
            else if (type == Literals.Get(2023264265))
            {
                return new SignatureField(dict, doc);
            }
        }
        else
        {
            // Without its own type entry, a dictionary inherits its kind from the parent: a
            // button-family parent with bit 0x8000 makes it a radio option.
            if (kidsType == Literals.Get(2023264277) && (parentFlags & 0x8000) != 0)
            {
                return new RadioButtonOptionField(dict, doc);
            }

            // Otherwise only a dictionary whose subtype is the widget name becomes a plain
            // WidgetAnnotation; anything else falls through to null.
            IPdfValue subtype = ((IPdfValue)dict).AsDictionary().Get(Literals.Get(2023726172));
            
            if (subtype != null && subtype.IsName() && subtype.AsName().GetName() == Literals.Get(2023264307))
            {
                return new WidgetAnnotation(dict, doc);
            }
        }

        return null;
    }

    /// <summary>
    /// Copies the complete PDF form field collection to the specified array at specified index.
    /// </summary>
    /// <param name="array">Array of fields.</param>
    /// <param name="index">Index of the element of the array where the first item of the collection should be copied.</param>
    public void CopyTo(Field[] array, int index)
    {
        // Enumerating builds any unbuilt children, and each one is written at index, index + 1 and
        // so on; an array too short for Count items throws when SetValue runs past its end.
        foreach (Field field in this)
        {
            array.SetValue(field, index++);
        }
        // After the copy, the array is synchronized against this field's dictionary by the
        // document helper.
        Document.FieldArrayHelper<Field>.Synchronize(this.GetDictionary(), array);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public IEnumerator<WidgetAnnotation> GetEnumerator()
    {
        // The enumerator is given the live childWidgets list and the document, and resolves
        // reference entries into widgets as it goes.
        return new Form.FormEnumerator(this.document, childWidgets);
    }

    private WidgetAnnotation GetWidgetByName(string name)
    {
        // An empty name means the field itself, so this[""] returns this.
        if (name == string.Empty)
        {
            return this;
        }

        // Names are synchronized with the dictionary before the lookup, so the cache reflects
        // children added by other means.
        Document.SynchronizeFieldNames((PdfContext)this.GetDictionary(), childrenByName);
        WidgetAnnotation result = Form.FindWidgetByName(name, childrenByName, this);
        if (result != null)
        {
            // A found widget is tied to this field's document before it is returned.
            result.document = this.document;
        }
        return result;
    }

    private WidgetAnnotation GetField(int index)
    {
        // Indexing is 1-based: valid values run from 1 to Count. With three children, 3 reads
        // childWidgets[2], while 0 or 4 throws.
        if (index <= 0 || index > Count)
        {
            throw new IndexOutOfRangeException(Literals.Get(2022987615));
        }

        // Synchronizes the entry at this index with the document before it is read.
        Document.SynchronizeField((PdfContext)this.GetDictionary(), index);

        var field = childWidgets[index - 1] as WidgetAnnotation;

        // An unbuilt entry is a reference, which is passed to CreateWidget; the built widget then
        // replaces the reference in the list and, if it is a Field with a partial name, is cached
        // under that name, so later calls skip the build.
        if (field == null)
        {
            field = Field.CreateWidget(childWidgets[index - 1] as FieldDictionary, document);     
                
            var field1 = field as Field;
            if (field1 != null && field1.PartialName != null)
            {
                childrenByName[field1.PartialName] = field;
            }

            childWidgets[index - 1] = field;
        }
        
        // The document is set again on every access, cached or new.
        field.document = document;

        return field;
    }

    internal override void ApplyPageSetup(PdfContext news, Rectangle rect)
    {
        // The base call runs first so the dictionary exists, and only then are the locally held
        // names and value written into it.
        base.ApplyPageSetup(news, rect);
        WriteAnnotationValues(news);
    }

    /// <summary>
    /// Copies each locally held name and the value into the dictionary, skipping null ones. Add is
    /// used rather than Set, since the entries are expected to be new at this point.
    /// </summary>
    internal virtual void WriteAnnotationValues(PdfContext a)
    {
        if (partialNameValue != null)
        {
            this.GetDictionary().Add(Literals.Get(2023749631), new OptionValueItem(a, partialNameValue));
        }

        if (alternateNameValue != null)
        {
            this.GetDictionary().Add(Literals.Get(2023209829), new OptionValueItem(a, alternateNameValue));
        }

        if (mappingNameValue != null)
        {
            this.GetDictionary().Add(Literals.Get(2023087821), new OptionValueItem(a, mappingNameValue));
        }

        if (valueText != null)
        {
            // A value starting with '/' is written as a name object without the slash, so "/Yes"
            // becomes the name Yes; an empty string is written as an empty string, not a name.
            if (valueText.Length > 0 && valueText[0] == '/')
            {
                this.GetDictionary().Add(Literals.Get(2023748695), new NameValue(valueText.Substring(1)));
            }
            else
            {
                this.GetDictionary().Add(Literals.Get(2023748695), new OptionValueItem(a, valueText));
            }
        }
    }

    public override void Flatten()
    {
        // A field with no page takes one from its page index; an index of 0 or less leaves it
        // without a page for now.
        if (this.GetPage() == null)
        {
            int pageIndex = this.PageIndex;
            if (pageIndex > 0)
            {
                this.SetPage(document.Pages[pageIndex]);
            }
        }
        
        // Every child gets a page the same way and is flattened before the field itself.
        foreach (WidgetAnnotation widget in this)
        {
            if (widget.GetPage() == null)
            {
                int pageIndex = this.GetPageIndex(widget);
                if (pageIndex > 0)
                {
                    widget.SetPage(document.Pages[pageIndex]);
                }
            }
            
            widget.Flatten();
        }

        // If the field still has no page: a one-page document uses page 1; otherwise every page's
        // annotations are scanned for a widget whose partial-name entry equals this field's
        // PartialName, and the first match wins.
        if (this.GetPage() == null)
        {
            if (document.Pages.Count == 1)
            {
                this.SetPage(document.Pages[1]);
            }
            else
            {
                foreach (Page page in document.Pages)
                {
                    foreach (Annotation annotation in page.Annotations)
                    {
                        if (annotation is WidgetAnnotation && 
                            annotation.GetDictionary().ContainsKey(Literals.Get(2023749631)) && 
                            annotation.GetDictionary()[Literals.Get(2023749631)].AsString().GetDecodedString() == this.PartialName)
                        {
                            this.SetPage(page);
                            break;
                        }
                    }

                    if (this.GetPage() != null)
                    {
                        break;
                    }
                }
            }
        }

        // The parent is read before this field is flattened and deleted, and the upward walk
        // starts from that value.
        Field fieldParent = this.Parent;
        
        base.Flatten();
        document.Form.Delete(this);

        // delete all fields recursive up
        while (fieldParent != null)
        {
            Field grand = null;

            // An ancestor is deleted only when its child array exists and is now empty. The walk
            // continues to the top either way, so an empty ancestor above a non-empty one is still
            // deleted.
            if (fieldParent.GetDictionary().ContainsKey(Literals.Get(2023727847)) && 
                fieldParent.GetDictionary()[Literals.Get(2023727847)].AsArray() != null &&
                fieldParent.GetDictionary()[Literals.Get(2023727847)].AsArray().GetCount() == 0)
            {
                grand = fieldParent;
            }

            // The next ancestor is read before the current one is deleted.
            fieldParent = fieldParent.Parent;

            if (grand != null)
            {
                document.Form.Delete(grand);
            }
        }
    }

    /// <summary>
    /// Specifies the specified fields from the fields collection by name.
    /// </summary>
    public WidgetAnnotation this[string name]
    {
        get
        {
            // The lookup is done by GetWidgetByName, so an empty name returns this field itself.
            return GetWidgetByName(name);
        }
    }

    /// <summary>
    /// Specifies the specified fields from the fields collection by index.
    /// </summary>
    public WidgetAnnotation this[int index]
    {
        get
        {
            // 1-based, with the range check and lazy build done by GetField.
            return this.GetField(index);
        }
    }

    /// <summary>
    /// True when the subtype entry is the same widget name that CreateWidget uses for plain
    /// WidgetAnnotation objects.
    /// </summary>
    private static bool CheckRadioButton(FieldDictionary dict)
    {
        IPdfValue subtype = ((IPdfValue)dict).AsDictionary().Get(Literals.Get(2023726172));
        return subtype != null && subtype.IsName() && subtype.AsName().GetName() == Literals.Get(2023264307);
    }

    /// <summary>
    /// False when the child entry is missing, is not an array or is empty. True when such a
    /// dictionary has no type entry of its own. Otherwise the first child decides: a widget-subtype
    /// first child that lacks a type entry or a partial-name entry gives false, and everything else
    /// gives true.
    /// </summary>
    private static bool IsRadioBtn(PdfDictionary2 dict)
    {
      PdfDictionary2 dico = ((IPdfValue)dict).AsDictionary();
      IPdfValue kids = dico.Get(Literals.Get(2023727847));
      if (kids == null) return false;
      if (!kids.IsArray()) return false;
      if (kids.AsArray().GetCount() == 0) return false;
      if (dico.Get(Literals.Get(2023286154)) == null) return true;
      FieldDictionary kid0 = kids.AsArray()[0] as FieldDictionary;   
      if (CheckRadioButton(kid0))
      {
        if (((IPdfValue)kid0).AsDictionary().Get(Literals.Get(2023286154)) == null || !((IPdfValue)kid0).AsDictionary().ContainsKey(Literals.Get(2023749631)))
        {
          return false;
        }
      }      
      return true;
    }

    /// <summary>
    /// Returns the field element (which might be child for a group, see IsGroup) of the current Field object.
    /// </summary>
    internal Field FindFieldByPartialName(string a)
    {
        // Looks up the name cache first; on a miss it scans the children in order and caches the
        // first one whose PartialName matches. A cached entry that is not a Field gives null.
        Field result = null;
        
        if (childrenByName.ContainsKey(a))
        {
            result = childrenByName[a] as Field;
        }
        else
        {
            foreach (Field field in this)
            {
                if (field != null && field.PartialName == a)
                {
                    childrenByName[a] = field;
                    result = field;
                    break;
                }
            }
        }

        return result;
    }
     
   /// <summary>
   /// Creates the child array if needed and appends the widget's reference to it, while
   /// childWidgets gets the widget object itself, so the two stores hold different forms of the
   /// same child.
   /// </summary>
   internal void AddChildWidget(WidgetAnnotation field)
    {
        if (!this.GetDictionary().ContainsKey(Literals.Get(2023727847)))
        {
            this.GetDictionary().Add(Literals.Get(2023727847), new PdfArray((PdfContext)this.GetDictionary()));  
        }

        this.GetDictionary()[Literals.Get(2023727847)].AsArray().Add((IPdfValue)field.GetObjectReference());
        
        if (childWidgets == null)
        {
            childWidgets = new List<object>();
        }

        childWidgets.Add(field);
    }

    /// <summary>
    /// Returns Field object which consists only given partial name.
    /// </summary>
    /// <param name="a">Field uses partial name</param>
    /// <returns>Found field</returns>
    internal Field RemoveField(string a)
    {
        // A dotted path is split at the first dot; for example, "a.b.c" gives the root "a" and the
        // rest "b.c", and the removal recurses into child "a" with "b.c" until a single segment is
        // left.
        string PartialNameRoot = a;
        string PartialNameContent = string.Empty;
        int pos = a.IndexOf('.');
        if (pos != -1)
        {
            PartialNameRoot = a.Substring(0, pos);
            PartialNameContent = a.Substring(pos + 1, a.Length - pos - 1);
        }
        Field f = this.FindFieldByPartialName(PartialNameRoot);
        Field newf = null;
        if (PartialNameContent == string.Empty)
        {
            // The name leaves the cache even when no child with that name is found.
            childrenByName.Remove(PartialNameRoot);

            if (f != null)
            {
                // Only the last segment is detached from its direct parent: its reference leaves
                // the parent's child array, and both the object form and the reference form leave
                // childWidgets. The removed field is returned, or null if no child was found.
                this.GetDictionary()[Literals.Get(2023727847)].AsArray().Remove((IPdfValue)f.GetObjectReference());

                if (childWidgets.Contains(f))
                {
                    childWidgets.Remove(f);
                }

                if (childWidgets.Contains(f.GetObjectReference()))
                {
                    childWidgets.Remove(f.GetObjectReference());
                }
            }
    
            newf = f;
        }
        else
        {
            newf = f != null ? f.RemoveField(PartialNameContent) : null;
        }
        return newf;
    }

    internal void SetValueInternal(string value)
    {
        // valueText is updated in every case; the dictionary, appearance, XFA data and linked
        // fields are touched only when the field is attached.
        valueText = value;

        if (this.GetObjectReference() != null)
        {
            if (value != null)
            {
                // to check if string contains special characters
                bool hasUnicode = false;
                // Any character below 0x20 or above 0x7F selects hex encoding; for example "abc"
                // is stored as a plain string, while "é" (0xE9) or a value containing a tab is
                // stored hex-encoded.
                foreach (char ch in value)
                {
                    if (ch < 0x20 || ch > 0x7F)
                    {
                        hasUnicode = true;
                        break;
                    }
                }
                
                IPdfValue strobj = null;
                
                // Radio button values are always stored as name objects, whatever characters they
                // hold.
                if (this is RadioButtonField)
                {
                    strobj = new NameValue(value);
                }
                else if (hasUnicode)
                {
                    strobj = new OptionValueItem((PdfContext)this.GetObjectReference(), value, PdfStringEncoding.Hex);
                }
                else
                {
                    strobj = new OptionValueItem((PdfContext)this.GetObjectReference(), value, false);
                }

                GetDictionary().Set(Literals.Get(2023748695), strobj);
            }
            else if (GetDictionary().ContainsKey(Literals.Get(2023748695)))
            {
                // A null value removes the value entry instead of storing an empty one.
                GetDictionary().Remove(Literals.Get(2023748695));
            }

            // The appearance is redrawn after the dictionary is updated, so it reflects the new
            // value.
            RefreshAppearance();
            
            // For static forms, the XFA data is written only when IsEqualTo reports a difference,
            // and a node found under the field's template by a fixed XPath is then removed.
            if (document != null && document.Form.Type == FormType.Static)
            {
                if (!this.IsEqualTo(document.Form.XFA[this.FullName]))
                {
                    document.Form.XFA[this.FullName] = this.GetConformXFAValue(value);
                }

                XmlNode fieldTemplate = document.Form.XFA.GetFieldTemplate(this.FullName);
                
                if (fieldTemplate != null)
                {    
                    XmlNode speak = fieldTemplate.SelectSingleNode(Literals.Get(2022987708), document.Form.XFA.GetNamespaceManager());
                    
                    if (speak != null)
                    {
                        fieldTemplate.RemoveChild(speak);
                    }
                }
            }

            // The value goes to the next linked field through its Value setter, which in turn
            // passes it on to its own nextField.
            if (nextField != null)
            {
                nextField.Value = value;
            }
        }
    }

    /// <summary>
    /// Sets new position of Form element on the page.
    /// </summary>
    public virtual void SetPosition(Point point)
    {
        // Moves the lower-left corner and keeps the size; for example, Rect 10,710,50,730 moved to
        // (100,200) becomes 100,200,140,220.
        this.Rect = new Rectangle(point.X, point.Y, point.X + this.Rect.Width , point.Y + this.Rect.Height);
    }

    internal override void RefreshAppearance()
    {
        // Without a dictionary there is nothing to draw.
        if (GetDictionary() == null)
        {
            return; 
        }

        // A field with a child array redraws each child's appearance; a field without one redraws
        // its own.
        if (GetDictionary().ContainsKey(Literals.Get(2023727847)))
        {
            foreach (WidgetAnnotation annot in this)
            {
                ApplyAppearance(annot);
            }
        }
        else
        {
            ApplyAppearance(this);
        }
    }

    internal string GetXfaNamespacePrefix()
    {
        // Computed once per field; the result, even an empty one, is kept in xfaNamespacePrefix.
        if (xfaNamespacePrefix == null)
        {
            xfaNamespacePrefix = string.Empty;

            System.Xml.XmlNode fieldModelNode = GetXfaFieldNode();
            if (fieldModelNode != null)
            {
                string path = Literals.Get(2023707214);
                System.Xml.XmlNamespaceManager xmlnsManager = new System.Xml.XmlNamespaceManager(document.Form.XFA.Template.OwnerDocument.NameTable);
                // Two namespaces are registered: one bound to the field node's own namespace URI
                // and one fixed pair, both used in the XPath below.
                xmlnsManager.AddNamespace(Literals.Get(2023079637), fieldModelNode.NamespaceURI);
                xmlnsManager.AddNamespace(Literals.Get(2023118439), Literals.Get(2023118441));

                // Walks from the field node up to the document root. The first node that has the
                // matching descendant and attribute replaces the placeholder; after that the
                // placeholder is gone, so nodes higher up change nothing and the nearest one wins.
                for (XmlNode node1 = fieldModelNode; null != node1; node1 = node1.ParentNode)
                {
                    XmlNode descNode = node1.SelectSingleNode(Literals.Get(2022987730), xmlnsManager);
                    if (null != descNode && descNode.Attributes[Literals.Get(2022987713)] != null)
                    {
                        path = path.Replace(Literals.Get(2023707214), descNode.Attributes[Literals.Get(2022987713)].Value);
                    }
                }

                // If no node supplied a value, the untouched placeholder becomes an empty prefix.
                if (path == Literals.Get(2023707214))
                {
                    path = string.Empty;
                }

                xfaNamespacePrefix = path;
            }
        }

        return xfaNamespacePrefix;
    }

    internal XmlNamespaceManager GetXfaNamespaceManager()
    {
        // Built once, against the name table of the XFA template's owner document, with a single
        // namespace bound to the template's namespace URI.
        if (xfaNamespaceManager == null)
        {
            xfaNamespaceManager = new System.Xml.XmlNamespaceManager(document.Form.XFA.Template.OwnerDocument.NameTable);
            xfaNamespaceManager.AddNamespace(Literals.Get(2023079637), document.Form.XFA.Template.NamespaceURI);
        }

        return xfaNamespaceManager;
    }

    internal System.Xml.XmlNode GetXfaFieldNode()
    {
        // Builds an XPath from the dotted FullName and runs it against the XFA template; it
        // returns null when the form has no XFA data or no template.
        string name = FullName;             
        if (document.Form.XFA == null)
        {
            return null;
        }            
        if (document.Form.XFA.Template == null)
        {
            return null;
        }
            
        string XPath = string.Empty;
  
        string[] parts = name.Split(new char[]{'.'});
        
        for (int i = 0; i < parts.Length; i++)
        {
            string n = parts[i];

            // Index suffixes are dropped, so "form1[0].name[0]" gives the segments "form1" and
            // "name", and SelectSingleNode returns the first match for each.
            int StartIndex = n.IndexOf('[');
            string fragment = n;
            if (StartIndex != -1)
            {
                fragment = n.Substring(0, StartIndex);
            }

            string fieldType = Literals.Get(2023179428);
            // The last segment uses a different element name than the ones before it.
            if (i == parts.Length - 1)
            {
                fieldType = Literals.Get(2023179395);
            }
                
            // A segment starting with the special literal is matched by element type only, without
            // a name.
            if (fragment.StartsWith(Literals.Get(2023707262)))
            {
                XPath += string.Format(Literals.Get(2022987723), 
                                       fieldType);
            }
            else
            {
                XPath += string.Format(Literals.Get(2023078477), 
                                       fieldType, 
                                       fragment);
            }
        }
        
        // A fixed root is placed in front of the joined segments.
        XPath = Literals.Get(2023707913) + XPath;

        XmlNode resolved = document.Form.XFA.Template.SelectSingleNode(XPath, this.GetXfaNamespaceManager());
        return resolved;
    } 
  
    internal void SetXfaData(Stream value)
    {
        // If a data child already exists under the field's template node, its text is replaced;
        // otherwise a data node is created or found through AssertFieldNode.
        System.Xml.XmlNode fieldNode = this.GetXfaFieldNode();
        XmlNode updateNode = null;
        if (fieldNode != null)
        {
            updateNode = fieldNode.SelectSingleNode(Literals.Get(2022987770), this.GetXfaNamespaceManager());
        }

        // The stream is read from the start, which requires a seekable stream, and is copied in
        // 1024-byte chunks before being base64-encoded.
        value.Seek(0, SeekOrigin.Begin);

        MemoryStream ms = new MemoryStream();

        byte[] buf1 = new byte[1024];
        
        int count = -1;
        while ((count = value.Read(buf1, 0, buf1.Length)) > 0)
        {
            ms.Write(buf1, 0, count);
        }

        string valueStr = Convert.ToBase64String(ms.ToArray());
        
        if (updateNode != null)
        {
            updateNode.InnerText = valueStr;
        }
        else
        {
            XmlNode node = document.Form.XFA.AssertFieldNode(this.FullName);
            XmlAttribute nodeEncoding = node.Attributes[Literals.Get(2023079520)];
            if (nodeEncoding == null)
            {
                nodeEncoding = document.Form.XFA.XDP.CreateAttribute(Literals.Get(2023079520));
                node.Attributes.Append(nodeEncoding);
            }
            // A new or existing data node gets its encoding attribute set to a fixed value
            // alongside the base64 text.
            nodeEncoding.InnerText = Literals.Get(2023360613);
            node.InnerText = valueStr;
        }
    }

    internal byte[] GetXfaDataBytes()
    {
        // Reverse of SetXfaData: returns the decoded bytes, or null when the field node or its
        // data child is missing. Text that is not valid base64 makes Convert.FromBase64String
        // throw.
        System.Xml.XmlNode fieldNode = this.GetXfaFieldNode();
        System.Xml.XmlNode descNode = null;

        byte[] value = null;

        if (fieldNode != null)
        {
            descNode = fieldNode.SelectSingleNode(Literals.Get(2022987770), this.GetXfaNamespaceManager());
        }
        
        if (descNode != null)
        {   
            value = Convert.FromBase64String(descNode.InnerText);
        }
        
        return value;
    }

    /// <summary>
    /// Gets or sets widget annotation array index for current field.
    /// Return -1 if field has no widgets or current widget can not be found.
    /// If field has "shadow" widget (e.g. hidden widget) this method can return -1.
    /// </summary>
    public int AnnotationIndex
    {
        get
        {
            // Returns the field's 1-based position among its page's annotations, matched by object
            // number, or -1 when it is not found.
            int pageIndex = this.GetPageIndex(this);
            Page p = document.Pages[pageIndex];
            
            for (int i = 1; i <= p.Annotations.Count; i++)
            {
                if (p.Annotations[i].GetObjectReference().GetObjectNumber() == this.GetObjectReference().GetObjectNumber())
                {
                    return i;
                }
            }
            
            return -1;
        }

        set
        {
            // Swaps two entries in the page's annotation array, leaving the others in place; for
            // example, moving from position 2 to 5 exchanges the entries at 2 and 5. TabOrder, by
            // contrast, removes and reinserts.
            int pageIndex = this.GetPageIndex(this);
            IPdfArrayOwner annots = (document.Pages[pageIndex].PageDictionary as IPdfValue).AsDictionary()[Literals.Get(2023727681)].AsArray();
            int currInd = this.AnnotationIndex;
            IPdfValue firstOb = annots[currInd - 1];
            IPdfValue secondOb = annots[value - 1];
            annots[currInd - 1] = secondOb;
            annots[value - 1] = firstOb;
        }
    }
     
    internal void LinkNextField(Field field)
    {
        // Appends the field to the end of the chain. Each node ignores itself, so linking a field
        // already further down the chain stops when that field is reached. For example, A.Link(B)
        // and then A.Link(C) give A→B→C.
        if (field == this)
        {
            return;
        }

        if (nextField == null)
        {
            nextField = field;
        }
        else
        {
            nextField.LinkNextField(field);
        }
    }

    /// <summary>
    /// Gets page appearance for current field. Getting value from first existing widget.
    /// Returns -1 if page not found for current field or field has no widgets.
    /// </summary>
    public override int PageIndex
    {
        get
        {
            // Uses the field's own page index; when that is 0 and there are children, the first
            // child with a positive page index supplies it.
            int pageIndex = this.GetPageIndex(this);
            
            if (pageIndex == 0 && Count > 0)
            {
                foreach (WidgetAnnotation widget in this)
                {
                    pageIndex = widget.PageIndex;
                    if (pageIndex > 0) 
                    {
                        break;
                    }
                }
            }
            
            return pageIndex;
        }
    }

    /// <summary>
    /// Returns the smallest rectangle that covers every child with a rect entry; pageNumber 0 means
    /// all pages. For example, [10,10,50,30] and [40,5,80,20] give [10,5,80,30]. With no qualifying
    /// child it returns 0,0,0,0.
    /// </summary>
    private Rectangle GetRect(int pageNumber)
    {
        double ra = 0;
        double rb = 0;
        double rc = 0;
        double rd = 0;
        bool isFirst = true;
        
        foreach (WidgetAnnotation widget in this)
        {
            if (widget.GetDictionary().ContainsKey(Literals.Get(2023449556)))
            {
                if (pageNumber == 0 || widget.PageIndex == pageNumber)
                {
                    Rectangle r = widget.Rect;

                    if (isFirst)
                    {
                        ra = r.LLX;
                        rb = r.LLY;
                        rc = r.URX;
                        rd = r.URY;
                        isFirst = false;
                    }
                    else
                    {
                        ra = Math.Min(ra, r.LLX);
                        rb = Math.Min(rb, r.LLY);
                        rc = Math.Max(rc, r.URX);
                        rd = Math.Max(rd, r.URY);
                    }
                }
            }
        }

        return new Rectangle(ra, rb, rc, rd);
    }

    public override Rectangle Rect
    {
        get
        {
            if (GetDictionary() == null)
            {
                return base.Rect;
            }

            // The field's own rect entry is preferred; only a field without one, and with
            // children, reports the bounding box of its children across all pages.
            if (GetDictionary().ContainsKey(Literals.Get(2023449556)))
            {
                return base.Rect;
            }

            if (this.Count > 0)
            {
                return this.GetRect(0);
            }

            return base.Rect;
        }

        set
        {
            // The base rectangle is set first; Acro forms then redraw the appearance, and static
            // forms update the XFA template layout.
            base.Rect = value;
            
            if (document != null)
            {
                int p = this.GetPageIndex(this);

                if (document.Form.Type == FormType.Acro)
                {
                    RefreshAppearance();
                }
                
                if (document.Form.Type == FormType.Static)
                {
                    System.Xml.XmlNode node = document.Form.XFA.GetFieldTemplate(this.FullName);
                    
                    if (node != null)
                    {                      
                        Page page = document.Pages[p];
                        Point offset = document.Form.XFA.GetPageOffset(page);
                        XFA.XfaFieldLayout reader = new XFA.XfaFieldLayout(page, node);
                        // XFA measures from the top of the page: y = page height − (LLY + offset
                        // Y) − height. For example, on an 842-high page with no offset, LLY 700
                        // and URY 720 give height 20 and y 122. x subtracts the left inset and
                        // width adds it back.
                        double x = value.LLX - offset.X - reader.GetInsetLeft();
                        double width = value.URX - value.LLX + reader.GetInsetLeft();
                        double height = value.URY - value.LLY;
                        double y = page.Rect.Height - (value.LLY + offset.Y) - height;
                        
                        // Each number is written with the invariant culture and a fixed unit
                        // suffix, so the decimal separator does not depend on the machine's
                        // locale.
                        node.Attributes[Literals.Get(2023700104)].Value = x.ToString(Literals.Get(2022986780), 
                                                                                    System.Globalization.CultureInfo.InvariantCulture) + 
                                                                         Literals.Get(2023687571);
                        node.Attributes[Literals.Get(2023700133)].Value = y.ToString(Literals.Get(2022986780), 
                                                                                    System.Globalization.CultureInfo.InvariantCulture) + 
                                                                         Literals.Get(2023687571);
                        node.Attributes[Literals.Get(2023696429)].Value = width.ToString(Literals.Get(2022986780), 
                                                                                        System.Globalization.CultureInfo.InvariantCulture) + 
                                                                         Literals.Get(2023687571);
                        node.Attributes[Literals.Get(2023700039)].Value = height.ToString(Literals.Get(2022986780), 
                                                                                         System.Globalization.CultureInfo.InvariantCulture) + 
                                                                         Literals.Get(2023687571);
                    }

                    // The page is marked as modified even when no template node was found.
                    document.Form.OnXfaPageModified(p);
                }
            }
        }
    }

    /// <summary>
    /// Deep-copies a PDF value. A reference becomes a new indirect object with a freshly allocated
    /// object number wrapping a copy of its target; dictionaries, arrays and streams are copied
    /// member by member; any other value is returned as is and so is shared.
    /// </summary>
    private IPdfValue CopyChild(IPdfValue bs)
    {
        if (bs.AsReference() != null)
        {
            return new PdfIndirectObject(bs as PdfContext, (bs as PdfContext).GetRegistrar().AllocateObjectNumber(), 0, CopyChild(bs.AsReference().GetTarget()));
        }
        else if (bs.AsStream() != null)
        {
            PdfStreamHolder st = new PdfStreamObject(bs as PdfContext);

            PdfFilterList filters = null;
            if (((PdfDictionary2)bs.AsStream()).ContainsKey(Literals.Get(2023727236)))
            {
                filters = PdfFilterFactory.Create(((PdfDictionary2)bs.AsStream())[Literals.Get(2023727236)]);
            }
            else
            {
                filters = PdfFilterFactory.Create(PdfFilterCode.None);
            }

            PdfDictionary2 notKidsStreamDict = new PdfDictionary(bs as PdfContext);
            // Raw bytes are copied with the source's filters, so the data is stored again without
            // decoding and re-encoding.
            System.IO.Stream instream = bs.AsStream().GetStreamData().ReadRaw();
            st.GetStreamData().SetData(filters, notKidsStreamDict, instream);
            // Every key of the source stream dictionary is copied recursively into the new stream.
            foreach (string v in ((PdfDictionary2)bs.AsStream()).Keys())
            {
                ((PdfDictionary2)st).Set(v, CopyChild(((PdfDictionary2)bs.AsStream())[v]));
            }

            return st;
        }
        else if (bs.AsDictionary() != null)
        {
            PdfDictionary2 newDict = new PdfDictionary(bs as PdfContext);

            foreach (string key in bs.AsDictionary().Keys())
            {
                newDict.Set(key, CopyChild(bs.AsDictionary()[key]));
            }

            return newDict;
        }
        else if (bs.AsArray() != null)
        {
            IPdfArrayOwner newArray = new PdfArray(bs as PdfContext);
            
            foreach (IPdfValue item1 in bs.AsArray())
            {   
                newArray.Add(CopyChild(item1));
            }

            return newArray;
        }
        else
        {
            return bs;
        }
    }

    internal FieldDictionary AddWidgetAt(Rectangle rect)
    {
        // The template for the new widget is the first child if the child array is non-empty,
        // otherwise the field itself.
        PdfDictionary2 source = GetDictionary();
        if (GetDictionary().ContainsKey(Literals.Get(2023727847)) && GetDictionary()[Literals.Get(2023727847)].AsArray() != null && GetDictionary()[Literals.Get(2023727847)].AsArray().GetCount() > 0)
        {
            source = GetDictionary()[Literals.Get(2023727847)].AsArray()[0].AsDictionary();
        }

        PdfDictionary2 widgetContent = new PdfDictionary((PdfContext)GetDictionary());
        // The new widget is an indirect object with a newly allocated number. It copies selected
        // entries from the template, points its parent entry at this field, gets the widget
        // subtype and a fixed name entry, and takes its rectangle from rect.
        FieldDictionary widget = new PdfIndirectObject((PdfContext)GetDictionary(), ((PdfContext)GetDictionary()).GetRegistrar().AllocateObjectNumber(), 0, (IPdfValue)widgetContent);
        ((IPdfValue)widget).AsDictionary().Set(Literals.Get(2023749317), source[Literals.Get(2023749317)]);

        if (source.ContainsKey(Literals.Get(2023267071)))
        {
            ((IPdfValue)widget).AsDictionary().Set(Literals.Get(2023267071), source[Literals.Get(2023267071)]);
        }

        ((IPdfValue)widget).AsDictionary().Set(Literals.Get(2023728568), (IPdfValue)this.GetObjectReference());
        ((IPdfValue)widget).AsDictionary().Set(Literals.Get(2023726172), new NameValue(Literals.Get(2023264307)));
        ((IPdfValue)widget).AsDictionary().Set(Literals.Get(2023687091), new NameValue(Literals.Get(2023265147)));

        if (source.ContainsKey(Literals.Get(2023265154)))
        {
            ((IPdfValue)widget).AsDictionary().Set(Literals.Get(2023265154), source[Literals.Get(2023265154)]);
        }

        ((IPdfValue)widget).AsDictionary().Set(Literals.Get(2023449556), new PdfArray((PdfContext)GetDictionary(), new IPdfValue[] { new NumberValue(rect.LLX), new NumberValue(rect.LLY), new NumberValue(rect.URX), new NumberValue(rect.URY) }));

        // A field without a child array gets an empty one before the widget is appended.
        if (!GetDictionary().ContainsKey(Literals.Get(2023727847)))
        {
            GetDictionary().Set(Literals.Get(2023727847), new PdfArray((PdfContext)GetDictionary()));
        }

        // This entry is deep-copied from the template into the widget and then removed from the
        // field itself; when the field was the template the entry moves, and when the first child
        // was the template that child keeps its own copy.
        if (source.ContainsKey(Literals.Get(2023264960)))
        {
            ((IPdfValue)widget).AsDictionary().Set(Literals.Get(2023264960), CopyChild(source[Literals.Get(2023264960)]));
        }

        if (GetDictionary().ContainsKey(Literals.Get(2023264960)))
        {
            GetDictionary().Remove(Literals.Get(2023264960));
        }

        // The widget's reference is appended to the child array and to childWidgets, and the same
        // widget is returned.
        GetDictionary()[Literals.Get(2023727847)].AsArray().Add((IPdfValue)widget);

        if (childWidgets == null)
        {
            childWidgets = new List<object>();
        }

        childWidgets.Add(widget);
        return widget;
    }

    internal virtual Field CloneField()
    {
        // Shallow copy: the clone shares childWidgets, childrenByName, nextField and the other
        // reference fields with the original.
        return (Field) this.MemberwiseClone();
    }

    /// <summary>
    /// Indicates if the field is shared.
    /// Actual for adding fields with the same name. Works without groups.
    /// All added fields with the same name are initially shared. But disconnnecting by property to false is possible.
    /// If field and its kids are not constructed by the same partial name they are marked as non-shared automatically.
    /// </summary>
    public bool IsSharedField
    {
        get
        {
            // Only stores and returns the flag.
            return isSharedFieldValue;
        }

        set
        {
            isSharedFieldValue = value;
        }
    }

    /// <summary>
    /// User mode:
    /// fitIntoRectangle == true  - fit font into widget annotation rect
    /// fitIntoRectangle == false - use font size as is
    /// Default value: true
    /// </summary>
    public static bool FitIntoRectangle
    {
        set
        {
            fitIntoRectangleValue = value;
        }

        get
        {
            // Defaults to true the first time it is read without having been set.
            if (!fitIntoRectangleValue.HasValue)
            {
                fitIntoRectangleValue = true;
            }
            
            return fitIntoRectangleValue.Value;
        }
    }

    /// <summary>
    /// Maximum font size for automatic fit (use only default font size as is)
    ///  set value  > 0 - use it                          (actual for Autosize only)
    ///  set value == -1 - use it and guarantee fit even when annot size is too small
    /// Default value: -1
    /// </summary>
    public static double MaxFontSize
    {
        get
        {
            // Defaults to -1 the first time it is read without having been set.
            if (!maxFontSizeValue.HasValue)
            {
                maxFontSizeValue = -1;
            }

            return maxFontSizeValue.Value;
        }

        set
        {
            // Accepts -1 or any positive number; 0 and every other negative value throw, so -2 and
            // 0 are rejected while -1 and 0.5 are accepted.
            if (value != -1 && value <= 0)
            {
                throw new System.ArgumentException(Literals.Get(2022986752));
            }

            maxFontSizeValue = value;
        }
    }

    internal override bool ShouldIncludeInOutput()
    {        
        // Only fields whose IsFreeText check passes are included in the output; all others give
        // false.
        if (IsFreeText())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Gets field's dictionary value by key. Returns value if it exists only.
    /// </summary>
    /// <param name="key">Dictionary key</param>
    /// <returns>Dictionary value if exists, otherwise returns NULL.</returns>
    internal string GetFieldDataValue(string key)
    {
        // Reads the key from the custom-data dictionary entry; it returns null when that entry is
        // missing, is not a dictionary, or lacks the key.
        if (GetDictionary().ContainsKey(Literals.Get(2023267071)))
        {
            if (GetDictionary()[Literals.Get(2023267071)] is PdfDictionary2 custom)
            {
                return DictionaryHelper.GetString(custom, key);
            }

            return null;
        }

        return null;
    }

    /// <summary>
    /// Sets custom value for already added form field.
    /// </summary>
    /// <param name="a">annotation</param>
    /// <param name="k">key value</param>
    /// <param name="v">value</param>
    internal static void SetFieldDataEntry(Annotation a, string k, string v)
    {
        // The custom-data dictionary is created on first use, then the key is set, replacing any
        // earlier value.
        if (!a.GetDictionary().ContainsKey(Literals.Get(2023267071)))
        {
            PdfDictionary newCustom = new PdfDictionary((PdfContext) a.GetDictionary());
            a.GetDictionary().Add(Literals.Get(2023267071), newCustom);
        }

        a.GetDictionary()[Literals.Get(2023267071)].AsDictionary().Set(k, new OptionValueItem((PdfContext) a.GetDictionary(), v));

        // add this custom tag to all fields below
        if (a is Field flatField)
        {
            // Enumerating builds the children, and each child, and through recursion each deeper
            // descendant, receives the same key and value.
            foreach (WidgetAnnotation item227 in flatField)
            {
                SetFieldDataEntry(item227, k, v);
            }
        }
    }

    /// <summary>
    /// Sets custom value for already added form field.
    /// </summary>
    /// <param name="k">key value</param>
    /// <param name="v">value</param>
    internal void SetFieldData(string k, string v)
    {
        // Applies the key and value to this field and all its descendants.
        SetFieldDataEntry(this, k, v);
    }

    /// <summary>
    /// Gets or sets the tab order for the field inside page. The field index inside of the page is changed.
    /// </summary>
    /// <exception cref="System.IndexOutOfRangeException">Thrown when set field index is out of range.</exception>
    /// <example>
    /// <code>
    /// var doc = new Document();
    /// Page page = doc.Pages.Add();
    ///
    /// var f1 = new TextBoxField(page, new Rectangle(0, 0, 0, 0)) { PartialName = "field1", Value = "111111" };
    /// page.Form.Add(f1);
    ///
    /// var f2 = new TextBoxField(page, new Rectangle(0, 0, 0, 0)) { PartialName = "field2", Value = "222222" };
    /// page.Form.Add(f2);
    ///
    /// var f3 = new TextBoxField(page, new Rectangle(0, 0, 0, 0)) { PartialName = "field3", Value = "333333" };
    /// page.Form.Add(f3);
    /// page.Form.Delete("field1");
    ///
    /// Assert.AreEqual(2, f2.TabOrder);
    /// Assert.AreEqual(1, f3.TabOrder);
    /// </code>
    /// </example>
    public int TabOrder
    {
        get
        {
            // Uses PageIndex, which falls back to the first child's page, and returns the 1-based
            // position by object number, or -1 when the field is not found.
            Page p = document.Pages[this.PageIndex];

            for (int i = 1; i <= p.Annotations.Count; i++)
            {
                if (p.Annotations[i].GetObjectReference().GetObjectNumber() == this.GetObjectReference().GetObjectNumber())
                {
                    return i;
                }
            }

            return -1;
        }

        set
        {
            Page p = document.Pages[this.PageIndex];
            int oldInd = -1;
            // The new value is 1-based and is converted to an array index.
            int newInd = value - 1;

            IPdfArrayOwner annots = (p.PageDictionary as IPdfValue).AsDictionary()[Literals.Get(2023727681)].AsArray();

            // Finds the field's current slot in the page's annotation array by object number; if
            // it is not found, oldInd stays -1.
            for (int i = 0; i < annots.GetCount(); i++)
            {
                if (annots[i].AsReference().GetObjectNumber() == this.GetObjectReference().GetObjectNumber())
                {
                    oldInd = i;
                    break;
                }
            }

            if (oldInd == newInd)
            {
                return;
            }

            // Removes then inserts, so the entries in between shift. For [A,B,C], setting C to 1
            // gives [C,A,B], and setting A to 3 gives [B,C,A]; a field missing from the array is
            // inserted without a removal.
            if (oldInd != -1)
            {
                annots.RemoveAt(oldInd);
            }

            annots.Insert((IPdfValue)this.GetObjectReference(), newInd);
        }
    }

    #region ICollection<WidgetAnnotation> Members

    void ICollection<WidgetAnnotation>.Add(WidgetAnnotation item)
    {
        // Children are added only through AddChildWidget or AddWidgetAt, so the interface's Add
        // refuses.
        throw new NotSupportedException(Literals.Get(2022986819));
    }

    void ICollection<WidgetAnnotation>.Clear()
    {
        // Clearing through the interface is refused.
        throw new NotSupportedException(Literals.Get(2022986887));
    }

    /// <summary>
    /// Checks the stored entries as they stand, without building any child.
    /// </summary>
    bool ICollection<WidgetAnnotation>.Contains(WidgetAnnotation item)
    {
        // Compares against the widget and its object reference, the two forms in which children are kept.
        return childWidgets.Contains(item) || childWidgets.Contains(item.GetObjectReference());
    }

    void ICollection<WidgetAnnotation>.CopyTo(WidgetAnnotation[] array, int arrayIndex)
    {
        // Copies the children in order starting at arrayIndex; unlike the public CopyTo, it does
        // not synchronize the array with the dictionary afterwards.
        foreach (WidgetAnnotation widget in this)
        {
            array[arrayIndex++] = widget;
        }
    }

    bool ICollection<WidgetAnnotation>.IsReadOnly
    {
        // Reported as read-only because Add, Clear and Remove all throw.
        get { return true; }
    }

    bool ICollection<WidgetAnnotation>.Remove(WidgetAnnotation item)
    {
        // Removal goes through RemoveField by name; the interface method refuses.
        throw new NotSupportedException(Literals.Get(2022986948));
    }

    #endregion
}
}
