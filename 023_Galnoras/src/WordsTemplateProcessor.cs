/*
 * Applies template field changes to a Words document, then saves the edited document to a
 * temporary file in its original load format and reopens it as the output document.
 * ApplyTemplateChanges scans the document into a FieldCatalog and derives two lists: requested
 * fields to insert, and fields already in the document to delete. ApplyBunchChanges takes those
 * lists straight from the field bunch. Both paths end in UpdateReferences, which merges inserts
 * and deletes into one list sorted by position and applies them in that order. Positions are
 * shifted by a running correction that accounts for length changes made by earlier entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenbeMex;
using ZenbeMex.Fields;
using Galnoras.Engine;
using Galnoras.Engine.Documents;
using Galnoras.Common.Extensions;


/// <summary>
/// Implementation of Template inserting to document for words format
/// </summary>
internal sealed partial class WordsTemplateProcessor : TemplateCreatorBase
    {
    public WordsTemplateProcessor(global::Galnoras.Engine.Documents.IDocument document, global::Galnoras.Engine.Documents.DocumentTemplateField[] templateFields)
        : base(document, templateFields)
    {
    }
    public WordsTemplateProcessor(global::Galnoras.Engine.Documents.IDocument document, global::Galnoras.Engine.Documents.DocumentTemplateFieldBunch templateFieldBunch)
        : base(document, templateFieldBunch)
    {
    }
    /// <summary>
    /// Keeps only the requested fields that the catalog filter accepts, with table matching on. Any
    /// text, checkbox or dropdown field in the document that no requested field matches is then
    /// queued for deletion.
    /// </summary>
    public override void ApplyTemplateChanges()
    {
        // The cast throws InvalidCastException if Input is not a WordsDocument.
        Document doc = ((Galnoras.Engine.Documents.WordsDocument)Input).GetDocument();
        DocumentCleaner.CleanDocument(doc);
        FieldCatalog catalog = WordFieldScanner.Scan(doc);
        Galnoras.Engine.Documents.DocumentTemplateField[] insFields = RearrangeFields(catalog, Fields, true);
        Galnoras.Engine.Documents.DocumentTemplateField[] dFields = GetNotSelectedFields(catalog, Fields, true);

        UpdateReferences(doc, insFields, null, dFields);
    }

    public override void ApplyBunchChanges()
    {
        // A missing bunch stops the run before the document is touched. The bunch's Updating array
        // must also be null or empty, because the ordering step rejects updates.
        if (GetFieldBunch() == null)
        {
            throw new Exception("Template for modifying is not specified");
        }

        var doc = ((Galnoras.Engine.Documents.WordsDocument)Input).GetDocument();
        UpdateReferences(doc, GetFieldBunch().Inserting, GetFieldBunch().Updating, GetFieldBunch().Deleting);
    }

    /// <summary>
    /// Inserts and removes the template fields in the document and opens the result as output document.
    /// </summary>
    /// <param name="doc">The document.</param>
    /// <param name="inserting">The inserting.</param>
    /// <param name="updating">The updating.</param>
    /// <param name="deleting">The deleting.</param>
    private void UpdateReferences(Document doc, Galnoras.Engine.Documents.DocumentTemplateField[] inserting, Galnoras.Engine.Documents.DocumentTemplateField[] updating, Galnoras.Engine.Documents.DocumentTemplateField[] deleting)
    {
        // Runs before the temporary path is created and before the document is edited.
        FindDuplicateFieldNames(inserting, updating);

        string tempFilePath = PathExtensions.GetTempFilePath();
        global::Galnoras.Engine.Documents.IDocument outputDocument;

        var orderedFields = GetOrderredWordsFields(inserting, updating, deleting);
        DocumentCleaner.CleanDocument(doc);
        // Entries run in ascending adjusted position. The entry constructor makes IsInserted and
        // IsDeleting opposites, so each entry takes exactly one branch.
        foreach (var wordsField in orderedFields)
        {
            if (wordsField.IsInserted)
            {
                TemplateFieldInserter.ApplyTemplateField(doc, wordsField.Field);
            }
            else if (wordsField.IsDeleting)
            {
                FieldRemover.RemoveField(doc, wordsField.Field);
            }
        }

        {
            // Saving in the format the document was loaded from keeps the output in the same
            // format as the input.
            ZenbeMex.SaveFormat originFormat = ZenbeMex.FileFormatUtil.LoadFormatToSaveFormat(doc.OriginalLoadFormat);
            doc.Save(tempFilePath, originFormat);
            {
                outputDocument = new Galnoras.Engine.Documents.WordsDocument();
                // If Open returns false, SetOutputDocument is not called. Nothing in this method
                // deletes the temporary file.
                if (outputDocument.Open(tempFilePath))
                {
                    SetOutputDocument(outputDocument);
                }
            }
        }
    }

    /// <summary>
    /// Gets the ordered words fields converted from document template fields.
    /// Collection consists of inserting and deleting fields.
    /// </summary>
    /// <param name="inserting">The inserting fields.</param>
    /// <param name="updating">The updating fields.</param>
    /// <param name="deleting">The deleting fields.</param>
    /// <exception cref="System.NotSupportedException">Updating fields are specified</exception>
    private IEnumerable<TemplateFieldEntry> GetOrderredWordsFields(Galnoras.Engine.Documents.DocumentTemplateField[] inserting, Galnoras.Engine.Documents.DocumentTemplateField[] updating, Galnoras.Engine.Documents.DocumentTemplateField[] deleting)
    {
        // Any non-empty updating array throws, while a null or empty one passes. Either inserting
        // or deleting may be null and is then skipped.
        if (updating != null && updating.Length > 0)
        {
            throw new NotSupportedException("Deleting fields is not supported in this method");
        }

        var fields = new List<TemplateFieldEntry>();

        if (inserting != null)
        {
            foreach (var field in inserting)
            {
                var templateField = (Galnoras.Engine.Documents.DocumentTemplateField)field.Clone();
                fields.Add(new TemplateFieldEntry(templateField, true));
            }
        }

        if (deleting != null)
        {
            foreach (var field in deleting)
            {
                var templateField = (Galnoras.Engine.Documents.DocumentTemplateField)field.Clone();
                fields.Add(new TemplateFieldEntry(templateField, false));
            }
        }

        // List.Sort is not stable, so entries sharing a SelectionPosition have no guaranteed
        // relative order.
        fields.Sort(new FieldPositionComparer());

        //set some additional correction
        int correction = 0;
        foreach (TemplateFieldEntry item in fields)
        {
            // The entry is shifted only by what came before it. Its own length change affects only
            // the entries that follow.
            item.Field.SelectionPosition += correction;
            if (!item.IsOpeningMarker)
            {
                bool isCheckBoxField = false;
                int oldValueLength;
                switch (item.Field.FieldTypeEnum)
                {
                    case Galnoras.Engine.Documents.DocumentTemplateFieldType.Combobox:
                        // A combobox takes the length of its first acceptable value and throws if
                        // AcceptableValues is empty.
                        oldValueLength = item.Field.AcceptableValues[0].Length;
                        break;
                    case Galnoras.Engine.Documents.DocumentTemplateFieldType.Checkbox:
                        oldValueLength = 1;
                        isCheckBoxField = true;
                        break;
                    // Any other field type adds no correction and moves to the next entry.
                    default:
                        continue;
                }

                // Example: an inserted combobox with first value "Option1" (7) and SelectionLength
                // 4 gives diff 3, so later entries move by +3. A deleted checkbox with
                // SelectionLength 5 gives diff -4, and subtracting it moves later entries by +4.
                var diff = oldValueLength - item.Field.SelectionLength;
                if (item.IsInserted)
                {
                    correction += diff;
                }
                else if (isCheckBoxField)
                {
                    correction -= diff;
                }
            }
            else
            {
                // An opening-marker entry shifts later entries by 2: forward when inserted, back
                // when deleted.
                if (item.IsInserted)
                {
                    correction += 2;
                }
                else
                {
                    correction -= 2;
                }
            }
        }

        return fields;
    }


    /// <summary>
    /// Rearranges the fields.
    /// </summary>
    /// <param name="catalog">The catalog of the document fields.</param>
    /// <param name="inserting">The inserting fields.</param>
    /// <param name="useTableMatching">if set to <c>true</c> table matching is used.</param>
    private DocumentTemplateField[] RearrangeFields(FieldCatalog catalog, DocumentTemplateField[] inserting, bool useTableMatching)
    {
        // The filter carries the catalog and the table-matching flag into IsMatch. Where keeps the
        // original order of inserting.
        var filter = new FieldFilter();
        filter.context = catalog;
        filter.useTableMatching = useTableMatching;
        return inserting.Where(filter.IsMatch).ToArray();
    }

    /// <summary>
    /// Gets the fields from document which have SelectionPosition not selected yet for template filling.
    /// </summary>
    /// <param name="catalog">The catalog of the document fields.</param>
    /// <param name="selectedFields">The already selected fields.</param>
    /// <param name="match">if set to <c>true</c> fields are compared by the catalog matching; <c>false</c> - by SelectionPosition.</param>
    private Galnoras.Engine.Documents.DocumentTemplateField[] GetNotSelectedFields(FieldCatalog catalog, Galnoras.Engine.Documents.DocumentTemplateField[] selectedFields, bool match)
    {
        // Only text fields, form checkboxes and form dropdowns are considered; every other field
        // type is skipped.
        var list = new List<Galnoras.Engine.Documents.DocumentTemplateField>();
        IList<DocumentField> documentFields = catalog.GetFields();
        foreach (DocumentField documentField in documentFields)
        {
            bool notSelected = true;
            if (!documentField.IsTextField)
            {
                FieldType fieldType = documentField.FieldType;
                if (fieldType != FieldType.FieldFormCheckBox && fieldType != FieldType.FieldFormDropDown)
                {
                    continue;
                }
            }

            // The loop checks every selected field without breaking, so any single match marks the
            // document field as selected. When match is false, fields are compared by exact
            // position equality.
            foreach (Galnoras.Engine.Documents.DocumentTemplateField field in selectedFields)
            {
                if (!match)
                {
                    if (documentField.Position == field.SelectionPosition)
                    {
                        notSelected = false;
                    }
                }
                else if (catalog.Matches(documentField, field))
                {
                    notSelected = false;
                }
            }

            if (notSelected)
            {
                // Builds a fresh template field from the document field's name, catalog type,
                // position, length and table location, so the deletion step can locate it.
                var templateField = new Galnoras.Engine.Documents.DocumentTemplateField();
                templateField.Name = documentField.Name;
                templateField.FieldTypeEnum = catalog.GetFieldType(documentField);
                templateField.SelectionPosition = documentField.Position;
                templateField.SelectionLength = documentField.Length;
                templateField.ParentTable = documentField.ParentTable;
                templateField.IsTableStartField = documentField.IsTableStart;
                templateField.IsTableEndField = documentField.IsTableEnd;
                templateField.TableNumber = documentField.TablePosition.Table;
                templateField.TableRowNumber = documentField.TablePosition.Row;
                templateField.TableCellNumber = documentField.TablePosition.Cell;
                list.Add(templateField);
            }
        }

        Galnoras.Engine.Documents.DocumentTemplateField[] d = list.ToArray();
        return d;
    }

    private sealed partial class FieldFilter
    {
        /// <summary>
        /// The catalog that IsMatch consults when filtering requested fields.
        /// </summary>
        public FieldCatalog context;

        /// <summary>
        /// Set from the caller's useTableMatching argument; ApplyTemplateChanges passes true.
        /// </summary>
        public bool useTableMatching;
    }

    internal sealed partial class TemplateFieldEntry
    {
        /// <summary>
        /// The constructor does not assign this, so it stays false until set. While false, the
        /// ordering step treats the entry by its field type.
        /// </summary>
        private bool m_isOpeningMarker;

        private bool m_isInserted;

        private Galnoras.Engine.Documents.DocumentTemplateField m_field;

        /// <summary>
        /// Passing true marks the entry as an insert, and false marks it as a delete.
        /// </summary>
        public TemplateFieldEntry(Galnoras.Engine.Documents.DocumentTemplateField field, bool isInserting)
        {
            Field = field;
            IsInserted = isInserting;
            IsDeleting = !isInserting;
        }

    }

    internal sealed class FieldPositionComparer : IComparer<TemplateFieldEntry>
    {
        /// <summary>
        /// Orders entries by ascending SelectionPosition; equal positions compare as 0.
        /// </summary>
        public int Compare(TemplateFieldEntry x, TemplateFieldEntry y)
        {
            return x.Field.SelectionPosition.CompareTo(y.Field.SelectionPosition);
        }
    }
}
