/*
 * Replaces a span of document text with a template field by visiting a ZenbeMex document.
 * ApplyTemplateField clears existing bookmarks, checks the field type, and passes a new inserter
 * to Document.Accept. As nodes are visited, position adds the spaceless length of target-type
 * fields and the trimmed length of ordinary runs. Once position reaches the field's
 * SelectionPosition, the matching runs are removed and their text is gathered into content, with a
 * bookmark placed around the first of them. When the selection length is covered, the builder
 * moves to that bookmark, inserts a checkbox, a combo box or a field, and stops the visit.
 */
using System;
using System.Linq;

internal sealed class TemplateFieldInserter : Galnoras.Engine.Documents.TemplateCreators.Words.WordProcessorBase
{
    /// <summary>
    /// Incremented for each counted target form field and for each non-empty run that is passed
    /// over; it is appended to the generated bookmark name.
    /// </summary>
    private int fieldsIndex;

    /// <summary>
    /// Running count of characters seen before the current run, compared with SelectionPosition and
    /// SelectionLength.
    /// </summary>
    private int position;

    private readonly string bookmarkName;

    private readonly int selectionPosition;

    private readonly int selectionLength;

    private readonly bool emphasizeWithTag;

    private readonly Galnoras.Engine.Documents.DocumentTemplateField templateField;

    /// <summary>
    /// Set once position reaches the start of the selection, and cleared when a run covers the end
    /// of the selection.
    /// </summary>
    private bool positionReached;

    private bool bookmarkAdded;

    /// <summary>
    /// True between the start and end of a target field, so VisitRun skips result runs that
    /// VisitFieldStart has already counted.
    /// </summary>
    private bool fieldEndReached;

    /// <summary>
    /// Trimmed text of the removed runs, used as the display result of the inserted field.
    /// </summary>
    private string content;

    private TemplateFieldInserter(Galnoras.Engine.Documents.DocumentTemplateField templateField, bool emphasizeWithTag = true)
    {
        this.templateField = templateField;
        // For example a name of " Due Date " becomes "Due_Date".
        this.bookmarkName = templateField.Name.Trim().Replace(' ', '_');
        this.selectionPosition = templateField.SelectionPosition;
        this.selectionLength = templateField.SelectionLength;
        this.emphasizeWithTag = emphasizeWithTag;
    }

    public override ZenbeMex.VisitorAction VisitFormField(ZenbeMex.Fields.FormField formField)
    {
        // targetFieldTypes comes from the base class; the spaceless length used here matches
        // FormFieldItem.Position.
        if (this.targetFieldTypes.Contains(formField.Type))
        {
            string currentValue = formField.Result;
            this.position += currentValue.RemoveAllSpaces().Length;
            this.fieldsIndex++;
        }

        return base.VisitFormField(formField);
    }

    public override ZenbeMex.VisitorAction VisitFieldStart(ZenbeMex.Fields.FieldStart fieldStart)
    {
        if (this.targetFieldTypes.Contains(fieldStart.FieldType))
        {
            this.fieldEndReached = true;
            string currentValue = fieldStart.GetField().Result;
            this.position += currentValue.RemoveAllSpaces().Length;
        }

        return base.VisitFieldStart(fieldStart);
    }

    public override ZenbeMex.VisitorAction VisitFieldEnd(ZenbeMex.Fields.FieldEnd fieldEnd)
    {
        if (this.targetFieldTypes.Contains(fieldEnd.FieldType))
        {
            this.fieldEndReached = false;
        }

        return base.VisitFieldEnd(fieldEnd);
    }

    public override ZenbeMex.VisitorAction VisitRun(ZenbeMex.Run run)
    {
        // Runs inside a target field are skipped because their text was counted when the field
        // started.
        if (this.fieldEndReached)
        {
            return ZenbeMex.VisitorAction.Continue;
        }

        // Trimming means leading and trailing spaces of a run never count toward position.
        var text = run.Text.Trim();
        if (string.IsNullOrEmpty(text))
        {
            // Blank runs inside the selection are removed, and the resolved separator is added to
            // content only if content does not already end with it.
            if (this.bookmarkAdded)
            {
                if (!this.content.EndsWith(StringResolver.DecodeString(-573983810)))
                {
                    this.content = this.content + StringResolver.DecodeString(-573983810);
                }

                if (run.ParentNode != null)
                {
                    run.Remove();
                }
            }

            return ZenbeMex.VisitorAction.Continue;
        }

        // Once reached, positionReached stays set on later runs until the end test below clears
        // it.
        if (this.position >= this.selectionPosition)
        {
            this.positionReached = true;
        }

        if (this.positionReached)
        {
            var doc = (ZenbeMex.Document)run.Document;
            var documentBuilder = new ZenbeMex.DocumentBuilder(doc);
            documentBuilder.MoveTo(run);
            if (!this.bookmarkAdded)
            {
                string generatedName = StringResolver.DecodeString(-573992733) + this.fieldsIndex;
                documentBuilder.CurrentNode.ParentNode.InsertBefore(new ZenbeMex.BookmarkStart(doc, generatedName), documentBuilder.CurrentNode);
                documentBuilder.CurrentNode.ParentNode.InsertAfter(new ZenbeMex.BookmarkEnd(doc, generatedName), documentBuilder.CurrentNode);
                // Stays false unless the selection runs past this run. With position 10,
                // SelectionPosition 10, SelectionLength 8 and text "abc", 18 > 13 gives true, so
                // later runs keep appending to content. With a length of 3, 13 > 13 is false and
                // content is simply this run's text.
                this.bookmarkAdded = this.position >= this.selectionPosition && this.position + this.selectionLength > this.selectionPosition + text.Length;
            }

            if (run.ParentNode != null)
            {
                run.Remove();
            }

            if (this.bookmarkAdded)
            {
                if (content == null)
                {
                    content = text;
                }
                else
                {
                    content = content + text;
                }
            }
            else
            {
                content = text;
            }

            // The test uses the end of this run: once position plus the text length covers
            // SelectionPosition plus SelectionLength, the field is inserted here.
            if (this.position + text.Length >= this.selectionPosition + this.selectionLength)
            {
                this.positionReached = false;
            }

            if (!this.positionReached)
            {
                // Bookmarks[0] is taken to be the bookmark added above, which holds only because
                // ApplyTemplateField cleared all earlier bookmarks.
                var bookmark = documentBuilder.Document.Range.Bookmarks[0];
                documentBuilder.MoveToBookmark(bookmark.Name, false, true);
                string imagePlaceholder = string.Format(StringResolver.DecodeString(-573992716), this.bookmarkName);
                string textPlaceHolder = string.Format(StringResolver.DecodeString(-573992753), this.bookmarkName);
                // With emphasis on, content "Name" becomes «Name»; checkbox and combo box
                // insertions do not use this string.
                var resultString = this.emphasizeWithTag ? '«' + this.content.Trim() + '»' : this.content.Trim();
                switch (this.templateField.FieldTypeEnum)
                {
                    case Galnoras.Engine.Documents.DocumentTemplateFieldType.Checkbox:
                        documentBuilder.InsertCheckBox(this.bookmarkName, false, 0);
                        break;
                    case Galnoras.Engine.Documents.DocumentTemplateFieldType.Combobox:
                        documentBuilder.InsertComboBox(this.bookmarkName, this.templateField.AcceptableValues, 0);
                        break;
                    case Galnoras.Engine.Documents.DocumentTemplateFieldType.Image:
                        documentBuilder.InsertField(imagePlaceholder, resultString);
                        break;
                    case Galnoras.Engine.Documents.DocumentTemplateFieldType.Text:
                        documentBuilder.InsertField(textPlaceHolder, resultString);
                        break;
                    default:
                        throw new System.NotImplementedException(StringResolver.DecodeString(-573992924) + this.templateField.FieldTypeEnum);
                }

                // Stop ends the visit, so each call inserts at most one field.
                return ZenbeMex.VisitorAction.Stop;
            }
        }

        // Runs before the selection, or inside a selection that is not yet complete, advance
        // position by their trimmed length.
        this.position += text.Length;
        this.fieldsIndex++;
        return ZenbeMex.VisitorAction.Continue;
    }

    public static void ApplyTemplateField(ZenbeMex.Document document, Galnoras.Engine.Documents.DocumentTemplateField field)
    {
        if (document.Range.Bookmarks.Count > 0)
        {
            document.Range.Bookmarks.Clear();
        }

        bool supportedType = false;
        switch (field.FieldTypeEnum)
        {
            case Galnoras.Engine.Documents.DocumentTemplateFieldType.Text:
            case Galnoras.Engine.Documents.DocumentTemplateFieldType.Image:
            case Galnoras.Engine.Documents.DocumentTemplateFieldType.Checkbox:
            case Galnoras.Engine.Documents.DocumentTemplateFieldType.Combobox:
                supportedType = true;
                break;

        }

        // Types other than the four that VisitRun handles are rejected before the visit starts, so
        // the document is left unchanged.
        if (!supportedType)
        {
            throw new System.NotSupportedException(string.Format(StringResolver.DecodeString(-573992953), field.FieldTypeEnum));
        }

        // Uses the default emphasizeWithTag of true, so text and image results are wrapped in « ».
        var updater = new TemplateFieldInserter(field);
        document.Accept(updater);
    }
}
