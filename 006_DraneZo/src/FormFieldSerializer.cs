/*
 * Moves PDF form field data in both directions between a document and plain data objects. One path
 * reads AcroForm or XFA fields into FieldData trees and writes them back by dotted full name. The
 * other path exports each widget to FieldExportData with a per-field FieldSerializationResult,
 * then rebuilds fields from such data on the right page. Both paths recurse through groups or
 * child lists and build names as "parent.child". Checkbox values go out as "On"/"Off", and text
 * written into single-line targets has its line breaks flattened to spaces.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Engine.IO.ConvertStrategies.ConvertHelpers;

/// <summary>
/// Stateless helpers; every method works only on the document, fields and collections passed in, so
/// calls can be made in any order.
/// </summary>
internal static class FormFieldSerializer
{
    /// <summary>
    /// Retrieves a list of FieldData objects from a pdf form
    /// </summary>
    /// <param name="document">provides access to a PDF document</param>
    /// <returns>A list of FieldData objects</returns>
    internal static List<FieldData> CollectFieldData(Document document)
    {
        // A missing document or form yields an empty list rather than null, so callers can always
        // enumerate the result.
        if (null == document || null == document.Form)
        {
            return new List<FieldData>();
        }

        // XFA forms are read from the template tree with an empty parent name, so top-level names
        // carry no prefix; other forms are scanned through their widget collection with no filter
        // field.
        if (document.Form.IsXfaForm())
        {
            return RetrieveFieldsForXFAForm(document.Form.XFA.Template.ChildNodes, string.Empty, document);
        }

        return RetrieveFields(document.Form, null);
    }

    /// <summary>
    /// Retrieves the field data of the specified form field.
    /// </summary>
    /// <param name="netField">A PDF document form field. </param>
    /// <returns> Field data </returns>
    internal static FieldData GetFieldData(Field netField)
    {
        // When the field belongs to a form, the whole form is scanned with this field as a filter,
        // so parent group names stay on the path; for a nested field the first entry is then the
        // group on the path to it, not the leaf. A field without a form is scanned alone.
        List<FieldData> fields = null;

        if (netField.Widget != null && netField.Widget.Form != null)
        {
            fields = RetrieveFields(netField.Widget.Form, netField);
        }
        else
        {
            fields = RetrieveFields(new List<WidgetAnnotation>() { netField }, null);
        }

        if (fields == null || fields.Count == 0)
        {
            return null;
        }

        return fields[0];
    }

    /// <summary>
    /// Retrieves fields associated with a pdf document.
    /// </summary>
    /// <param name="annotations">PDF Document annotations contained in it's form</param>
    /// <returns>A list of FieldData objects</returns>
    private static List<FieldData> RetrieveFields(ICollection<WidgetAnnotation> annotations, Field field)
    {
        // When field is non-null it acts as a filter: only that exact instance gets a value, and
        // groups are kept only if their recursive scan found it. With a null filter every
        // non-button field is collected.
        var fields = new List<FieldData>();
        foreach (Field pdfField in annotations)
        {
            // Push buttons carry no data, so they never appear in the result.
            if (pdfField is ButtonField)
            {
                continue;
            }

            var aField = new FieldData();
            aField.Name = pdfField.PartialName;
            // PageIndex is read only when the field has a widget and a box property dictionary;
            // otherwise it keeps the FieldData default.
            if ((pdfField.Widget != null) && (pdfField.GetBoxPropertyDict() != null))
            {
                aField.PageIndex = pdfField.PageIndex;
            }

            aField.Flags = pdfField.Flags;

            // A group is treated as a collection of its kids and scanned with the same filter, so
            // its entry holds children rather than a value.
            if (pdfField.IsGroup)
            {
                aField.Fields = RetrieveFields(pdfField, field);
            }
            else if (field == null || (object)field == (object)pdfField)
            {
                // RetrieveFieldValue never returns null, so every field that reaches this line
                // passes the check below and is kept.
                aField.Value = RetrieveFieldValue(pdfField);
            }
            // Entries with neither a value nor children are dropped; under a filter this removes
            // every non-matching leaf and any group that held none of them.
            if (aField.Value != null || (aField.Fields != null && aField.Fields.Count != 0))
            {
                // For static XFA forms, the value stored in the XFA data under the field's full
                // name takes precedence over the AcroForm value whenever the two differ.
                if (pdfField.Widget != null && pdfField.Widget.Form != null && pdfField.Widget.Form.Type == FormType.Static && aField.Value != pdfField.Widget.Form.XFA[pdfField.FullName])
                {
                    if (field == null || (object)pdfField == (object)field)
                    {
                        aField.Value = pdfField.Widget.Form.XFA[pdfField.FullName];
                    }
                }

                // With a filter, only the matched field or a group on its path is added; without a
                // filter, all surviving entries are added.
                if (field != null && ((object)pdfField == (object)field || (aField.Fields != null && aField.Fields.Count > 0)))
                {
                    fields.Add(aField);
                }
                else if (field == null)
                {
                    fields.Add(aField);
                }
            }
        }

        return fields;
    }

    /// <summary>
    /// Retrieves fields associated with a XFA pdf document.
    /// </summary>
    /// <param name="nodes">private Xml Document nodes contained in a the PDF Document</param>
    /// <returns>A list of FieldData objects</returns>
    private static List<FieldData> RetrieveFieldsForXFAForm(XmlNodeList nodes, string xfaParrentName, Document document)
    {
        // Recursive walk of the XFA template: field, list and caption elements become entries, and
        // any other element is transparent, with its children flattened into this level under the
        // same parent name.
        var fields = new List<FieldData>();

        foreach (XmlNode node in nodes)
        {
            if (node.NodeType != XmlNodeType.Element)
            {
                continue; // to skip white spaces
            }

            if (node.Name != "field" && node.Name != "list" && node.Name != "caption")
            {
                var childFields = RetrieveFieldsForXFAForm(node.ChildNodes, xfaParrentName, document);
                fields.AddRange(childFields);
                continue;
            }

            string name = null;
            string indexedName = null;
            string fullName = null;
            int index = 0;

            // An unnamed element reuses the parent's full name for its value lookup and, for a
            // list, as its children's prefix.
            fullName = xfaParrentName;
            if (node.Attributes != null)
            {
                if (node.Attributes["name"] != null)
                {
                    name = node.Attributes["name"].Value;
                }
            }
            // Emits one entry per instance of a repeated element. Index 0 is always emitted; later
            // indices continue only while the element is named and the XFA data holds the indexed
            // name. The loop stops at 1000 instances.
            do
            {
                FieldData field = new FieldData();

                if (name != null)
                {
                    // Example: name "Item" under parent "form1[0]" gives indexedName "Item[0]" and
                    // fullName "form1[0].Item[0]", then "form1[0].Item[1]" on the next pass.
                    indexedName = string.Format("{0}[{1}]", name, index);
                    fullName = string.IsNullOrEmpty(xfaParrentName) ? indexedName : string.Format("{0}.{1}", xfaParrentName, indexedName);
                }

                if (index > 0 && (name == null || (!document.Form.XFA.ContainsField(fullName))))
                {
                    break;
                }
                if (name != null)
                {
                    field.Name = indexedName;
                }

                if (node.Name == "list")
                {
                    field.Fields = RetrieveFieldsForXFAForm(node.ChildNodes, fullName, document);
                }
                else if (node.Name == "field" || node.Name == "caption")
                {
                    // Empty or null XFA values leave Value null, so unlike the AcroForm path an
                    // empty field carries no value.
                    var value = document.Form.XFA[fullName];
                    if (value != string.Empty && value != null)
                    {
                        field.Value = value;
                    }
                }

                if (name != null)
                {
                    // Page index and flags come from the matching AcroForm field, when one exists
                    // under the same full name.
                    var df = document.Form.GetField(fullName) as Field;
                    if (df != null)
                    {
                        if (df.Widget != null && (df.GetBoxPropertyDict() != null))
                        {
                            field.PageIndex = df.PageIndex;
                        }
                        field.Flags = df.Flags;
                    }
                }
                fields.Add(field);

                index++;
            } while (index < 1000);

        }

        // A single unnamed wrapper whose only content is children is unwrapped, so callers get the
        // children directly instead of an extra nameless level.
        if (fields.Count == 1 && string.IsNullOrEmpty(fields[0].Name) && fields[0].Fields != null && fields[0].Fields.Count > 0)
        {
            return fields[0].Fields;
        }

        return fields;
    }

    /// <summary>
    /// Retrieves the field value of a PDF document
    /// </summary>
    /// <param name="pdfField">A PDF Field</param>
    private static String RetrieveFieldValue(Field pdfField)
    {
        // Checkboxes with an on/off pair are reported as the literal "On" or "Off", which
        // ApplyFieldValue reads back. Other fields with a null value give an empty string.
        if (IsCheckboxField(pdfField))
        {
            if (((CheckboxField)pdfField).Checked)
            {
                return "On";
            }
            else
            {
                return "Off";
            }
        }
        else if (pdfField.Value == null)
        {
            return String.Empty;
        }
        return pdfField.Value;
    }

    internal static void ApplyFieldDataToForm(IEnumerable<FieldData> fields, Document doc, IList<String> resolvedFields,
        IList<String> unresolvedFields, String rootName)
    {
        // Without a form nothing can be filled; only the top-level names are reported as
        // unresolved, and child entries are not visited.
        if (null == doc.Form)
        {
            foreach (var field in fields)
            {
                unresolvedFields.Add(field.Name);
            }

            return;
        }

        foreach (var field in fields)
        {
            // Builds the dotted full name. Example: rootName "form1" with name "address" gives
            // "form1.address"; an empty name collapses to "form1"; with no root, the name is used
            // as is.
            var fieldName = String.IsNullOrEmpty(rootName) ? field.Name
                : String.IsNullOrEmpty(field.Name) ? rootName : String.Format("{0}.{1}", rootName, field.Name);
            // Children are applied first, then the group entry itself is applied under its own
            // full name.
            if (field.Fields != null && field.Fields.Count > 0)
            {
                ApplyFieldDataToForm(field.Fields, doc, resolvedFields, unresolvedFields, fieldName);
            }

            // For non-dynamic forms the AcroForm field is looked up by full name, and only found
            // fields are written to.
            if (doc.Form.Type != FormType.Dynamic)
            {
                var formField = doc.Form.GetField(fieldName) as Field;
                if (formField == null)
                {
                    unresolvedFields.Add(fieldName);
                }
                else
                {
                    resolvedFields.Add(fieldName);

                    ApplyFieldValue(formField, field);
                }
            }
            else
            {
                // For dynamic forms the name is classed by whether an XFA field template exists,
                // but the value is written into the XFA data either way.
                if (doc.Form.XFA.FindFieldTemplate(fieldName) != null)
                {
                    resolvedFields.Add(fieldName);
                }
                else
                {
                    unresolvedFields.Add(fieldName);
                }

                // Line breaks are kept only when the template asks for it through
                // NeedKeepPlainText; otherwise they are flattened to single spaces.
                if (NeedKeepPlainText(doc, fieldName))
                {
                    FillXFAStatitcValue(doc, fieldName, field.Value);
                }
                else
                {
                    FillXFAStatitcValue(doc, fieldName, ReplaceNewLineCharactersWithSpaces(field.Value, true));
                }
            }
        }
    }

    private static void FillXFAStatitcValue(Document document, string name, string value)
    {
        // Writes the value by full name, then also sets the bound data node under the binding's
        // variable name. That second write is skipped when there is no binding, no data node or no
        // variable name.
        document.Form.XFA[name] = value;
        XfaBinding root = document.Form.XFA.GetBinding(name);
        if (root == null || root.GetDataNode() == null)
        {
            return;
        }

        string partialName = root.GetVariableName();
        if (partialName == null)
        {
            return;
        }

        root.GetDataNode().SetNodeValue(partialName, value);
    }

    internal static void ApplyFieldValue(Field formField, FieldData field)
    {
        // A checkbox is checked unless the value is null or trims to "Off". Example: " Off "
        // unchecks, while "Yes" and "On" both check.
        if (IsCheckboxField(formField))
        {
            ((CheckboxField)formField).Checked = ((field.Value != null) && (field.Value.Trim() != "Off"));
        }
        else if ((formField is TextBoxField) && ((formField as TextBoxField).Multiline))
        {
            formField.Value = field.Value;
        }
        else
        {
            formField.Value = ReplaceNewLineCharactersWithSpaces(field.Value, true);
        }

        // Flags are copied only when the data carries them, so a null leaves the field's existing
        // annotation flags alone.
        var flags = field.Flags;
        if (flags != null)
        {
            formField.Flags = (AnnotationFlags)flags;
        }
    }

    /// <summary>
    /// To block/unblock symbol process '\n' '\r'
    /// </summary>
    private static bool NeedKeepPlainText(DraneZo.Document document, string name)
    {
        // Returns true only when the field's template has a ./value/text node whose preserve
        // attribute is exactly "no-blank"; any missing step gives false.
        XmlNode fieldTemplate = document.Form.XFA.GetFieldTemplate(name);
        if (fieldTemplate == null)
        {
            return false;
        }

        XmlNode valueNode = fieldTemplate.SelectSingleNode("./value/text", document.Form.XFA.NamespaceManager);
        if (valueNode == null)
        {
            return false;
        }

        var useDataNodeAttributeValue = valueNode.Attributes["preserve"];
        if (useDataNodeAttributeValue == null)
        {
            return false;
        }

        return useDataNodeAttributeValue.Value == "no-blank";
    }

    private static string ReplaceNewLineCharactersWithSpaces(string str, bool excludeMultipleSpaces)
    {
        // Null or empty input returns an empty string, which is also what gets written into fields
        // for null values.
        if (string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }

        // Each line break is dropped and only noted in prevSpace; a single space goes before the
        // next ordinary character when excludeMultipleSpaces is set. Example: "a\r\nb" gives "a
        // b", or "ab" without the flag. A trailing "a\n" gives "a", and a leading "\nb" gives "
        // b".
        bool prevSpace;
        StringBuilder stringBuilder = new StringBuilder();
        prevSpace = false;
        foreach (char s in str)
        {
            switch (s)
            {
                case '\n':
                    prevSpace = true;
                    continue;
                case '\r':
                    prevSpace = true;
                    continue;
            }

            // A literal space is copied and clears the pending break, so "a\n b" gives "a b" with
            // a single space.
            if (s == ' ')
            {
                prevSpace = false;
                stringBuilder.Append(s);
                continue;
            }

            if (prevSpace && excludeMultipleSpaces)
            {
                stringBuilder.Append(' ');
            }

            prevSpace = false;
            stringBuilder.Append(s);
        }

        return stringBuilder.ToString();
    }


    internal static IEnumerable<FieldExportData> ExportFields(
        Document doc,
        ExportFieldsOptions options,
        out IEnumerable<FieldSerializationResult> serializationSummary)
    {
        // A form that is absent or has no fields yields two empty sequences, so the out parameter
        // is always assigned.
        if (doc.Form == null)
        {
            serializationSummary = Array.Empty<FieldSerializationResult>();
            return Array.Empty<FieldExportData>();
        }

        if (doc.Form == null || doc.Form.Count == 0)
        {
            serializationSummary = Array.Empty<FieldSerializationResult>();
            return Array.Empty<FieldExportData>();
        }

        List<FieldSerializationResult> serSum;
        // Per-field export runs first. Form-level AcroForm data, when present, is appended as a
        // final entry, and ImportFields finds it by its null FieldType.
        var retrieved = RetrieveFields(doc.Form, options, out serSum);
        serializationSummary = serSum;
        var acroFormData = doc.Form.RetrieveAcroFormData(options);
        if (acroFormData != null)
        {
            retrieved.Add(acroFormData);
        }

        return retrieved;
    }

    internal static FieldExportData ExportWidgetField(WidgetAnnotation field, ExportFieldsOptions options, out IEnumerable<FieldSerializationResult> serializationSummary)
    {
        // Exports a single widget through the same routine as the whole form, returning its first
        // entry or null.
        if (field == null)
        {
            throw new ArgumentNullException("field");
        }

        var retrieved = RetrieveFields(new[] { field }, options, out var serSum);
        serializationSummary = serSum;
        if (retrieved != null && retrieved.Count > 0)
        {
            return retrieved[0];
        }

        return null;
    }

    private static List<FieldExportData> RetrieveFields(
        ICollection<WidgetAnnotation> fields,
        ExportFieldsOptions options,
        out List<FieldSerializationResult> serializationSummary)
    {
        // Summaries are collected even for fields that fail. A field that throws gets an Error
        // summary named by its full name and is left out of the exported list.
        serializationSummary = new List<FieldSerializationResult>();

        FieldSerializationResult summary;
        FieldExportData serializedField;
        var retrieved = new List<FieldExportData>();
        foreach (Field field in fields)
        {
            summary = null;
            serializedField = null;

            try
            {
                FieldSerializationResult formSummary;
                serializedField = field.ExportToFieldData(out formSummary, options);
                // OnPage is set only when the field's actual presence in its page's annotation
                // array differs from PageRef, so the import side can restore a mismatch.
                if (field.GetPage() != null && field.GetPage().Annotations != null)
                {
                    var onPage = field.GetPage().Annotations.Contains(field);
                    if (onPage != serializedField.PageRef)
                    {
                        serializedField.OnPage = onPage;
                    }
                }

                summary = formSummary;
            }
            catch (Exception ex)
            {
                if (summary == null)
                {
                    summary = new FieldSerializationResult(field.FullName);
                }

                summary.SetSerializationStatus(FieldSerializationStatus.Error, ex.Message);
            }

            // A field whose export produced nothing is left out of both lists; only its local
            // summary is marked.
            if (serializedField == null)
            {
                summary.SetSerializationStatus(FieldSerializationStatus.Error, "serialized field is null");
            }
            else
            {
                if (summary.FieldSerializationStatus != FieldSerializationStatus.Error)
                {
                    // Group children are exported recursively, and their summaries are added
                    // before the group's own summary.
                    if (field.IsGroup)
                    {
                        List<FieldSerializationResult> formSummary;
                        serializedField.ChildFields = RetrieveFields(field, options, out formSummary);
                        if (formSummary != null)
                        {
                            serializationSummary.AddRange(formSummary);
                        }
                    }

                    retrieved.Add(serializedField);
                }

                serializationSummary.Add(summary);
            }
        }

        return retrieved;
    }

    internal static IEnumerable<FieldSerializationResult> ImportFields(IEnumerable<FieldExportData> fields, Document doc, FieldImportOptions options)
    {
        // Ordinary fields are created first. Then the last entry with no field type but
        // AcroFormData is filled into the form; entries of that kind are skipped by the field
        // loop.
        var returnSummary = FillFieldsAndRetrieveSeriaizationSummary(fields, doc, options, string.Empty, null);

        FieldExportData acroFormField = null;
        foreach (var field in fields)
        {
            if (field.FieldType == null && field.AcroFormData != null)
            {
                acroFormField = field;
            }
        }

        if (acroFormField != null)
        {
            doc.Form.Fill(acroFormField, options);
        }

        return returnSummary;
    }

    private static IEnumerable<FieldSerializationResult> FillFieldsAndRetrieveSeriaizationSummary(IEnumerable<FieldExportData> fields, Document doc, FieldImportOptions options, string fieldRoulPath, Field fatherField)
    {
        List<FieldSerializationResult> summaries = new List<FieldSerializationResult>();
        foreach (var field in fields)
        {
            // Entries without a field type are not fields (for example the AcroForm data entry)
            // and are skipped without a summary.
            if (field.FieldType == null)
            {
                continue;
            }

            // Fills in OnPage from PageRef when the data did not state it, so the annotation
            // handling below always has a value.
            fillFieldsOnPagesOptions(field);

            // The path is the summary name and the prefix for children. Example: "form1" then
            // "name" gives "form1.name".
            var childPath = string.IsNullOrEmpty(fieldRoulPath) ? field.PartialName : string.Format("{0}.{1}", fieldRoulPath, field.PartialName);
            Field aField = null;

            var summary = new FieldSerializationResult(childPath);
            if (string.IsNullOrEmpty(field.PartialName))
            {
                // An empty name is only a warning; the field is still created.
                summary.SetSerializationStatus(FieldSerializationStatus.Warning, "Filed name cannot be null");
            }

            if (field.PageIndex < 0)
            {
                summary.SetSerializationStatus(FieldSerializationStatus.Error, "Field Page property must be int and bigger than zero");
                summaries.Add(summary);
                continue;
            }

            Page page = null;
            // Pages are taken by number, PageIndex plus one, so PageIndex 0 reads Pages[1]. An
            // index beyond the page count leaves page null and fails the field.
            int numberPage = field.PageIndex + 1;
            if (doc.Pages != null)
            {
                if (doc.Pages.Count >= numberPage)
                {
                    page = doc.Pages[numberPage];
                }
            }

            if (page == null)
            {
                summary.SetSerializationStatus(FieldSerializationStatus.Error, "The page is null");
                summaries.Add(summary);
                continue;
            }

            // Each type is created with Rectangle.Trivial on the target page; the real geometry
            // and content come from ImportFromFieldData below.
            switch (field.FieldType)
            {
                case FormFieldType.Btn:
                    aField = new Field(page, Rectangle.Trivial, false);
                    break;
                case FormFieldType.Tx:
                case FormFieldType.Multi:
                case FormFieldType.Pass:
                    aField = new TextBoxField(page, Rectangle.Trivial);
                    break;
                case FormFieldType.PushButton:
                    aField = new ButtonField(page, Rectangle.Trivial);
                    break;
                case FormFieldType.Checkbox:
                    aField = new CheckboxField(page, Rectangle.Trivial);
                    break;
                case FormFieldType.ComboBox:
                    aField = new ComboBoxField(page, Rectangle.Trivial);
                    break;
                case FormFieldType.RadioButton:
                    aField = new RadioButtonField(page, Rectangle.Trivial);
                    // Radio button options listed as children are created into the new radio field
                    // through CreateFromJson.
                    if (field.ChildFields != null)
                    {
                        foreach (var innerField in field.ChildFields)
                        {
                            innerField.CreateFromJson(aField as RadioButtonField);
                        }
                    }
                    break;
                case FormFieldType.RadioButtonOption:
                    aField = new RadioButtonOptionField(page, Rectangle.Trivial);
                    break;
                case FormFieldType.ChoiceList:
                    aField = new ListBoxField(page, Rectangle.Trivial);
                    break;
                case FormFieldType.Signature:
                    aField = new SignatureField(page, Rectangle.Trivial);
                    break;
                case FormFieldType.Barcode:
                    aField = new BarcodeField(page, Rectangle.Trivial);
                    break;
                case FormFieldType.Date:
                    aField = new DateField(page, Rectangle.Trivial);
                    break;
                case FormFieldType.Number:
                    aField = new NumberField(page, Rectangle.Trivial);
                    break;
                case FormFieldType.RichTextBox:
                    aField = new RichTextBoxField(page, Rectangle.Trivial);
                    break;
                default:
                    // An unknown type leaves aField null, so only the Error summary is recorded.
                    summary.SetSerializationStatus(FieldSerializationStatus.Error, "Unknown field type");
                    break;
            }

            if (aField != null)
            {
                FieldSerializationResult localSummary = null;
                try
                {
                    // An exception and a null result both mark Error; otherwise the field's own
                    // summary entries are merged into this one.
                    localSummary = aField.ImportFromFieldData(field, options);
                }
                catch (Exception ex)
                {
                    summary.SetSerializationStatus(FieldSerializationStatus.Error, ex.Message);
                }

                if (localSummary == null)
                {
                    summary.SetSerializationStatus(FieldSerializationStatus.Error, "localSummary is null");
                }
                else
                {
                    summary.Concat(localSummary);
                }

                if (field.FieldType == FormFieldType.Multi)
                {
                    // Multi and Pass share the TextBoxField created above; Multi then turns on
                    // Multiline, and Pass rewraps the same engine dictionary as a
                    // PasswordBoxField.
                    try
                    {
                        ((TextBoxField)aField).Multiline = true;
                    }
                    catch (Exception ex)
                    {
                        summary.SetSerializationStatus(FieldSerializationStatus.Error, ex.Message);
                    }
                }
                else if (field.FieldType == FormFieldType.Pass)
                {
                    try
                    {
                        aField = new PasswordBoxField(aField.GetEngineDict(), doc);
                    }
                    catch (Exception ex)
                    {
                        summary.SetSerializationStatus(FieldSerializationStatus.Error, ex.Message);
                    }
                }

                // Only error-free fields are attached, and only they have their children
                // processed. Child fields go under their parent; top-level fields go into the
                // form.
                if (summary.FieldSerializationStatus != FieldSerializationStatus.Error)
                {
                    if (fatherField != null)
                    {
                        fatherField.AddChildField(aField);
                        aField.SetParentField(fatherField);
                    }
                    else
                    {
                        doc.Form.Add(aField);
                        // A top-level field whose data had no page reference has its "P" key
                        // removed from the box dictionary.
                        if (!field.PageRef)
                        {
                            if (aField.GetBoxPropertyDict().ContainsKey("P"))
                            {
                                aField.GetBoxPropertyDict().Remove("P");
                            }
                        }
                    }

                    // OnPage true first makes sure the page has an annotations array, then adds
                    // the field's dictionary if it is not already there. OnPage false removes it
                    // when present.
                    if (field.OnPage != null)
                    {
                        if (field.OnPage == true && page.EnginePage.GetPageDictionary().GetAnnotations() == null)
                        {
                            page.EnginePage.GetPageDictionary().SetAnnotations(ObjectFactory.CreateArray(page.EnginePage));
                        }
                    }

                    if (field.OnPage != null)
                    {
                        if (field.OnPage == true && CheckKidOnPage(page, aField.GetEngineDict()) == false)
                        {
                            page.EnginePage.GetPageDictionary().GetAnnotations().Add(aField.GetEngineDict());
                        }
                    }

                    if (field.OnPage != null)
                    {
                        if (field.OnPage == false && page.EnginePage.GetPageDictionary().GetAnnotations() != null && CheckKidOnPage(page, aField.GetEngineDict()) == true)
                        {
                            page.EnginePage.GetPageDictionary().GetAnnotations().Remove(aField.GetEngineDict());
                        }
                    }

                    if (field.ChildFields != null && field.ChildFields.Count > 0)
                    {
                        // Children are built with this field as parent and the extended path;
                        // their summaries come before this field's own summary.
                        var serializationResults = FillFieldsAndRetrieveSeriaizationSummary(field.ChildFields, doc, options, childPath, aField);
                        summaries.AddRange(serializationResults);
                    }
                }

                summaries.Add(summary);
            }
            else
            {
                summaries.Add(summary);
            }
        }

        return summaries;
    }

    private static bool CheckKidOnPage(Page page, IElementNode2 dictionary)
    {
        // Any missing link from the page to its annotation array gives false; otherwise the result
        // is whether the dictionary is found in that array.
        if (page == null)
        {
            return false;
        }

        if (page.EnginePage == null)
        {
            return false;
        }

        if (page.EnginePage.GetPageDictionary() == null)
        {
            return false;
        }

        if (page.EnginePage.GetPageDictionary().GetAnnotations() == null)
        {
            return false;
        }

        return page.EnginePage.GetPageDictionary().GetAnnotations().IndexOf(dictionary) >= 0;
    }

    private static void fillFieldsOnPagesOptions(FieldExportData field)
    {
        // Only a missing OnPage is filled in; a value already given in the data is kept.
        if (field.OnPage == null)
        {
            field.OnPage = field.PageRef;
        }
    }

    internal static int[] GetAnnotationPageIndices(IDocumentNode node)
    {
        // Returns null when the node is not locked or its owner list is empty. Otherwise it
        // returns, in list order, the integer item of every entry marked default; this may be an
        // empty array.
        if (!node.IsLocked())
        {
            return null;
        }

        IElementList options = node.GetOwner();
        if (options.GetCount() == 0)
        {
            return null;
        }

        List<int> selectedIndexes = new List<int>();
        for (int i = 0; i < options.GetCount(); i++)
        {
            if (options[i].IsDefault())
            {
                selectedIndexes.Add(options[i].GetItems().ToInt());
            }
        }

        return selectedIndexes.ToArray();
    }

    internal static IElementList CreateAnnotationList(IDataSource document, IEnumerable<int> values)
    {
        int value;

        // The array is created in the given document, with one number element per value in
        // enumeration order; null values give an empty array.
        IElementList options = ObjectFactory.CreateArray(document);

        if (values == null)
        {
            return options;
        }

        foreach (var item in values)
        {
            value = item;
            options.Add(ObjectFactory.CreateNumber(value));
        }

        return options;
    }

    internal static bool IsCheckboxField(Field fld)
    {
        // Only checkboxes with an on/off pair count, so other checkbox fields are read and written
        // through their plain Value.
        return fld is CheckboxField && (fld as CheckboxField).IsOnOffPair();
    }
}
