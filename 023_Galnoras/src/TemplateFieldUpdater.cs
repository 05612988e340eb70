/*
 * Edits [[Name]] placeholder cells in an Aspose.Cells workbook so that the input document's
 * template fields match a requested set. ApplyTemplateChanges works out the insert, update and
 * delete lists by comparing Fields with the fields the input already reports. ApplyBunchChanges
 * takes the three lists ready-made from the field bunch. Both end in perfomAsFillingTemplate,
 * which rejects duplicate names, edits a copy of the workbook, saves it to a temp file and reopens
 * that file as Output.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;
using Galnoras.Common.Extensions;
using Galnoras.Engine;
using Galnoras.Engine.Documents;
using Galnoras.Engine.Documents.TemplateCreators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;


sealed class TemplateFieldUpdater : TemplateCreatorBase
{
    Regex m_cellRgx;

    public TemplateFieldUpdater(IDocument _src, DocumentTemplateField[] _fields) : base(_src, _fields)
    {
        // The lazy group captures the text between the nearest double brackets. Example: "Sum
        // [[Price]] and [[Tax]]" gives two matches, "Price" then "Tax".
        m_cellRgx = new Regex(@"\[\[(.*?)\]\]", RegexOptions.IgnoreCase | RegexOptions.Multiline);
    }

    public TemplateFieldUpdater(IDocument _src, DocumentTemplateFieldBunch _fieldsBunch) : base(_src, _fieldsBunch)
    {
        m_cellRgx = new Regex(@"\[\[(.*?)\]\]", RegexOptions.IgnoreCase | RegexOptions.Multiline);
    }

    public override void ApplyTemplateChanges()
    {
        Workbook workbook = ((CellsDocument)Input).GetWorkbook();
        DocumentTemplateResult oldTemplateResult;
        oldTemplateResult = Input.GetTemplateFields();

        // Only a null field array is rejected here. An empty one continues, and then every
        // requested field becomes an insert.
        if (oldTemplateResult.Fields == null)
        {
            throw new Exception("Template not contains any fields.");
        }

        DocumentTemplateField[] oldFields = oldTemplateResult.Fields;

        List<DocumentTemplateField> deletingFields = new List<DocumentTemplateField>();
        List<DocumentTemplateField> insertingFields = new List<DocumentTemplateField>();
        List<DocumentTemplateField> updatingFields = new List<DocumentTemplateField>();

        // A requested field counts as existing when it Equals an old field and has the same
        // FieldTypeEnum; otherwise it is inserted, and the old field with the other type is
        // deleted by the loop below.
        foreach (var field in this.Fields)
        {
            bool isInserting = true;
            foreach (var old in oldFields)
            {
                if (field.Equals(old) && field.FieldTypeEnum == old.FieldTypeEnum)
                {
                    isInserting = false;
                    break;
                }
            }
            if (isInserting)
            {
                insertingFields.Add(field);
                continue;
            }

            // An existing radio button whose acceptable values changed goes into both the delete
            // and the insert list. Because deletion runs before insertion, its placeholder is
            // cleared and written again instead of being updated.
            if (field.FieldTypeEnum == DocumentTemplateFieldType.RadioButton)
            {
                var oldField = searchFieldInList(field.Name, field.PageNumber, oldFields);
                if (!field.IsAcceptableValuesEquals(oldField))
                {
                    insertingFields.Add(field);
                    deletingFields.Add(field);
                    continue;
                }
            }

            updatingFields.Add(field);
        }

        // Second pass: an old field with no requested counterpart under the same Equals and type
        // test is deleted. Here exist is true when no match was found.
        foreach (var old in oldFields)
        {
            bool exist = true;
            foreach (var field in Fields)
            {
                if (field.Equals(old) && field.FieldTypeEnum == old.FieldTypeEnum)
                {
                    exist = false;
                    break;
                }
            }

            if (exist)
            {
                deletingFields.Add(old);

                // Remove old field from updatings if it was added
                foreach (var field in updatingFields)
                {
                    // Breaking right after Remove ends the enumeration, so the changed list is
                    // never enumerated further, which would throw InvalidOperationException.
                    if (field.Equals(old))
                    {
                        updatingFields.Remove(field);
                        break;
                    }
                }
            }
        }

        this.perfomAsFillingTemplate(workbook, insertingFields.ToArray(), updatingFields.ToArray(), deletingFields.ToArray());
    }

    public override void ApplyBunchChanges()
    {
        // Only a missing bunch is rejected. Null Inserting, Updating or Deleting lists are skipped
        // later by the null checks in perfomAsFillingTemplate and FindDuplicateFieldNames.
        if (GetFieldBunch() == null)
        {
            throw new Exception("Template not contains any fields.");
        }

        Workbook workbook = ((CellsDocument)Input).GetWorkbook();

        // Update fields in the workbok
        this.perfomAsFillingTemplate(
            workbook,
            GetFieldBunch().Inserting,
            GetFieldBunch().Updating,
            GetFieldBunch().Deleting);
    }

    void perfomAsFillingTemplate(Workbook _src, DocumentTemplateField[] _increasingFields, DocumentTemplateField[] _updatingFields, DocumentTemplateField[] _deletingFields)
    {
        // Throws before anything is written when a name appears twice, ignoring case, across
        // inserts and updates; deletes are not checked. Example: inserting "Price" and updating
        // "price" fails with the name "price".
        base.FindDuplicateFieldNames(_increasingFields, _updatingFields);

        string tmpOutputFilePath = PathExtensions.GetTempFilePath();
        // Edits go to a workbook rebuilt from a saved stream of _src, so an exception part-way
        // leaves the input workbook as it was.
        Workbook newWorkbook = new Workbook(_src.SaveToStream());

        // Delete fields in the workbook
        if (_deletingFields != null && _deletingFields.Length > 0)
        {
            // Deletion has to run before insertion, or a radio button placed in both lists would
            // have its newly written placeholder found and stripped again.
            deletingFieldsFromWorkbook(newWorkbook, _deletingFields);
        }

        // Increase fields in the workbook
        if (_increasingFields != null && _increasingFields.Length > 0)
        {
            simpleInsertingFieldsToWorkbook(newWorkbook, _increasingFields);
            updatingRadioButtonsInWorkbook(newWorkbook, _increasingFields);
        }

        // Update fields in the workbook
        if (_updatingFields != null && _updatingFields.Length > 0)
        {
            simpleUpdatingFieldsInWorkbook(newWorkbook, _updatingFields);
            updatingRadioButtonsInWorkbook(newWorkbook, _updatingFields);
        }

        // Saving resulting document to disk in temp folder
        newWorkbook.Save(tmpOutputFilePath);
        IDocument result = new CellsDocument();
        // Output is set only when the saved file reopens; if Open returns false, Output keeps its
        // earlier value.
        if (result.Open(tmpOutputFilePath))
        {
            this.SetOutputDocument(result);
        }
    }

    private void simpleInsertingFieldsToWorkbook(Workbook _src, DocumentTemplateField[] _fields)
    {
        foreach (DocumentTemplateField field in _fields)
        {
            // PageNumber is one-based, hence the minus one, while the row and column numbers go
            // unchanged to the zero-based Cells indexer. Example: page 1, row 2, column 1 writes
            // cell B3 of the first sheet.
            Worksheet sheet = _src.Worksheets[field.PageNumber - 1];
            foreach (Cell cell in new[] { sheet.Cells[field.TableRowNumber, field.TableColumnNumber] })
            {
                if (cell.Column == field.TableColumnNumber && cell.Row == field.TableRowNumber)
                {
                    if (cell.IsFormula)
                    {
                        // An exception here stops the whole run, the partly edited copy is
                        // dropped, and this run sets no Output.
                        throw new Exception(String.Format("Cannot inserting the field {0} because this cell is formula.", cell.Name));
                    }
                    if (cell.IsMerged)
                    {
                        throw new Exception(String.Format("Cannot inserting the field {0} because this cell is merged.", cell.Name));
                    }

                    cell.PutValue(String.Format("[[{0}]]", field.Name));
                    break;
                }
            }
        }
    }

    private void deletingFieldsFromWorkbook(Workbook _src, DocumentTemplateField[] _fields)
    {
        foreach (DocumentTemplateField field in _fields)
        {
            Worksheet sheet = _src.Worksheets[field.PageNumber - 1];
            var cells = findCellsContentingField(sheet, field.Name);
            foreach (Cell cell in cells)
            {
                // The whole cell is overwritten with the bare name, so "[[Price]]" becomes
                // "Price", and any other text in that cell is lost.
                cell.PutValue(field.Name);
            }
        }
    }

    private void simpleUpdatingFieldsInWorkbook(Workbook _src, DocumentTemplateField[] _fields)
    {
    }

    private void updatingRadioButtonsInWorkbook(Workbook _src, DocumentTemplateField[] _fields)
    {
    }

    private DocumentTemplateField searchFieldInList(string _name, int _pageNumber, DocumentTemplateField[] _fields)
    {
        DocumentTemplateField temp = new DocumentTemplateField()
        {
            Name = _name,
            PageNumber = _pageNumber
        };
        foreach (var field in _fields)
        {
            if (field.Equals(temp))
            {
                return field;
            }
        }

        return null;
    }

    private IEnumerable<Cell> findCellsContentingField(Worksheet _sheet, string _fieldName)
    {
        List<Cell> foundCells = new List<Cell>();
        foreach (Cell cell in _sheet.Cells)
        {
            string cellContents = cell.Value == null ? string.Empty : cell.Value.ToString();
            string fieldName;
            // Only the first placeholder in a cell is tested, and names compare ignoring case, so
            // "[[price]]" matches the field "Price".
            if (isCellContentsField(cellContents, out fieldName) && fieldName.Equals(_fieldName, StringComparison.OrdinalIgnoreCase))
            {
                foundCells.Add(cell);
            }
        }

        return foundCells;
    }

    private bool isCellContentsField(string _cellContents, out string _fieldName)
    {
        _fieldName = null;
        if (m_cellRgx.IsMatch(_cellContents))
        {
            MatchCollection matches = m_cellRgx.Matches(_cellContents);
            // Returns on the first match, so in "[[A]] [[B]]" only "A" is reported.
            foreach (Match match in matches)
            {
                string name = match.Groups[1].Captures[0].Value;
                _fieldName = name;
                return true;
            }
        }

        return false;
    }
}
