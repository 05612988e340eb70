using ZenbeMex;
using ZenbeMex.Fields;

/// <summary>
/// File cleaner helper
/// </summary>
internal sealed class DocumentCleaner
{
    public DocumentCleaner()
    { }

    /// <summary>
    /// Cleans the specified doc.
    /// </summary>
    /// <param name="doc">The doc.</param>
    /// <returns></returns>
    public static Document CleanDocument(Document doc)
    {
        // Cleanup runs first, so RunBookmarker sees a document whose original bookmarks are
        // already cleared.
        PrepareDocument(doc, true);

        doc.Accept(new RunBookmarker());

        return doc;
    }

    /// <summary>
    /// Prepares the specified doc.
    /// </summary>
    /// <param name="doc">The doc.</param>
    /// <param name="isAcceptRevisions">if set to <c>true</c> [is accept revisions].</param>
    public static void PrepareDocument(Document doc, bool isAcceptRevisions)
    {
        //Accept all tracked revisions from this document
        if (isAcceptRevisions)
        {
            // Revisions are accepted before the other passes, so joining and removal work on the
            // final text. Passing false keeps them tracked.
            doc.AcceptAllRevisions();
        }

        //Reformats paragraphs and breaks that have the same formatting into runs
        doc.JoinRunsWithSameFormatting();

        //Remove all external schemas (XML flat-file) from this document
        doc.RemoveExternalSchemaReferences();

        //Remove all macros from this document
        doc.RemoveMacros();

        //Removes all smart tags from this document or node
        doc.RemoveSmartTags();

        //Removes all styles, lists or list styles that are not used in the document. Any built-in styles are not removed
        doc.RemoveUnusedResources();

        //Removes all bookmarks of this document or node
        doc.Range.Bookmarks.Clear();

        //Iterate all form fields in entire document
        foreach (FormField formField in doc.Range.FormFields)
        {
            // Check boxes and drop-downs are kept; every other form field is removed from the
            // document.
            switch (formField.Type)
            {
                case FieldType.FieldFormCheckBox:
                    break;
                case FieldType.FieldFormDropDown:
                    break;
                default:
                    //Remove all form fields that are not check boxes or dropdowns
                    formField.Remove();
                    break;
            }
        }

    }
}
