/*
 * Reads the form fields of a PDF template into a DocumentTemplateResult, and fills those fields
 * from the first row of a data table to produce a flattened PDF. BuildTemplateResult first
 * collects every page size. It then walks the form fields, handing each to
 * GetDocumentTemplateField, which picks a template type, reads the look through GetStyle and turns
 * the widget box into page-relative fractions. Radio options are gathered under their group field.
 * Perform first swaps list boxes for combo boxes through SwitchListBoxFields, then fills fields by
 * column name, flattens them, saves to a temporary file and reopens that file as the resulting
 * document.
 */
using DraneZo;
using DraneZo.Facades;
using DraneZo.InteractiveFeatures.Annotations;
using DraneZo.InteractiveFeatures.Forms;
using DraneZo.Text;
using Galnoras.Common;
using Galnoras.Engine.Documents;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

internal sealed class PdfTemplateBuilder : DocumentTemplateBase
{
    public PdfTemplateBuilder(IDocument document, Stream[] dataStreams)
        : base(document, dataStreams)
    {
    }

    public PdfTemplateBuilder(IDocument document, DataSet dataTables)
        : base(document, dataTables)
    {
    }

    public PdfTemplateBuilder(IDocument document, DataTable[] table)
        : base(document, table)
    {
    }

    /// <summary>
    /// Returns the field's item texts with null items dropped. When there are no items, it takes
    /// from each export item the second entry if the item has exactly two entries and the first
    /// entry otherwise, so {"A", "Alpha"} gives "Alpha". Returns null when neither list exists,
    /// which callers treat as a field with no values.
    /// </summary>
    string[] GetValues(FormFieldFacade ffFacade)
    {
        string[] values = null;
        if (ffFacade.Items != null)
        {
            values = ffFacade.Items.Where(x => x != null).Select(x => Encoding.Default.GetString(Encoding.Default.GetBytes(x))).ToArray();
        }
        else if (ffFacade.ExportItems != null)
        {
            values = ffFacade.ExportItems.Select(x => new { item = x, index = x.Length == 2 ? 1 : 0 }).Select(x => x.item[x.index]).ToArray();
        }
        return values;
    }

    /// <summary>
    /// When the document has no form or the form has no fields, an empty result is returned with
    /// Fields and Pages left unset.
    /// </summary>
    public override DocumentTemplateResult BuildTemplateResult()
    {
        DocumentTemplateResult templateResult;
        PdfDocument doc = (PdfDocument)this.GetDocument();
        PdfFileInfo fileInfo = new PdfFileInfo(doc.GetInitialPath());

        // The array is indexed from zero while the file info counts pages from one, hence the i +
        // 1 lookups.
        SizeF[] pageSizes = new SizeF[fileInfo.NumberOfPages];

        for (int i = 0; i < pageSizes.Length; ++i)
            pageSizes[i] = new SizeF(fileInfo.GetPageWidth(i + 1), fileInfo.GetPageHeight(i + 1));

        Document pdfDocument = new Document(doc.GetInitialPath());
        DraneZo.Facades.Form form = new DraneZo.Facades.Form(pdfDocument);

        templateResult = new DocumentTemplateResult();

        List<DocumentTemplateField> fields = new List<DocumentTemplateField>();

        if (pdfDocument.Form != null && ArrayUtil.HasItems<Field>(pdfDocument.Form.Fields))
        {
            // radios maps an option's full name to its group, so later options with the same name
            // join the group built for the first one. names gathers the name of each field added
            // to the result and is passed to every GetDocumentTemplateField call.
            Dictionary<string, RadioButtonTemplateField> radios = new Dictionary<string, RadioButtonTemplateField>();
            List<string> names = new List<string>();

            for (int y = 0; y < pdfDocument.Form.Fields.Length; ++y)
            {
                Field field = pdfDocument.Form.Fields[y];

                DocumentTemplateField documentTemplateField = null;

                // An ArgumentException anywhere in this block only leaves this field out. Other
                // exceptions from the radio path propagate out of BuildTemplateResult, while the
                // non-radio path swallows every exception.
                try
                {
                    if (field is RadioButtonOptionField && ((WidgetAnnotation)field).Parent != null)
                    {
                        RadioButtonTemplateField parentField;

                        // The first option met for a group builds the group from the option's
                        // parent and adds it to the result. A null group means the radio has no
                        // values, so the option is skipped and nothing is added.
                        if (!radios.ContainsKey(field.FullName))
                        {
                            parentField = (RadioButtonTemplateField)this.GetDocumentTemplateField(((WidgetAnnotation)field).Parent, form, pageSizes, names);

                            if (parentField == null)
                                continue;

                            radios.Add(field.FullName, parentField);
                            documentTemplateField = parentField;
                        }
                        else
                        {
                            parentField = radios[field.FullName];
                        }

                        // Each option is built as a field of its own, with its rectangle taken
                        // from its own widget. It reaches the result only through its group's
                        // Options list, because documentTemplateField never holds the option
                        // itself.
                        DocumentTemplateField option = this.GetDocumentTemplateField(field, form, pageSizes, names);

                        // The n-th option takes the n-th acceptable value of its group as its
                        // name.
                        // Options beyond the group's acceptable values are left out.
                        if (parentField.Options.Count < parentField.AcceptableValues.Length)
                        {
                            option.Name = parentField.AcceptableValues[parentField.Options.Count];

                            parentField.Options.Add(option);
                        }
                    }
                    else
                    {
                        try
                        {
                            documentTemplateField = this.GetDocumentTemplateField(field, form, pageSizes, names);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                catch (ArgumentException)
                {

                }

                // Only fields that were actually built reach the result, and names stays in step
                // with fields.
                if (documentTemplateField != null)
                {
                    names.Add(documentTemplateField.Name);
                    fields.Add(documentTemplateField);
                }
            }

            templateResult.Fields = fields.ToArray();
            templateResult.Pages = pageSizes;
        }
        return templateResult;
    }

    /// <summary>
    /// Reads the type, length limit, current value and facade from the form by the field's full
    /// name, then maps the form type to a template type. Each case sets the type and values and
    /// jumps to the shared Text case, which fills the common properties. Returns null for
    /// unsupported types, and for combo boxes, list boxes and radios that have no values.
    /// </summary>
    private DocumentTemplateField GetDocumentTemplateField(Field field, DraneZo.Facades.Form form, SizeF[] pageSizes, IList<string> names)
    {
        DocumentTemplateField documentTemplateField;
        string[] acceptableValues;
        DraneZo.Facades.FormFieldFacade facade;
        DocumentTemplateFieldType fieldType;
        string fullName = field.FullName;
        FieldType ff = form.GetFieldType(fullName);
        int maxLength = form.GetFieldLimit(fullName);
        string value = form.GetField(fullName);

        facade = form.GetFieldFacade(fullName);
        DocumentTemplateField.DocumentTemplateFieldStyle style = this.GetStyle(facade);

        bool required = ((WidgetAnnotation)field).Required;
        // Facade page numbers count from one. A value of 0 or below is clamped to the first page
        // for the size lookup, while the field keeps the raw PageNumber.
        int pageNumber = Math.Max(facade.PageNumber - 1, 0);
        float pageWidth = pageSizes[pageNumber].Width;
        float pageHeight = pageSizes[pageNumber].Height;
        System.Drawing.Rectangle rect = facade.Box;

        acceptableValues = null;
        documentTemplateField = null;

        fieldType = DocumentTemplateFieldType.Text;

        switch (ff)
        {
            case FieldType.CheckBox:
                fieldType = DocumentTemplateFieldType.Checkbox;
                goto case FieldType.Text;

            case FieldType.ComboBox:
                fieldType = DocumentTemplateFieldType.Combobox;
                acceptableValues = this.GetValues(facade);
                if (acceptableValues == null || acceptableValues.Length <= 0)
                    return null;
                goto case FieldType.Text;

            case FieldType.ListBox:
                fieldType = DocumentTemplateFieldType.Listbox;
                acceptableValues = this.GetValues(facade);
                if (acceptableValues == null || acceptableValues.Length <= 0)
                    return null;
                goto case FieldType.Text;

            case FieldType.Radio:
                // A radio group becomes a RadioButtonTemplateField so that options can be attached
                // to it. A single option uses its own widget rectangle instead of the facade box.
                if (field is RadioButtonField)
                {
                    documentTemplateField = new RadioButtonTemplateField();
                }
                else if (field is RadioButtonOptionField)
                {
                    rect = field.Rect.ToRect();
                }
                fieldType = DocumentTemplateFieldType.RadioButton;
                acceptableValues = this.GetValues(facade);
                if (acceptableValues == null || acceptableValues.Length <= 0)
                    return null;
                goto case FieldType.Text;

            default:
                return null;

            // Push buttons and image fields both map to the Image type.
            case FieldType.PushButton:
            case FieldType.Image:
                fieldType = DocumentTemplateFieldType.Image;
                goto case FieldType.Text;

            case FieldType.Text:
            case FieldType.MultiLineText:
                {
                    // The field is already set only when the Radio case created a group field.
                    if (documentTemplateField == null)
                        documentTemplateField = new DocumentTemplateField();

                    documentTemplateField.Name = fullName;
                    documentTemplateField.PageNumber = facade.PageNumber;
                    documentTemplateField.AcceptableValues = acceptableValues;
                    // X and width are divided by the page width, height by the page height, and Y
                    // is flipped to measure the top edge from the page top, plus one unit. On a
                    // 600x800 page, a rect with X=60, Y=100, W=120, H=40 gives (0.1, 1 - 141/800 =
                    // 0.82375, 0.2, 0.05).
                    documentTemplateField.Box = new RectangleF(rect.X / pageWidth, 1F - ((rect.Y + rect.Height + 1) / pageHeight), rect.Width / pageWidth, rect.Height / pageHeight);
                    documentTemplateField.FieldType = fieldType.ToString();
                    documentTemplateField.FieldTypeEnum = fieldType;
                    documentTemplateField.IsRequired = required;
                    documentTemplateField.MaxLength = maxLength;
                    documentTemplateField.Style = style;
                    documentTemplateField.Value = value;
                    return documentTemplateField;
                }
        }
    }

    /// <summary>
    /// A font size of zero or below becomes null, and positive sizes are truncated to int.
    /// Alignment is mapped by enum name, so a name that DocumentTemplateFieldAlignment lacks makes
    /// Enum.Parse throw. For an Unknown font, the custom font is looked up in the repository,
    /// giving null when none is set or the lookup fails; otherwise the standard font's name is
    /// used.
    /// </summary>
    private DocumentTemplateField.DocumentTemplateFieldStyle GetStyle(FormFieldFacade facade)
    {
        // Turns Color.Empty into null so that unset colours are not reported as a colour.
        var needOptional = new Func<System.Drawing.Color, System.Drawing.Color?>(color => !color.IsEmpty ? color : (System.Drawing.Color?)null);

        return new DocumentTemplateField.DocumentTemplateFieldStyle()
        {
            FontSize = facade.FontSize > 0 ? new int?((int)facade.FontSize) : null,
            Color = needOptional(facade.TextColor),
            BackgroundColor = needOptional(facade.BackgroundColor),
            BorderWidth = (int)facade.BorderWidth,
            BorderColor = needOptional(facade.BorderColor),
            TextAlignment = (DocumentTemplateFieldAlignment)Enum.Parse(typeof(DocumentTemplateFieldAlignment), facade.Alignment.ToString("f")),
            FontName = facade.Font == DraneZo.Facades.FontStyle.Unknown ? ((Func<string>)(() =>
             {
                 DraneZo.Text.Font font = null;

                 if (facade.CustomFont != null)
                 {
                     try
                     {
                         font = FontRepository.FindFont(facade.CustomFont);
                     }
                     catch (Exception)
                     {

                     }
                 }
                 return font != null ? font.FontName : null;
             }))() : facade.Font.ToString()
        };
    }

    /// <summary>
    /// Returns the source unchanged when it has no list box. Otherwise it makes one template with
    /// the list boxes deleted, then a second with clones inserted whose FieldTypeEnum is Combobox.
    /// </summary>
    private IDocument SwitchListBoxFields(IDocument source)
    {
        List<DocumentTemplateField> listBoxFields = new List<DocumentTemplateField>();
        List<DocumentTemplateField> comboboxFields = new List<DocumentTemplateField>();
        IDocument resultDoc = null;

        foreach (DocumentTemplateField field in source.GetTemplateFields().Fields)
        {
            if (field.FieldTypeEnum == DocumentTemplateFieldType.Listbox)
            {
                listBoxFields.Add(field);
                DocumentTemplateField cloneField = (DocumentTemplateField)field.Clone();

                cloneField.FieldTypeEnum = DocumentTemplateFieldType.Combobox;

                comboboxFields.Add(cloneField);
            }
        }

        if (listBoxFields.Count == 0)
            return source;

        IDocument withoutListBoxes = source
            .CreateTemplate(new DocumentTemplateFieldBunch()
            {
                Deleting = listBoxFields.ToArray()
            });

        resultDoc = withoutListBoxes
            .CreateTemplate(new DocumentTemplateFieldBunch()
            {
                Inserting = comboboxFields.ToArray()
            });

        return resultDoc;
    }

    public override void Perform()
    {
        // Only the first table and its first row are used. A missing table or an empty table makes
        // this indexing throw.
        IDocument document = this.SwitchListBoxFields(this.GetDocument());
        PdfDocument doc;
        DraneZo.Facades.Form form;

        doc = (PdfDocument)document;

        // The form reads the template and writes to this temporary path, so Save leaves the
        // template file untouched.
        string initial = Galnoras.Common.Extensions.PathExtensions.GetTempFilePath();

        form = new DraneZo.Facades.Form(doc.GetInitialPath(), initial);

        DataTable table = this.GetDataTables()[0];
        DataRow row = table.Rows[0];

        foreach (DataColumn column in table.Columns)
        {
            string columnName = column.ColumnName;

            // Ints and bools use their typed overloads. Byte arrays are filled as images, and
            // empty arrays are skipped. Every other value is converted to a string, with DBNull
            // passed as null. Each column is matched to a form field by its name.
            if (column.DataType == typeof(int))
                form.FillField(columnName, (int)row[column.ColumnName]);
            else if (column.DataType == typeof(bool))
                form.FillField(columnName, (bool)row[column.ColumnName]);
            else if (column.DataType == typeof(byte[]))
            {
                byte[] temp = (byte[])row[column.ColumnName];

                if (temp.Length > 0)
                {
                    var memory = new MemoryStream(temp);

                    using (memory)
                    {
                        form.FillImageField(columnName, memory);
                    }
                }
            }
            else
                form.FillField(columnName, row[column.ColumnName] == DBNull.Value ? null : Convert.ToString(row[column.ColumnName]));
        }

        // Flattening runs after all fields are filled, so the filled values become page content.
        form.FlattenAllFields();

        form.Save();

        // If the saved file cannot be opened, the documents are set to an empty array instead of
        // throwing.
        var pdfDocument = new PdfDocument();
        if (pdfDocument.Open(initial))
            this.SetDocuments(new IDocument[] { pdfDocument });
        else
            this.SetDocuments(new IDocument[0]);
    }
}
