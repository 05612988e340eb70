/*
 * Brings the form fields of a PDF input document in line with a set of template field descriptions
 * and makes a new PDF the output document. ApplyTemplateChanges compares a full field list with
 * the fields read from the input. ApplyBunchChanges takes prepared insert, update and delete lists
 * as they are. Both end in InsertingFieldsInPdf, which binds one FormEditor to the original
 * document, removes fields, adds new ones and then adjusts updated ones. It saves the result to a
 * temporary file and reopens that file as the output. Field boxes are page fractions measured from
 * the top-left and are converted to PDF points measured from the bottom-left.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DraneZo;
using DraneZo.Facades;
using Galnoras.Common.Extensions;
using Galnoras.Engine.Documents;
using Galnoras.Engine.Documents.TemplateCreators.Pdf;


/// <summary>
/// Works on the PdfDocument given as Input and on the field set passed to the base constructor,
/// which is reached here through Fields or GetFieldBunch.
/// </summary>
internal sealed class PdfTemplateFieldSynchronizer : TemplateCreatorBase
{
    #region

    public PdfTemplateFieldSynchronizer(IDocument input, DocumentTemplateField[] updatingFields)
        : base(input, updatingFields)
    {
    }


    public PdfTemplateFieldSynchronizer(IDocument input, DocumentTemplateFieldBunch updatingFields)
        : base(input, updatingFields)
    {
    }

    #endregion


    #region

    /// <summary>
    /// Compares Fields with the fields currently in the input document. Two fields match only when
    /// Equals holds and FieldTypeEnum is also equal.
    /// </summary>
    public override void ApplyTemplateChanges()
    {
        Document doc = ((PdfDocument) Input).OriginalDocument;

        DocumentTemplateResult templateFromInputDocument = Input.GetTemplateFields();
        // A null Fields array means the input has no template. An empty array passes this check,
        // and then every requested field is treated as new.
        if (templateFromInputDocument.Fields == null)
        {
            throw new Exception("Нет шаблона найдено");
        }
        DocumentTemplateField[] oldTemplateFromInputDocument = templateFromInputDocument.Fields;
        // By use, deletingFields collects fields to add and insertingFields collects fields to
        // remove. They go to the newFields and deletingFields parameters of InsertingFieldsInPdf.
        var deletingFields = new List<DocumentTemplateField>();
        var updatingFields = new List<DocumentTemplateField>();
        var insertingFields = new List<DocumentTemplateField>();
        foreach (DocumentTemplateField field in this.Fields)
        {
            var isNeedCreate = true;
            foreach (DocumentTemplateField oldFields in oldTemplateFromInputDocument)
            {
                if (field.Equals(oldFields) && field.FieldTypeEnum == oldFields.FieldTypeEnum)
                {
                    isNeedCreate = false;
                    break;
                }
            }
            // A requested field with no matching field of the same type in the input goes to the
            // list of fields to add.
            if (isNeedCreate)
            {
                deletingFields.Add(field);
            }
            else
            {
                // A radio button whose value set changed goes to both lists. Removal runs before
                // insertion in InsertingFieldsInPdf, so the button is removed by name and then
                // created again with its new values.
                if (field.FieldTypeEnum == DocumentTemplateFieldType.RadioButton)
                {
                    DocumentTemplateField findedField = this.GetDocumentTemplateFieldByFieldTypeAndPageNumber(
                        field.Name, field.PageNumber, oldTemplateFromInputDocument);
                    if (!field.IsAcceptableValuesEquals(findedField))
                    {
                        deletingFields.Add(field);
                        insertingFields.Add(field);
                        continue;
                    }
                }
                updatingFields.Add(field);
            }
        }
        // Second pass: any input field with no same-type match in Fields is scheduled for removal.
        foreach (DocumentTemplateField oldFields in oldTemplateFromInputDocument)
        {
            var isDelete = true;
            foreach (DocumentTemplateField field in this.Fields)
            {
                if (field.Equals(oldFields) && field.FieldTypeEnum == oldFields.FieldTypeEnum)
                {
                    isDelete = false;
                    break;
                }
            }
            if (isDelete)
            {
                insertingFields.Add(oldFields);
                // Any update that Equals the removed input field, whatever its type, is dropped,
                // so the editor is not asked to update a field it is about to remove. The break
                // right after Remove stops the foreach from going on over the changed list.
                foreach (DocumentTemplateField field in updatingFields)
                {
                    if (field.Equals(oldFields))
                    {
                        updatingFields.Remove(field);
                        break;
                    }
                }
            }
        }
        InsertingFieldsInPdf(doc, deletingFields.ToArray(), updatingFields.ToArray(), insertingFields.ToArray());
    }


    /// <summary>
    /// Applies a prepared change set without comparing fields. It throws when no bunch was
    /// supplied.
    /// </summary>
    public override void ApplyBunchChanges()
    {
        if (this.GetFieldBunch() == null)
        {
            throw new Exception("Нет шаблона для обновления");
        }
        Document doc = ((PdfDocument) Input).OriginalDocument;
        // Inserting, Updating and Deleting map straight onto the new, update and removal
        // parameters.
        InsertingFieldsInPdf(doc, GetFieldBunch().Inserting, GetFieldBunch().Updating, GetFieldBunch().Deleting);
    }


    /// <summary>
    /// Returns the first field that Equals a probe holding only the given name and page number. The
    /// probe sets no field type. Returns null when nothing matches.
    /// </summary>
    private DocumentTemplateField GetDocumentTemplateFieldByFieldTypeAndPageNumber(string fieldName, int pageNumber,
                                                                                   DocumentTemplateField[] fields)
    {
        var docTempFld = new DocumentTemplateField();
        docTempFld.Name = fieldName;
        docTempFld.PageNumber = pageNumber;
        DocumentTemplateField documentTemplateField = docTempFld;
        foreach (DocumentTemplateField field in fields)
        {
            if (field.Equals(documentTemplateField))
            {
                return field;
            }
        }
        return null;
    }


    /// <summary>
    /// Applies removals, then insertions, then updates through one FormEditor. A null or empty
    /// array skips its step.
    /// </summary>
    private void InsertingFieldsInPdf(Document doc, DocumentTemplateField[] newFields,
                                      DocumentTemplateField[] updatingFields, DocumentTemplateField[] deletingFields)
    {
        FindDuplicateFieldNames(newFields, updatingFields);
        string tempDocName = PathExtensions.GetTempFilePath();
        var fieldEditor = new FormEditor();
        fieldEditor.BindPdf(doc);
        // Removal comes first, so a name that is both removed and inserted ends up as the newly
        // created field.
        if (deletingFields != null && deletingFields.Length > 0)
        {
            foreach (DocumentTemplateField fld in deletingFields)
            {
                fieldEditor.RemoveField(fld.Name);
            }
        }
        if (newFields != null && newFields.Length > 0)
        {
            fieldEditor = InsertingFields(newFields, doc, fieldEditor);
            fieldEditor = FieldDecorator.DecorateFields(newFields, fieldEditor);
        }
        if (updatingFields != null && updatingFields.Length > 0)
        {
            // The fields are read from Input again here and serve as the baseline for positions
            // and value lists when updating.
            DocumentTemplateField[] outTemplate = Input.GetTemplateFields().Fields;
            fieldEditor = UpdatingFields(outTemplate, updatingFields, doc, fieldEditor);
            fieldEditor = FieldDecorator.DecorateFields(updatingFields, fieldEditor);
        }
        // SetOutputDocument is called only when the saved temporary file opens. Otherwise it is
        // not called and no error is raised.
        fieldEditor.Save(tempDocName);
        IDocument doctemp = new PdfDocument();
        if (doctemp.Open(tempDocName))
        {
            SetOutputDocument(doctemp);
        }
    }

    #region InsertingOnPage

    /// <summary>
    /// Adds each field as a new form field on its page, at its box converted to PDF coordinates.
    /// </summary>
    private static FormEditor InsertingFields(DocumentTemplateField[] docTempFields, Document doc,
                                              FormEditor fieldEditor)
    {
        if (docTempFields == null)
            throw new ArgumentNullException("docTempFields");

        SizeF[] sizeOfPages;
        // Page sizes are cached once in a zero-based array, while PdfFileInfo numbers pages from
        // one. That is why i + 1 is used here and PageNumber - 1 below. A PageNumber outside 1 to
        // the page count throws IndexOutOfRangeException.
        var fileInfo = new PdfFileInfo(doc);
        sizeOfPages = new SizeF[fileInfo.NumberOfPages];
        for (int i = 0; i < sizeOfPages.Length; i++)
        {
            sizeOfPages[i] = new SizeF(fileInfo.GetPageWidth(i + 1), fileInfo.GetPageHeight(i + 1));
        }
        foreach (DocumentTemplateField t in docTempFields)
        {
            float pageWidth = sizeOfPages[t.PageNumber - 1].Width;
            float pageHeight = sizeOfPages[t.PageNumber - 1].Height;
            // Scales the fractional box to points and truncates to int. Example: on a 612 by 792
            // page, a box of X 0.1, Y 0.2, W 0.3, H 0.05 gives X 61, Y 158, W 183, H 39.
            System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle((int) (t.Box.X*pageWidth),
                                                                              (int) (t.Box.Y*pageHeight),
                                                                              (int) (t.Box.Width*pageWidth),
                                                                              (int) (t.Box.Height*pageHeight));

            // Flips the y axis. With the numbers above, LLX is 61, LLY is 792 - 158 - 39 = 595,
            // URX is 61 + 183 = 244 and URY is 792 - 158 = 634.
            var rect = new DraneZo.Rectangle(rectangle.X, pageHeight - rectangle.Y - rectangle.Height,
                                                rectangle.X + rectangle.Width, pageHeight - rectangle.Y);
            // A list field must carry at least one acceptable value. The ArgumentException here
            // has no message.
            if (t.IsListField)
            {
                if (t.AcceptableValues == null || t.AcceptableValues.Length == 0)
                {
                    throw new ArgumentException();
                }
            }
            switch (t.FieldTypeEnum)
            {
                case DocumentTemplateFieldType.Checkbox:
                    fieldEditor.AddField(FieldType.CheckBox, t.Name, t.PageNumber, (float) rect.LLX,
                                         (float) rect.LLY, (float) rect.URX, (float) rect.URY);
                    break;
                case DocumentTemplateFieldType.Combobox:
                    // Items is set on the editor just before AddField for each combo, list and
                    // radio field, giving that field its values.
                    fieldEditor.Items = t.AcceptableValues;
                    fieldEditor.AddField(FieldType.Combo, t.Name, t.PageNumber, (float) rect.LLX,
                                         (float) rect.LLY, (float) rect.URX, (float) rect.URY);
                    break;
                case DocumentTemplateFieldType.Image:
                    fieldEditor.AddField(FieldType.Image, t.Name, t.PageNumber, (float) rect.LLX,
                                         (float) rect.LLY, (float) rect.URX, (float) rect.URY);
                    break;
                case DocumentTemplateFieldType.Listbox:
                    fieldEditor.Items = t.AcceptableValues;
                    fieldEditor.AddField(FieldType.List, t.Name, t.PageNumber, (float) rect.LLX, (float) rect.LLY,
                                         (float) rect.URX, (float) rect.URY);
                    break;
                case DocumentTemplateFieldType.RadioButton:
                    // Radio options get a fixed gap and item size of 16, set on the editor before
                    // AddField.
                    fieldEditor.RadioGap = 16;
                    fieldEditor.RadioButtonItemSize = 16;
                    fieldEditor.Items = t.AcceptableValues;
                    fieldEditor.AddField(FieldType.Radio, t.Name, t.PageNumber, (float) rect.LLX, (float) rect.LLY,
                                         (float) rect.URX, (float) rect.URY);
                    break;
                case DocumentTemplateFieldType.Text:
                    fieldEditor.AddField(FieldType.Text, t.Name, t.PageNumber, (float) rect.LLX, (float) rect.LLY,
                                         (float) rect.URX, (float) rect.URY);
                    break;
                default:
                    // Any other field type throws, so nothing is saved and no output document is
                    // set.
                    throw new NotSupportedException();
            }
        }
        return fieldEditor;
    }

    #endregion

    #region UpdatingFields

    /// <summary>
    /// Changes fields that already exist. It first clears outdated value lists, then adds new
    /// values, then moves fields whose box changed. oldFields is the baseline read from the input.
    /// </summary>
    private FormEditor UpdatingFields(DocumentTemplateField[] oldFields, DocumentTemplateField[] decoratingFields,
                                      Document doc, FormEditor fieldEditor)
    {
        if (decoratingFields == null)
            throw new ArgumentNullException("docTempFields");
        // For each pair of the same identity and type whose value sets differ, every old value is
        // deleted by field name, so the list can be refilled below.
        foreach (DocumentTemplateField oldField in oldFields)
        {
            foreach (DocumentTemplateField decField in decoratingFields)
            {
                if (decField.Equals(oldField) && !decField.IsAcceptableValuesEquals(oldField) &&
                    decField.FieldTypeEnum == oldField.FieldTypeEnum)
                {
                    if (oldField.AcceptableValues != null)
                    {
                        foreach (string value in oldField.AcceptableValues)
                        {
                            fieldEditor.DelListItem(oldField.Name, value);
                        }
                    }
                }
            }
        }
        // Same page size cache as in InsertingFields: zero-based array, one-based PageNumber.
        SizeF[] sizeOfPages;
        var fileInfo = new PdfFileInfo(doc);
        sizeOfPages = new SizeF[fileInfo.NumberOfPages];
        for (int i = 0; i < sizeOfPages.Length; i++)
        {
            sizeOfPages[i] = new SizeF(fileInfo.GetPageWidth(i + 1), fileInfo.GetPageHeight(i + 1));
        }
        foreach (DocumentTemplateField field in decoratingFields)
        {
            // Each updating field needs a counterpart with the same name and page in oldFields.
            // Its Box and values are the baseline for comparison.
            DocumentTemplateField findedField = this.GetDocumentTemplateFieldByFieldTypeAndPageNumber(field.Name,
                                                                                                      field.
                                                                                                          PageNumber,
                                                                                                      oldFields);
            float pageWidth = sizeOfPages[field.PageNumber - 1].Width;
            float pageHeight = sizeOfPages[field.PageNumber - 1].Height;
            System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle((int) (field.Box.X*pageWidth),
                                                                              (int) (field.Box.Y*pageHeight),
                                                                              (int) (field.Box.Width*pageWidth),
                                                                              (int) (field.Box.Height*pageHeight));
            var rect = new DraneZo.Rectangle(rectangle.X, pageHeight - rectangle.Y - rectangle.Height,
                                                rectangle.X + rectangle.Width, pageHeight - rectangle.Y);
            if (field.IsListField)
            {
                if (field.AcceptableValues == null || field.AcceptableValues.Length == 0)
                {
                    throw new ArgumentException("Не передан список значений.");
                }
                // Values are added only when the type is unchanged and the sets differ, the same
                // rule the deletion pass uses. So an unchanged list is left alone and a changed
                // one is refilled after its old values were deleted.
                if (field.FieldTypeEnum == findedField.FieldTypeEnum && !field.IsAcceptableValuesEquals(findedField))
                {
                    foreach (string value in field.AcceptableValues)
                    {
                        fieldEditor.AddListItem(field.Name, value);
                    }
                }
            }
            // A field is moved only when its box changed. Every supported type uses the same
            // MoveField call with the rectangle computed above. Any other type throws
            // NotSupportedException.
            if (!field.Box.Equals(findedField.Box))
            {
                switch (field.FieldTypeEnum)
                {
                    case DocumentTemplateFieldType.Checkbox:
                        fieldEditor.MoveField(field.Name, (float) rect.LLX, (float) rect.LLY, (float) rect.URX,
                                              (float) rect.URY);
                        break;
                    case DocumentTemplateFieldType.Combobox:
                        fieldEditor.MoveField(field.Name, (float) rect.LLX, (float) rect.LLY, (float) rect.URX,
                                              (float) rect.URY);
                        break;
                    case DocumentTemplateFieldType.Image:
                        fieldEditor.MoveField(field.Name, (float) rect.LLX, (float) rect.LLY, (float) rect.URX,
                                              (float) rect.URY);
                        break;
                    case DocumentTemplateFieldType.Listbox:
                        fieldEditor.MoveField(field.Name, (float) rect.LLX, (float) rect.LLY, (float) rect.URX,
                                              (float) rect.URY);
                        break;
                    case DocumentTemplateFieldType.RadioButton:
                        fieldEditor.MoveField(field.Name, (float) rect.LLX, (float) rect.LLY, (float) rect.URX,
                                              (float) rect.URY);
                        break;
                    case DocumentTemplateFieldType.Text:
                        fieldEditor.MoveField(field.Name, (float) rect.LLX, (float) rect.LLY, (float) rect.URX,
                                              (float) rect.URY);
                        break;
                    default:
                        throw new NotSupportedException();
                }
            }
        }
        return fieldEditor;
    }

    #endregion

    #endregion
}
