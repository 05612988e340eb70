/*
 * Moves form field data between a document's form and detached trees of FormField or
 * SerializedField objects. Reading walks either the widget field collection (CollectFields) or the
 * XFA template XML (CollectXfaFields) recursively into nested FormField lists. ApplyFieldData
 * walks such a tree back, joining parent and child names into full names, and writes values to
 * widget fields or to XFA data depending on the form type. ExportFields/SerializeFields and
 * ImportFields/DeserializeFields do the same with SerializedField trees and collect a
 * FieldSerializationResult per field instead of letting errors escape. All methods are static and
 * share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;

// ReSharper disable once CheckNamespace
internal static class FormFieldTransfer
{
    /// <summary>
    /// Returns an empty list when the document or its form is null. XFA forms are read from the
    /// template's nodes with an empty parent name, and other forms from the widget collection with
    /// no search filter.
    /// </summary>
    internal static List<FormField> ReadFieldData(Document doc)
    {
        if (doc?.Form == null)
            return new();

        if (doc.Form.HasXfa)
            return CollectXfaFields(doc.Form.XFA.Template.ChildNodes, string.Empty, doc);

        return CollectFields(doc.Form, null);
    }

    /// <summary>
    /// When the field belongs to a document form, the whole form is walked with this field as the
    /// filter, so the first entry is the top-level group chain leading down to it, or the field
    /// itself. A field without a form is walked on its own. Returns null when nothing was kept.
    /// </summary>
    internal static FormField GetFieldData(Field fld)
    {
        List<FormField> result = null;

        if (fld.OwnerDocument != null && fld.OwnerDocument.Form != null)
        {
            result = CollectFields(fld.OwnerDocument.Form, fld);
        }
        else
        {
            result = CollectFields(new List<DraneZo.Annotations.WidgetAnnotation>() { fld }, null);
        }

        if (result == null || result.Count == 0)
            return null;

        return result[0];
    }

    // When 'FieldToSearch' is not null then only fields with it's value included
    private static List<FormField> CollectFields(ICollection<WidgetAnnotation> flds, Field FieldToSearch)
    {
        Field fld = null;

        List<FormField> result = new List<FormField>();

        foreach (Field fld1 in flds)
        {
            fld = fld1;

            if (fld is ButtonField)
                continue;

            FormField o = new FormField();
            
            o.Name = fld.PartialName;
            // PageIndex is left at its default unless the field has both an owner document and an
            // engine dictionary.
            if (fld.OwnerDocument != null && fld.GetEngineDictionary() != null)
                o.PageIndex = fld.PageIndex;
            o.Flags = fld.Flags;

            if (fld.IsGroup)
            {
                o.Fields = CollectFields(fld, FieldToSearch);
            }
            else if (FieldToSearch == null || FieldToSearch == fld)
            {
                // GetFieldValue never returns null for non-checkbox fields, because a missing
                // value becomes an empty string, so every leaf that is in scope passes the check
                // below.
                o.Value = GetFieldValue(fld);
            }

            // Entries with neither a value nor kept children are dropped. This covers a leaf that
            // does not match the filter (its Value stays null) and a group whose descendants were
            // all filtered out.
            if (o.Value != null || (o.Fields != null && o.Fields.Count != 0))
            {
                // For static forms, the value stored in the XFA under the field's full name
                // replaces the widget value when the two differ, but only for the searched field
                // or when there is no filter.
                if (fld.OwnerDocument?.Form != null && fld.OwnerDocument.Form.Type == DraneZo.Forms.FormType.Static && o.Value != fld.OwnerDocument.Form.XFA[fld.FullName])
                {
                    if (FieldToSearch == null || fld == FieldToSearch)
                    {
                        o.Value = fld.OwnerDocument.Form.XFA[fld.FullName];
                    }
                }

                // With a filter, only the matching field and groups that kept children are added.
                // Without a filter, every entry that passed the check above is added.
                if (FieldToSearch != null && (fld == FieldToSearch || (o.Fields != null && o.Fields.Count > 0)))
                {
                    result.Add(o);
                    continue;
                }
                else if (FieldToSearch == null)
                {
                    result.Add(o);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Elements whose name is not one of three recognised names are transparent: their children are
    /// collected under the same parent name and flattened into this level. Of the recognised names,
    /// one marks a container that is recursed under the current full name; the other two are read
    /// as values from the XFA by full name.
    /// </summary>
    private static List<FormField> CollectXfaFields(XmlNodeList nodes, string parentName, Document doc)
    {
        XmlNode node = null;
        string fName = null;
        List<FormField> result = new List<FormField>();
        int idx = 0;
        string wholeName = parentName;

        FormField o;
        string name;
        Field pdfField;

        foreach (XmlNode node1 in nodes)
        {
            node = node1;

            if (node.NodeType != XmlNodeType.Element)
                continue;

            if (node.Name != StringDecoder2.DecodeString(1581164947) && node.Name != StringDecoder2.DecodeString(1581164967) && node.Name != StringDecoder2.DecodeString(1581142827))
            {
                result.AddRange(CollectXfaFields(node.ChildNodes, parentName, doc));
                continue;
            }

            // These values are reset for each element, so an unnamed element uses its parent's
            // name for both its value lookup and its children.
            idx = 0;
            fName = null;
            name = null;
            wholeName = parentName;

            if (node.Attributes != null)
            {
                if (node.Attributes[StringDecoder2.DecodeString(1580696750)] != null)
                {
                    fName = node.Attributes[StringDecoder2.DecodeString(1580696750)].Value; // remember the name
                }
            }

            do
            {
                o = new FormField();

                if (fName != null)
                {
                    name = string.Format(StringDecoder2.DecodeString(1581164981), fName, idx);
                    // The indexed name is built from the name attribute and idx. The full name
                    // joins it to the parent with the separator format, or is the indexed name
                    // alone at the root.
                    wholeName = string.IsNullOrEmpty(parentName) ? name : string.Format(StringDecoder2.DecodeString(1580364280), parentName, name);
                }

                // add only existing fields for names with index higher than 0
                if (idx > 0 && (fName == null || !doc.Form.XFA.HasField(wholeName)))
                    break;

                if (fName != null)
                    o.Name = name;

                if (node.Name == StringDecoder2.DecodeString(1581164967))
                {
                    o.Fields = CollectXfaFields(node.ChildNodes, wholeName, doc);
                }
                else if (node.Name == StringDecoder2.DecodeString(1581164947) || node.Name == StringDecoder2.DecodeString(1581142827))
                {
                    // handle field value, get a value from the xfa 
                    var value = doc.Form.XFA[wholeName];
                    // Null or empty XFA values leave Value null. Unlike CollectFields, the entry
                    // is still added to the result.
                    if (value != string.Empty && value != null)
                        o.Value = value;
                }

                if (fName != null)
                {
                    // retrieve extra field properties, we need to know whether the field is on the page
                    pdfField = doc.Form.GetFieldByName(wholeName) as Field;
                    // Page index and flags come from the widget field with the same full name when
                    // one exists; otherwise they keep their defaults.
                    if (pdfField != null) {
                        if (pdfField.OwnerDocument != null && pdfField.GetEngineDictionary() != null)
                            o.PageIndex = pdfField.PageIndex;
                        o.Flags = pdfField.Flags;
                    }
                }

                result.Add(o);

                idx += 1;
            } while (idx < 1000); // limit the maximal number of duplicate fields to 1000
        }

        // This unwrapping happens at every recursion depth, not only at the top, whenever a level
        // consists of a single unnamed container with children.
        if (result.Count == 1 && string.IsNullOrEmpty(result[0].Name) && result[0].Fields != null && result[0].Fields.Count > 0)
        {
            // unwrap a single unnamed top-level node
            return result[0].Fields;
        }

        return result;
    }
    
    /// <summary>
    /// A standard checkbox maps to one of two fixed strings by its Checked state. ApplyFieldState
    /// compares against the string used here for the unchecked state.
    /// </summary>
    private static string GetFieldValue(Field fld)
    {
        if (IsCheckbox(fld))
            return fld is CheckboxField checkboxFld && checkboxFld.Checked ? StringDecoder2.DecodeString(1581164953) : StringDecoder2.DecodeString(1581164895);

        return fld.Value ?? string.Empty;
    }

    /// <summary>
    /// Without a form, only the top-level names are reported as unmatched and children are not
    /// visited. Names are joined as in CollectXfaFields: with parent "a" and name "b" the two are
    /// combined by the separator format; an empty parent gives "b" and an empty name gives "a".
    /// Children are applied before their parent, and the parent's own full name is also looked up
    /// and reported.
    /// </summary>
    internal static void ApplyFieldData(IEnumerable<FormField> flds, Document doc, IList<string> matched,
        IList<string> unmatched, string parentName)
    {
        if (doc.Form == null)
        {
            foreach (FormField fld in flds)
            {
                unmatched.Add(fld.Name);
            }
            return;
        }
        foreach (FormField fld in flds)
        {
            string wholeName = string.IsNullOrEmpty(parentName) ? fld.Name :
                 string.IsNullOrEmpty(fld.Name) ? parentName :
                 string.Format(StringDecoder2.DecodeString(1580364280), parentName, fld.Name);
            if (fld.Fields != null && fld.Fields.Count > 0)
            {
                ApplyFieldData(fld.Fields, doc, matched, unmatched, wholeName);
            }
            // Non-dynamic forms are matched against widget fields by full name, and only matched
            // fields receive the data. Dynamic forms are matched by XFA node presence, but the
            // value is written either way. Data-bound fields keep their line breaks; others have
            // them stripped.
            if (doc.Form.Type != DraneZo.Forms.FormType.Dynamic)
            {
                Field pFld = doc.Form.GetFieldByName(wholeName) as Field;
                if (pFld == null)
                {
                    unmatched.Add(wholeName);
                }
                else
                {
                    matched.Add(wholeName);
                    ApplyFieldState(pFld, fld);
                }
            }
            else
            {
                if (doc.Form.XFA.FindFieldNode(wholeName) != null)
                    matched.Add(wholeName);
                else
                    unmatched.Add(wholeName);
                if (IsBoundToData(doc, wholeName))
                { SetXfaValue(doc, wholeName, fld.Value); }
                else
                    SetXfaValue(doc, wholeName, StripLineBreaks(fld.Value, true));
            }

        }
    }

    /// <summary>
    /// After the XFA value is set, the same value is also written to the bound data node when the
    /// field has a binding with an XFA and a bound path. Otherwise only the first write happens.
    /// </summary>
    private static void SetXfaValue(Document doc, string wholeName, string value)
    {
        doc.Form.XFA[wholeName] = value;

        var fldData = doc.Form.XFA.GetFieldBinding(wholeName);
        if (fldData == null || fldData.GetXfa() == null)
            return;

        var childNodeName = fldData.GetBoundPath();
        if (childNodeName == null)
            return;

        fldData.GetXfa().SetDataValue(childNodeName, value);
    }

    /// <summary>
    /// IsCheckbox is true only for CheckboxField instances, so the cast holds. A null value
    /// unchecks the box, and any value that differs from the unchecked string after trimming checks
    /// it. Multiline text boxes keep line breaks; other fields get them replaced as StripLineBreaks
    /// describes. Flags are overwritten only when the data carries them.
    /// </summary>
    internal static void ApplyFieldState(Field field, FormField data)
    {
        if (IsCheckbox(field))
        {
            ((CheckboxField)field).Checked = data.Value != null && data.Value.Trim() != StringDecoder2.DecodeString(1581164895);
        }
        else if (field is TextBoxField && ((TextBoxField)field).Multiline)
        {
            field.Value = data.Value;
        }
        else
        {
            field.Value = StripLineBreaks(data.Value, true);
        }

        if (data.Flags.HasValue)
            field.Flags = data.Flags.Value;
    }

    /// <summary>
    /// Tells whether the field template carries a binding whose reference matches the data binding marker.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="fieldName"></param>
    /// <returns></returns>
    private static bool IsBoundToData(Document doc, string fieldName)
    {
        // The result is false at the first missing step: no template, no binding node found
        // through the XFA namespace manager, or no reference attribute.
        var fieldTemplate = doc.Form.XFA.GetFieldTemplate(fieldName);
        if (fieldTemplate == null)
            return false;

        var binding = fieldTemplate.SelectSingleNode(StringDecoder2.DecodeString(1581142843), doc.Form.XFA.NamespaceManager);
        if (binding == null)
            return false;

        var refAttr = binding.Attributes[StringDecoder2.DecodeString(1581143005)];
        if (refAttr == null)
            return false;

        return refAttr.Value == StringDecoder2.DecodeString(1580726572);
    }

    /// <summary>
    /// Removes the new line characters ('\r' and '\n'). When specialChar is true,
    /// a single space is inserted where a line break is followed by a character
    /// other than a space.
    /// </summary>
    /// <param name="val"></param>
    /// <param name="specialChar"></param>
    /// <returns></returns>
    private static string StripLineBreaks(string val, bool specialChar)
    {
        // Null or empty input gives an empty string, never null.
        if (string.IsNullOrEmpty(val))
        {
            return string.Empty;
        }
        bool flag;
        char current;
        // The output is never longer than the input, because each inserted space stands in for at
        // least one removed break character.
        System.Text.StringBuilder builder = new System.Text.StringBuilder(val.Length); //for Performance
        flag = false;
        foreach (char c in val)
        {
            current = c;
            if (current == '\n')
            {
                flag = true;
            }
            else if (current == '\r')
            {
                flag = true;
            }
            else if (current == ' ')
            {
                flag = false;
                builder.Append(c);
            }
            else
            {
                // A run of breaks becomes at most one space. For example, "a\r\n\nb" gives "a b",
                // "a\n b" gives "a b" with no extra space, "\nb" gives " b", and "a\n" gives "a"
                // because a trailing break adds nothing.
                if (flag && specialChar)
                {
                    builder.Append(' ');
                }
                flag = false;
                builder.Append(c);
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// Returns empty sequences when there is no form or the form has no fields. Otherwise the
    /// widget tree is serialized and the form-level AcroForm entry is appended last when it exists.
    /// ImportFields recognises that entry by its null FieldType.
    /// </summary>
    internal static IEnumerable<SerializedField> ExportFields(Document doc, ExportFieldsOptions options,
        out IEnumerable<FieldSerializationResult> results)
    {
        if (doc.Form == null)
        {
            results = Array.Empty<FieldSerializationResult>();
            return Array.Empty<SerializedField>();
        }
        if (doc.Form == null || doc.Form.Count == 0)
        {
            results = Array.Empty<FieldSerializationResult>();
            return Array.Empty<SerializedField>();
        }

        List<FieldSerializationResult> fieldResults;
        var flds = SerializeFields(doc.Form, options, out fieldResults);
        results = fieldResults;

        var ac = doc.Form.ExportAcroFormData(options);
        if (ac != null)
            flds.Add(ac);

        return flds;
    }

    /// <summary>
    /// Serializes one widget, including its subtree when it is a group. Returns null when the
    /// selector rejected it or it ended in error; the per-field results are still reported through
    /// results.
    /// </summary>
    internal static SerializedField ExportField(WidgetAnnotation widget, ExportFieldsOptions options,
        out IEnumerable<FieldSerializationResult> results)
    {
        if (widget == null)
            throw new ArgumentNullException(StringDecoder2.DecodeString(1581143021));

        List<FieldSerializationResult> fieldResults;
        var flds = SerializeFields(new WidgetAnnotation[] { widget }, options, out fieldResults);
        results = fieldResults;

        if (flds != null)
        {
            if (flds.Count > 0)
                return flds[0];
        }

        return null;
    }

    private static List<SerializedField> SerializeFields(ICollection<WidgetAnnotation> flds, ExportFieldsOptions options, out List<FieldSerializationResult> results)
    {
        results = new List<FieldSerializationResult>();

        List<SerializedField> result = new List<SerializedField>();
        Field fld;

        // A field rejected by FieldSelector is skipped together with its whole subtree and
        // produces no result entry.
        foreach (Field fld1 in flds)
        {

            fld = fld1;

            if (options.FieldSelector != null && !options.FieldSelector(fld))
                continue;

            FieldSerializationResult r = null;
            SerializedField o = null;
            try
            {
                FieldSerializationResult fieldResult;
                o = fld.ExportField(out fieldResult, options);
                // OnPage is set only when the actual page membership differs from PageRef, so it
                // stays null otherwise. EnsureOnPage fills a null OnPage from PageRef on import.
                if (fld.GetPage() != null && fld.GetPage().Annotations != null)
                {
                    var onPage = fld.GetPage().Annotations.Contains(fld);
                    if (onPage != o.PageRef)
                        o.OnPage = onPage;
                }
                r = fieldResult;
            }
            catch (Exception exc)
            {
                // In case an exception is thrown while the field is serialized, error result value is returned.

                if (r == null)
                    r = new FieldSerializationResult(fld.FullName);

                r.ReportStatus(DraneZo.FieldSerializationStatus.Error, exc.Message);
            }

            if (o == null)
            {
                r.ReportStatus(DraneZo.FieldSerializationStatus.Error, StringDecoder2.DecodeString(1581143014));
            }
            else
            {

                // Fields whose result is an error are left out of the output but still have their
                // result recorded. For groups, the children's results are appended before the
                // parent's own.
                if (r.FieldSerializationStatus != FieldSerializationStatus.Error)
                {
                    if (fld.IsGroup)
                    {
                        List<FieldSerializationResult> chResults;

                        o.ChildFields = SerializeFields(fld, options, out chResults);

                        if (chResults != null)
                            results.AddRange(chResults);
                    }
                    result.Add(o);
                }
                results.Add(r);
            }
        }

        return result;
    }

    /// <summary>
    /// The field tree is deserialized first, then the form-level entry (null FieldType with
    /// AcroFormData) is imported. When several such entries exist, the last one is used.
    /// </summary>
    internal static IEnumerable<DraneZo.FieldSerializationResult> ImportFields(IEnumerable<SerializedField> fields, Document doc, ImportOptions2 options)
    {
        var results = DeserializeFields(fields, doc, options, string.Empty, null);

        SerializedField dInfo = null;
        foreach (var data in fields)
        {
            if (data.FieldType == null && data.AcroFormData != null)
                dInfo = data;
        }

        if (dInfo != null)
            doc.Form.ImportAcroFormData(dInfo, options);

        return results;
    }

    /// <summary>
    /// Entries with a null FieldType are skipped without a result. Every other entry yields exactly
    /// one result of its own, added after any results from its children.
    /// </summary>
    private static IEnumerable<DraneZo.FieldSerializationResult> DeserializeFields(IEnumerable<SerializedField> fields,
        Document doc, ImportOptions2 options, string parentName, Field parent)
    {
        Field fld = null;
        Page page = null;
        SerializedField data = null;
        FieldSerializationResult result = null;
        List<FieldSerializationResult> results = new List<FieldSerializationResult>();

        foreach (var data1 in fields)
        {
            data = data1;

            if (data.FieldType == null)
                continue;

            // After this call OnPage always has a value. The page-annotation step below therefore
            // runs for every attached field: true adds the widget to the page's annotation array,
            // creating the array when missing, and false removes it when present.
            EnsureOnPage(data);

            string fullFieldName;
            if (string.IsNullOrEmpty(parentName))
                fullFieldName = data.PartialName;
            else
                fullFieldName = string.Format(StringDecoder2.DecodeString(1580364280), parentName, data.PartialName);

            fld = null;
            result = new FieldSerializationResult(fullFieldName);

            // Handle some unexpected states, eg. empty field name or error field serialization state
            if (string.IsNullOrEmpty(data.PartialName))
            {
                result.ReportStatus(FieldSerializationStatus.Warning, StringDecoder2.DecodeString(1581142922));
            }

            if (data.PageIndex < 0)
            {
                result.ReportStatus(FieldSerializationStatus.Error, StringDecoder2.DecodeString(1581142963));
                results.Add(result);
                continue;
            }

            page = null;
            // Pages are indexed from 1, so PageIndex 0 maps to Pages[1]. With 3 pages, PageIndex 3
            // gives pageNum 4, which exceeds the count, so page stays null and an error is
            // recorded.
            var pageNum = data.PageIndex + 1;
            if (doc.Pages != null)
            {
                if (doc.Pages.Count >= pageNum)
                {
                    page = doc.Pages[pageNum];
                }
            }

            if (page == null)
            {
                result.ReportStatus(FieldSerializationStatus.Error, StringDecoder2.DecodeString(1581142654));
                results.Add(result);
                continue;
            }

            // Create field object based on the type form the field data
            switch (data.FieldType)
            {
                case FieldKind2.Undefined:
                    // Every field type is created with Rectangle.Trivial, and ImportField below is
                    // then given the serialized data.
                    fld = new Field(page, Rectangle.Trivial, false);
                    break;
                case FieldKind2.Text:
                case FieldKind2.Password:
                case FieldKind2.FileSelect: // Note: FileSelect field is treated like a normal text field 
                    fld = new TextBoxField(page, Rectangle.Trivial);
                    break;
                case FieldKind2.Button:
                    fld = new ButtonField(page, Rectangle.Trivial);
                    break;
                case FieldKind2.CheckBox:
                    fld = new CheckboxField(page, Rectangle.Trivial);
                    break;
                case FieldKind2.ComboBox:
                    fld = new ComboBoxField(page, Rectangle.Trivial);
                    break;
                case FieldKind2.Radio:
                    fld = new RadioButtonField(page, Rectangle.Trivial);
                    // Each child entry is linked to the new radio group before the children are
                    // deserialized further down.
                    if (data.ChildFields != null)
                    {
                        foreach (SerializedField chData in data.ChildFields)
                        {
                            chData.SetRadioButtonField(fld as RadioButtonField);
                        }
                    }
                    break;
                case FieldKind2.RadioButtonOption:
                    fld = new RadioButtonOptionField(page, Rectangle.Trivial);
                    break;
                case FieldKind2.ListBox:
                    fld = new ListBoxField(page, Rectangle.Trivial);
                    break;
                case FieldKind2.Signature:
                    fld = new SignatureField(page, Rectangle.Trivial);
                    break;
                case FieldKind2.Barcode:
                    fld = new BarcodeField(page, Rectangle.Trivial);
                    break;
                case FieldKind2.Date:
                    fld = new DateField(page, Rectangle.Trivial);
                    break;
                case FieldKind2.Number:
                    fld = new NumberField(page, Rectangle.Trivial);
                    break;
                case FieldKind2.RichText:
                    fld = new RichTextBoxField(page, Rectangle.Trivial);
                    break;
                default:
                    // An unknown type leaves fld null, so the entry ends with this error result
                    // and no field is created.
                    result.ReportStatus(FieldSerializationStatus.Error, StringDecoder2.DecodeString(1581142591));
                    break;
            }

            if (fld == null)
            {
                results.Add(result);
                continue;
            }

            // Restore the field
            FieldSerializationResult widgetResult = null;
            try
            {
                // An exception or a null widget result marks the field as an error. Otherwise the
                // widget's result is merged into this field's result.
                widgetResult = fld.ImportField(data, options);
            }
            catch (Exception exc)
            {
                result.ReportStatus(FieldSerializationStatus.Error, exc.Message);
            }

            if (widgetResult == null)
            {
                result.ReportStatus(FieldSerializationStatus.Error, StringDecoder2.DecodeString(1581142721));
            }
            else
            {
                result.MergeFrom(widgetResult);
            }

            // Replace the field with a password field
            switch (data.FieldType)
            {
                case FieldKind2.Password:
                    try
                    {
                        fld = new PasswordBoxField(fld.GetEngineObject(), doc);
                    }
                    catch (Exception exc)
                    {
                        result.ReportStatus(FieldSerializationStatus.Error, exc.Message);
                    }
                    break;
                case FieldKind2.FileSelect:
                    try
                    {
                        fld = new PasswordBoxField(fld.GetEngineObject(), doc);
                    }
                    catch (Exception exc)
                    {
                        result.ReportStatus(FieldSerializationStatus.Error, exc.Message);
                    }
                    break;
                default:
                    break;
            }

            // A field with an error is not attached and its children are not restored, but its
            // result is still recorded.
            if (result.FieldSerializationStatus != FieldSerializationStatus.Error)
            {
                // Add fld to parent when is not null
                if (parent != null)
                {
                    // Child fields are linked in both directions: the parent lists the kid, and
                    // the kid points to the parent.
                    parent.AddKid(fld);
                    fld.SetParent(parent);
                }
                else
                {
                    doc.Form.Add(fld);
                // For top-level fields whose data has no page reference, this entry is removed
                // from the field's engine dictionary.
                if (!data.PageRef && fld.GetEngineDictionary().ContainsKey(StringDecoder2.DecodeString(1580727666)))
                    fld.GetEngineDictionary().Remove(StringDecoder2.DecodeString(1580727666));
            }

                // If data is is not defined, doesn't do anything.
                if (data.OnPage.HasValue)
                {
                    // Add this annotation to the page annotations collection when 'OnPage' is true.
                    if (data.OnPage.Value && page.EnginePage.GetDictionary().GetAnnots() == null)
                        page.EnginePage.GetDictionary().SetAnnots(PdfObjectFactory.CreateArray((DocumentContext)page.EnginePage));

                    // Make sure this annotation is included in the annotation collection.
                    if (data.OnPage.Value && !IsAnnotationOnPage(page, fld.GetEngineObject()))
                        page.EnginePage.GetDictionary().GetAnnots().Add(fld.GetEngineObject());

                    // Remove the annotation from the annotation collection on a page when 'OnPage' is false.
                    if (!data.OnPage.Value && page.EnginePage.GetDictionary().GetAnnots() != null && IsAnnotationOnPage(page, fld.GetEngineObject()))
                        page.EnginePage.GetDictionary().GetAnnots().Remove(fld.GetEngineObject());
                }

                // Restore child fields
                if (data.ChildFields != null && data.ChildFields.Count > 0)
                {
                    // Children are restored under this field's full name, with this field as their
                    // parent.
                    var chResults = DeserializeFields(data.ChildFields, doc, options, fullFieldName, fld);
                    results.AddRange(chResults);
                }
            }

            // Add the result to list
            results.Add(result);
        }

        return results;
    }

    private static bool IsAnnotationOnPage(Page page, IChannelState annotation)
    {
        // Returns false when the page, its engine page, its dictionary or its annotation array is
        // missing.
        if (page != null && page.EnginePage != null && page.EnginePage.GetDictionary() != null && page.EnginePage.GetDictionary().GetAnnots() != null)
            return page.EnginePage.GetDictionary().GetAnnots().IndexOf(annotation) >= 0;

        return false;
    }

    private static void EnsureOnPage(SerializedField data)
    {
        if (data.OnPage == null)
            data.OnPage = data.PageRef;
    }

    internal static int[] GetPageIndexes(IStreamObject widget)
    {
        // Returns null when there is no Sdl or it is empty. Otherwise it collects the integer
        // value of each element's Sm and skips elements without one, so the array can be shorter
        // than Sdl or empty.
        if (!widget.HasSdl())
            return null;

        var a = widget.GetSdl();
        if (a.GetCount() == 0)
            return null;

        var mkCaptionPos = new List<int>(a.GetCount());
        for (int i = 0; i < a.GetCount(); i++)
        {
            if (a[i].HasSm())
                mkCaptionPos.Add(a[i].GetSm().GetIntValue());
        }

        return mkCaptionPos.ToArray();
    }

    internal static IMutableNodeList CreateAnnotationList(DocumentContext page, IEnumerable<int> positions)
    {
        // A null positions sequence yields an empty array. Otherwise each integer is added as a
        // number object in order.
        var a = PdfObjectFactory.CreateArray(page);
        if (positions == null)
            return a;

        foreach (int captionPos in positions)
            a.Add(PdfObjectFactory.CreateNumber(captionPos));

        return a;
    }

    internal static bool IsCheckbox(Field field)
    {
        // Only standard checkboxes count. Other CheckboxField variants are treated as ordinary
        // value fields by GetFieldValue and ApplyFieldState.
        if (field is CheckboxField)
            return ((CheckboxField)field).IsStandardCheckbox();
        return false;
    }
}
