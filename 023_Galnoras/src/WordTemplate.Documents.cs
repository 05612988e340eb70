/*
 * Reads Word documents through the ZenbeMex library in two ways: it scans a template for its
 * fields, their positions, page sizes and words, and it fills copies of the template with data.
 * BuildTemplateResult sends the document through Extract_, which cleans it, scans its fields and
 * maps each one through PageLayoutState.CreateField, dropping null results. Perform uses the
 * DataSet path when a DataSet is set and the DataTables path otherwise. Both paths set check box
 * and drop-down form fields directly from the data before the mail merge runs. Both pass their
 * documents to SetSavedDocuments, or an empty array when anything throws.
 */
using System;
using System.Data;
using System.Linq;
using ZenbeMex;
using ZenbeMex.Fields;
using ZenbeMex.BuildingBlocks;
using ZenbeMex.Layout;
using ZenbeMex.MailMerging;
using ZenbeMex.Rendering;
using ZenbeMex.Tables;
using Galnoras.Engine.Documents;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Used to extract information about postition of fields in word document and
/// render mail merged document.
/// </summary>
internal sealed partial class WordsTemplateExtractor : DocumentTemplateBase
{
    /// <summary>
    /// Strips the MERGEFIELD keyword with its trailing spaces and the \* MERGEFORMAT switch with
    /// its leading spaces, so "MERGEFIELD Name \* MERGEFORMAT" becomes "Name".
    /// </summary>
    private static readonly Regex Re = new Regex(@"MERGEFIELD[ ]*|[ ]*\\\* MERGEFORMAT", RegexOptions.Compiled);

    /// <summary>
    /// Each constructor hands the base one kind of data source; Perform later asks GetDataSet first
    /// to decide which one is in use.
    /// </summary>
    public WordsTemplateExtractor(IDocument document, System.IO.Stream[] dictionary)
        : base(document, dictionary)
    {
    }

    public WordsTemplateExtractor(IDocument document, DataSet dataSet)
        : base(document, dataSet)
    {
    }

    public WordsTemplateExtractor(IDocument document, DataTable[] dataTables)
        : base(document, dataTables)
    {
    }

    /// <inheritdoc />
    public override DocumentTemplateResult BuildTemplateResult()
    {
        // On any exception the result carries only an empty Fields array; Pages and Words are not
        // assigned here.
        try
        {
            // Document must be a WordsDocument, or the cast throws into the catch below; true
            // becomes PageLayoutState.FullScan.
            var doc = ((WordsDocument)Document).GetWords();
            return Extract_(doc, true);
        }
        catch (Exception ex)
        {
            var result = new DocumentTemplateResult();
            result.Fields = new DocumentTemplateField[0];
            return result;
        }
    }
    
    /// <summary>
    /// Maps each name to a field that carries only its name, with no type or required flag.
    /// </summary>
    private DocumentTemplateField[] Extract(System.Collections.Generic.IEnumerable<string> bookmarksNames)
    {
        return bookmarksNames.Select(CreateFieldTypesField).ToArray();
    }

    /// <summary>
    /// Maps each name to a required field whose type comes from the name's prefix.
    /// </summary>
    private DocumentTemplateField[] TransformField(System.Collections.Generic.IEnumerable<string> bookmarksNames)
    {
        return bookmarksNames.Select(CreateRequiredTypesField).ToArray();
    }
    
    /// <summary>
    /// Builds the result from the mail-merge field names rather than from a layout scan, using
    /// MailMergeState.CreateField for each name.
    /// </summary>
    private DocumentTemplateResult Extract(ZenbeMex.Document wordDocument, bool createBookmarks)
    {
        var state = new MailMergeState();
        state.Document = wordDocument;
        state.FullScan = createBookmarks;
        state.Builder = new DocumentBuilder(state.Document);

        string[] mergeFieldNames = state.Document.MailMerge.GetFieldNames();

        // Select below is deferred and only runs at ToArray, so Index and the other state must be
        // set before that point.
        state.Index = 1;

        //bookmarks for fields
        IEnumerable<DocumentTemplateField> fieldTypesField =
            mergeFieldNames.Select<string, DocumentTemplateField>(state.CreateField);
        DocumentTemplateField[] fieldsAndBookmarkswithoutType =
            fieldTypesField.Where(IfExists).ToArray();

        var result = new DocumentTemplateResult {Fields = fieldsAndBookmarkswithoutType};
        return result;
    }

    private DocumentTemplateResult Extract_(ZenbeMex.Document wordDocument, bool createBookmarks)
    {
        var state = new PageLayoutState();
        state.Document = wordDocument;
        state.FullScan = createBookmarks;
        state.Owner = this;
        new DocumentBuilder(state.Document);

        state.Document.MailMerge.GetFieldNames();
        // Cleaning comes before the scan, so field positions and texts are taken from the cleaned
        // document.
        DocumentCleaner.CleanDocument(state.Document);

        state.Layout = WordFieldScanner.Scan(state.Document);
        IList<DocumentField> fields = state.Layout.GetFields();
        // Starts empty; the Pages array is read from this dictionary after the fields are
        // processed.
        state.PageSizes = new Dictionary<int, SizeF>();

        state.PageNumber = 1;
        //bookmarks for fields
        IEnumerable<DocumentTemplateField> fieldTypesField =
            fields.Select<DocumentField, DocumentTemplateField>(state.CreateField);
        var result = new DocumentTemplateResult();
        // ToArray forces the deferred CreateField calls here, which must happen before
        // PageSizes.Values is read on the next line.
        result.Fields = fieldTypesField.Where(IsExists).ToArray();
        result.Pages = state.PageSizes.Values.ToArray();
        
        // Each text item from the scan becomes a word with its index and value.
        result.Words = state.Layout.GetTexts().Select(CreateWord).ToArray();
        return result;
    }

    /// <summary>
    /// Places temporary bookmarks at the start and end of a field, measures them through the
    /// layout, and returns the field's box as fractions of its page size. The page number and size
    /// are returned through the out parameters. Example: on a page 612 points wide, a start X of
    /// 306 gives Left 0.5.
    /// </summary>
    private RectangleF GetRightRightEdge(DocumentField documentField, ZenbeMex.Document document, int pageIndex, 
        out int actualPageIndex, out SizeF pageSize)
    {
        var text = documentField.GetText();
        // Only merge fields have their code text reduced to the bare name, which is what
        // MoveToMergeField looks up.
        if (documentField.IsMergeField())
        {
            text = Re.Replace(text, string.Empty);
        }
        var builder = new DocumentBuilder(document);
        Node bookmarkStartNode = null;
        float? width = null;
        // Drop-downs, check boxes and hyperlinks are located through document nodes; every other
        // field type is found by merge field name.
        if (documentField.GetFieldType() == FieldType.FieldFormDropDown || documentField.GetFieldType() == FieldType.FieldFormCheckBox ||
            documentField.GetFieldType() == FieldType.FieldHyperlink)
        {
            bool hyperlink = documentField.GetFieldType() == FieldType.FieldHyperlink;
            NodeCollection childNodes = null;
            // Hyperlinks are matched on their FieldStart result text, and form fields on their
            // name, both case-insensitively.
            if (hyperlink)
            {
                childNodes = document.GetChildNodes(NodeType.FieldStart, true);
            }
            else
            {
                childNodes = document.GetChildNodes(NodeType.FormField, true);
            }
            foreach (Node node in childNodes)
            {
                if (hyperlink)
                {
                    var fs = (FieldStart) node;
                    Field field = fs.GetField();
                    GetNextSibling(node, NodeType.FieldSeparator);
                    Node fe = GetNextSibling(node, NodeType.FieldEnd);

                    var beforeField = GetRectangle(null, pageIndex++, builder, fs);
                    var afterField = GetRectangle(null, pageIndex++, builder, fe);

                    // Width is taken from the horizontal distance between field start and field
                    // end only when both boxes exist and differ.
                    if (!beforeField.IsEmpty && !afterField.IsEmpty && !beforeField.Equals(afterField) &&
                        field.Result.Equals(text, StringComparison.OrdinalIgnoreCase))
                    {
                        width = afterField.Left - beforeField.Left;
                    }
                    // Stops at the first matching node, so later fields with the same text or name
                    // are never chosen.
                    if (field.Result.Equals(text, StringComparison.OrdinalIgnoreCase))
                    {
                        bookmarkStartNode = node;
                        break;
                    }
                }
                else
                {
                    var ff = (FormField) node;
                    if (ff.Name.Equals(text,StringComparison.OrdinalIgnoreCase))
                    {
                        bookmarkStartNode = node;
                        break;
                    }
                }
            }
        }
        // No matching node was found, so the position comes from the merge field with this name.
        if (bookmarkStartNode == null)
        {
            builder.MoveToMergeField(text, false, false);
        }
        else
        {
            builder.MoveTo(bookmarkStartNode);
        }
        // Bookmark names end with pageIndex, so each call uses its own pair of temporary names.
        var bookmarkStartNodeStart = builder.StartBookmark(Consts.TempBookmark + pageIndex);
        builder.EndBookmark(Consts.TempBookmark + pageIndex);

        if (bookmarkStartNode == null)
        {
            builder.MoveToMergeField(text, true, false);
        }
        else
        {
            // Moves to the field's end node, or stays on the start node when no FieldEnd follows
            // among its siblings.
            builder.MoveTo(GetNextSibling(bookmarkStartNode, NodeType.FieldEnd) ?? bookmarkStartNode);
        }

        BookmarkStart bookmarkEndNodeStart = builder.StartBookmark(Consts.TempBookmarkEnd + pageIndex);
        builder.EndBookmark(Consts.TempBookmarkEnd + pageIndex);

        var layoutCollector = new LayoutCollector(document);
        var layoutEnumerator = new LayoutEnumerator(document);

        // LayoutCollector maps each bookmark node to a layout entity, and the enumerator
        // positioned on it gives its rectangle.
        layoutEnumerator.Current = layoutCollector.GetEntity(bookmarkStartNodeStart);
        RectangleF beginRectangle = layoutEnumerator.Rectangle;

        layoutEnumerator.Current = layoutCollector.GetEntity(bookmarkEndNodeStart);
        RectangleF endRectangle = layoutEnumerator.Rectangle;

        // PageIndex is one-based while GetPageInfo takes a zero-based index, hence the minus one;
        // the page is the one holding the end bookmark.
        actualPageIndex = layoutEnumerator.PageIndex;
        var pageInfo = document.GetPageInfo(actualPageIndex - 1);
        bool landscape = pageInfo.Landscape;
        pageSize = new SizeF(pageInfo.WidthInPoints, pageInfo.HeightInPoints);
        // Without a width from the hyperlink case, width is the X distance between the start and
        // end bookmarks.
        if (!width.HasValue)
        {
            width = endRectangle.X - beginRectangle.X;
        }
        // X, width and height are divided by the page size; Y is shifted down one point before
        // dividing, e.g. Y 99 on a 792-point page gives 0.126.
        return new RectangleF(beginRectangle.X / pageSize.Width, (beginRectangle.Y + 1f) / pageSize.Height,
            width.Value / pageSize.Width, beginRectangle.Height / pageSize.Height);
    }

    /// <summary>
    /// Brackets a node or a merge field with temporary bookmarks and returns the start bookmark's
    /// box in page points, not as fractions.
    /// </summary>
    private static RectangleF GetRectangle(string mergeFieldName, int bookmarkId, DocumentBuilder builder, Node fieldStartFieldSeparator)
    {
        if (fieldStartFieldSeparator == null)
        {
            builder.MoveToMergeField(mergeFieldName, false, false);
        }
        else
        {
            builder.MoveTo(fieldStartFieldSeparator);
        }
        
        // The name suffix is the current bookmark count plus one, e.g. 4 bookmarks give names
        // ending in 5, so each call adds new names.
        bookmarkId = builder.Document.Range.Bookmarks.Count + 1;
        BookmarkStart bookmarkStart = builder.StartBookmark(Consts.TempBookmark + bookmarkId);
        builder.EndBookmark(Consts.TempBookmark + bookmarkId);

        if (fieldStartFieldSeparator == null) 
        {
            builder.MoveToMergeField (mergeFieldName, true, false);
        } 
        else 
        {
            builder.MoveTo (fieldStartFieldSeparator);
        }
        BookmarkStart bookmarkEnd = builder.StartBookmark(Consts.TempBookmarkEnd + bookmarkId);
        builder.EndBookmark (Consts.TempBookmarkEnd + bookmarkId);
        
        var layoutCollector = new LayoutCollector(builder.Document);
        var layoutEnumerator = new LayoutEnumerator(builder.Document);
        
        layoutEnumerator.Current = layoutCollector.GetEntity(bookmarkStart);
        RectangleF beginRectangle = layoutEnumerator.Rectangle;

        layoutEnumerator.Current = layoutCollector.GetEntity(bookmarkEnd);
        RectangleF endRectangle = layoutEnumerator.Rectangle;

        var actualPageIndex = layoutEnumerator.PageIndex;
        var pageInfo = builder.Document.GetPageInfo(actualPageIndex - 1);
        bool landscape = pageInfo.Landscape;
        var pageSize = new SizeF(pageInfo.WidthInPoints, pageInfo.HeightInPoints);
        
        return new RectangleF(beginRectangle.X, beginRectangle.Y, beginRectangle.Width, beginRectangle.Height);
    }


    /// <summary>
    /// Checks the given node itself first, then each following sibling on the same level; returns
    /// null if none has the wanted type.
    /// </summary>
    private static Node GetNextSibling(Node node, NodeType nodeType)
    {
        var curNode = node;
        while (curNode != null)
        {
            if (curNode.NodeType == nodeType)
                return curNode;

            curNode = curNode.NextSibling;
        }

        return null;
    }

    
    /// <inheritdoc />
    public override void Perform()
    {
        // A DataSet takes priority; DataTables are used only when no DataSet is set.
        if (GetDataSet() != null)
        {
            ProcessDataSet();
        }
        else
        {
            ProcessDataTables();
        }
    }
    
    /// <summary>
    /// DataSet is not null. Render dataset to document
    /// </summary>
    private void ProcessDataSet()
    {
        // Merges every table into one clone, so this path always saves at most one document.
        try
        {
            WordsDocument document = (WordsDocument)Document;
            List<WordsDocument> documents = new List<WordsDocument>();

            var newDocument = (WordsDocument)document.Clone();
            // Unused regions are removed once all tables have been merged.
            newDocument.GetWords().MailMerge.CleanupOptions = MailMergeCleanupOptions.RemoveUnusedRegions;
            newDocument.GetWords().MailMerge.FieldMergingCallback = new MailMergeFieldCallback();
            
            // Loop through all the tables in the dataset and do the mail merge
            foreach (DataTable table in GetDataSet().Tables)
            {
                // Form fields are set from every row of the table, so with several rows the last
                // row's values remain on each field.
                ProcessTableToDocument(newDocument, table);

                // A table named Repeated, in any letter case, is merged without regions; every
                // other table fills the region that shares its name.
                if (table.TableName.Equals("Repeated", StringComparison.OrdinalIgnoreCase))
                {
                    newDocument.GetWords().MailMerge.Execute(table);
                }
                else
                {
                    newDocument.GetWords().MailMerge.ExecuteWithRegions(table);
                }
            }
            documents.Add(newDocument);

            SetSavedDocuments(documents.ToArray());
        }
        catch (Exception ex)
        {
            // Any failure discards all work and saves an empty array, never a partial result.
            SetSavedDocuments(new IDocument[0]);
        }
    }
    
    /// <summary>
    /// DataTables collection is not empty. Render dataset to documents
    /// </summary>
    private void ProcessDataTables()
    {
        // Only the first table is used, and it produces one clone per row; a table with no rows
        // saves an empty array.
        try
        {
            WordsDocument baseDocument = (WordsDocument)Document;
            List<WordsDocument> documents = new List<WordsDocument>();
            
            DataTable table = GetDataTables()[0];

            foreach (DataRow row in table.Rows)
            {
                var newDocument = (WordsDocument)baseDocument.Clone();
                ProcessDataRowToDocument(newDocument, row);

                newDocument.GetWords().MailMerge.FieldMergingCallback = new MailMergeFieldCallback();
                newDocument.GetWords().MailMerge.CleanupOptions = MailMergeCleanupOptions.RemoveContainingFields;
                // Each clone is merged with its own single row.
                newDocument.GetWords().MailMerge.Execute(row);

                //re-calcualate all fields after mail merge
                newDocument.GetWords().UpdateFields();
                documents.Add(newDocument);
            }

            SetSavedDocuments(documents.ToArray());
        }
        catch (Exception ex)
        {
            SetSavedDocuments(new IDocument[0]);
        }
    }
    
    /// <summary>
    /// Process the data table to the document in the given row context
    /// </summary>
    /// <param name="document">The document to complete</param>
    /// <param name="dataTable">The data table to read</param>
    private void ProcessTableToDocument(WordsDocument document, DataTable dataTable)
    {
        foreach (DataRow dataRow in dataTable.Rows)
        {
            ProcessDataRowToDocument(document, dataRow);
        }
    }

    /// <summary>
    /// Render the data row to the document
    /// </summary>
    /// <param name="document">The document to complete</param>
    /// <param name="dataRow">The data row to read</param>
    private void ProcessDataRowToDocument(WordsDocument document, DataRow dataRow)
    {
        // Form fields are indexed by name; when names repeat, only the first field with that name
        // is kept.
        ZenbeMex.Document words = document.GetWords();
        var formFields = words.Range.FormFields;
        var fieldDictionary = new Dictionary<string, FormField>();

        foreach (FormField field in formFields)
        {
            if (!fieldDictionary.ContainsKey(field.Name))
            {
                fieldDictionary.Add(field.Name, field);
            }
        }
            
        foreach (DataColumn column in dataRow.Table.Columns)
        {
            // Only int and bool columns are used; spaces become underscores to match form field
            // names, e.g. "Is Member" looks up "Is_Member".
            if (column.DataType == typeof(int) || column.DataType == typeof(bool))
            {
                string columnName = column.ColumnName.Replace(' ', '_');
                if (fieldDictionary.ContainsKey(columnName))
                {
                    FormField field = fieldDictionary[columnName];
                    if (field != null)
                    {
                        // Cell values are cast to the field kind: bool for check boxes, int for
                        // drop-down indexes; other field types are left as they are.
                        switch (field.Type)
                        {
                            case FieldType.FieldFormCheckBox:
                                field.Checked = (bool)dataRow[column];
                                break;
                            case FieldType.FieldFormDropDown:
                                field.DropDownSelectedIndex = (int)dataRow[column];
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Create the DocumentTemplateField instance, initialized with the field name
    /// </summary>
    /// <param name="fieldName">The field name</param>
    /// <returns>The DocumentTemplateField instance</returns>
    private static DocumentTemplateField CreateFieldTypesField(string fieldName)
    {
        var field = new DocumentTemplateField();
        field.Name = fieldName;
        return field;
    }

    /// <summary>
    /// Create the required DocumentTemplateField instance, initialized with the field name and type
    /// </summary>
    /// <param name="fieldName">The field name</param>
    /// <returns>The DocumentTemplateField instance</returns>
    private static DocumentTemplateField CreateRequiredTypesField(string fieldName)
    {
        // Names that start with Consts.PicturePrefix become Image fields and all others Text,
        // stored both as an enum value and as its name.
        var field = new DocumentTemplateField();
        field.Name = fieldName;
        field.IsRequired = true;
        DocumentTemplateFieldType fieldType = DocumentTemplateFieldType.Text;
        if (fieldName.StartsWith(Consts.PicturePrefix))
        {
            fieldType = DocumentTemplateFieldType.Image;
        }
        field.FieldTypeEnum = fieldType;
        field.FieldType = fieldType.ToString();
        return field;
    }

    /// <summary>
    /// Drops the null results of MailMergeState.CreateField.
    /// </summary>
    private static bool IfExists(DocumentTemplateField field)
    {
        return field != null;
    }

    /// <summary>
    /// Drops the null results of PageLayoutState.CreateField.
    /// </summary>
    private static bool IsExists(DocumentTemplateField field)
    {
        return field != null;
    }

    /// <summary>
    /// Copies the scanned item's index and value into a result word.
    /// </summary>
    private static DocumentTemplateWord CreateWord(SpacelessTextItem word)
    {
        var result = new DocumentTemplateWord();
        result.Position = word.Index();
        result.Value = word.GetValue();
        return result;
    }

    private sealed partial class PageLayoutState
    {
        /// <summary>
        /// State shared by every PageLayoutState.CreateField call during one Extract_ run;
        /// PageNumber starts at 1.
        /// </summary>
        public FieldCatalog Layout;
        public Dictionary<int, SizeF> PageSizes;
        public int PageNumber;
        public WordsTemplateExtractor Owner;
        public ZenbeMex.Document Document;
        public bool FullScan;
    }

    private sealed partial class MailMergeState
    {
        /// <summary>
        /// State shared by every MailMergeState.CreateField call during one Extract run; Index
        /// starts at 1.
        /// </summary>
        public DocumentBuilder Builder;
        public int Index;
        public ZenbeMex.Document Document;
        public bool FullScan;
    }

    private sealed partial class MailMergeFieldCallback : IFieldMergingCallback
    {
        private DocumentBuilder builder;
    }
}
