/*
 * Imports an FDF stream into a document in three passes. First, field values from the FDF's field
 * array are written into the matching form fields by their dotted names. Then the same field array
 * and the FDF's annotation array are each imported as page annotations. ImportAnnotations gathers
 * annotations that reference others by name and resolves the references only after all entries of
 * that array are placed, so a reference may point to an entry that comes later.
 */
namespace DraneZo.Annotations
{
  using DraneZo.Forms;
  using System.Collections.Generic;
  using System.IO;

  public sealed class FdfReader
  {
    public static void ReadAnnotations(Stream stream, Document document)
    {
      FdfDocument descriptionFile = new FdfDocument(stream);
      IItemList3 fields = descriptionFile.GetRoot().GetPages().GetFdf().GetFields();
      Form form1 = document.Form;
      FdfReader.ProcessResult(fields, form1);
      // The field array is read a second time so that field entries carrying annotation data are
      // also placed on pages.
      IItemList3 fieldAnnots = descriptionFile.GetRoot().GetPages().GetFdf().GetFields();
      Document document1 = document;
      Form form2 = document.Form;
      FdfReader.ImportAnnotations(fieldAnnots, document1, form2);
      IItemList3 annots = descriptionFile.GetRoot().GetPages().GetFdf().GetAnnots();
      Document document2 = document;
      Form form3 = document.Form;
      FdfReader.ImportAnnotations(annots, document2, form3);
    }

    /// <summary>
    /// Entries with child fields recurse with the matched field as the collection, and are skipped
    /// when no name matches. Other entries set their value.
    /// </summary>
    private static void ProcessResult(IItemList3 arr, ICollection<WidgetAnnotation> form)
    {
      foreach (IDocumentObject pdfObject in arr)
      {
        INamedObjectCollection pdfAnnotation = pdfObject.GetDictionary();
        // The name is read as text and may be dotted; GetField resolves it one segment at a time.
        string str1 = pdfAnnotation[ResourceStrings.GetString(936799434)].GetAction().GetText();
        DraneZo.Forms.Field field = FdfReader.GetField(form, str1);
        if (pdfAnnotation.ContainsKey(ResourceStrings.GetString(936620824)))
        {
          if (field != null)
            FdfReader.ProcessResult(pdfAnnotation[ResourceStrings.GetString(936620824)].GetLayout(), field);
        }
        else if (pdfAnnotation.ContainsKey(ResourceStrings.GetString(936799450)))
          FdfReader.SetFieldData(pdfAnnotation, field);
      }
    }

    private static DraneZo.Forms.Field GetField(ICollection<WidgetAnnotation> form, string name)
    {
      // Splits at the first dot: "order.items.qty" gives head "order" and rest "items.qty"; a name
      // without a dot keeps an empty rest.
      int length = name.IndexOf('.');
      string name1 = name;
      string str = string.Empty;
      if (length != -1)
      {
        name1 = name.Substring(0, length);
        str = name.Substring(length + 1, name.Length - length - 1);
      }
      DraneZo.Forms.Field field1 = (DraneZo.Forms.Field) null;
      // Fields are tried in collection order and the first match is returned; when none matches,
      // the result is null.
      foreach (WidgetAnnotation widgetAnnotation in (IEnumerable<WidgetAnnotation>) form)
      {
        if (widgetAnnotation is DraneZo.Forms.Field field)
        {
          DraneZo.Forms.Field field2 = FdfReader.MatchField(name, name1, str, field);
          if (field2 != null)
            return field2;
        }
      }
      return field1;
    }

    private static DraneZo.Forms.Field MatchField(
      string query,
      string name,
      string subName,
      DraneZo.Forms.Field field)
    {
      string str1 = field.PartialName;
      // A trailing "[]" is dropped before comparing the head, so "row[]" matches the head "row".
      if (str1.EndsWith("[]"))
        str1 = str1.Remove(str1.Length - 2, 2);
      if (field.PartialName == query)
        return field;
      // On a head match, the rest of the name is searched among that field's children, recursing
      // through GetField and MatchField.
      if (str1 == name)
        return subName != string.Empty ? FdfReader.GetField(field, subName) : field;
      // Fields whose partial name starts with "#subform" are searched with the full query, so such
      // levels can be absent from the FDF name.
      return field.PartialName.StartsWith("#subform") ? FdfReader.GetField(field, query) : (DraneZo.Forms.Field) null;
    }

    private static void SetFieldData(INamedObjectCollection annotation, DraneZo.Forms.Field field)
    {
      if (!annotation.ContainsKey(ResourceStrings.GetString(936799450)))
        return;
      IDocumentObject pdfObject = annotation[ResourceStrings.GetString(936799450)];
      string str;
      // Only the two value forms checked here are read; any other form, or a null field, leaves
      // the field unchanged.
      if (pdfObject.IsDirty())
        str = pdfObject.GetAttributes().ToString();
      else if (pdfObject.IsArray())
        str = pdfObject.GetAction().GetDecodedText();
      else
        return;
      if (field == null)
        return;
      // A checkbox without child widgets is checked only when the value equals its initial value;
      // every other field gets the raw string.
      if (field is CheckboxField && field.Count == 0)
        (field as CheckboxField).Checked = str == (field as CheckboxField).GetInitialValue();
      else
        field.Value = str;
    }

    internal static void ImportAnnotations(
      IItemList3 arr,
      Document document,
      ICollection<WidgetAnnotation> col)
    {
      List<IContentStream2> objList = new List<IContentStream2>();
      Dictionary<string, IContentStream2> refAnnots = new Dictionary<string, IContentStream2>();
      foreach (IDocumentObject pdfObject in arr)
      {
        INamedObjectCollection pdfAnnotation = pdfObject.GetDictionary();
        if (FdfReader.GetSubType(pdfAnnotation) != null && pdfAnnotation.ContainsKey(ResourceStrings.GetString(936627509)))
        {
          // The page entry is zero-based, so 0 becomes page 1; entries without it go to page 1,
          // and pages past the document's count are skipped.
          int num = 1;
          if (pdfAnnotation["Page"] != null)
            num = pdfAnnotation["Page"].GetSource().AsInt32() + 1;
          if (num <= document.Pages.Count)
            FdfReader.HandleAnnotationObject(document, num, pdfObject, objList, refAnnots);
        }
      }
      // References are resolved only after all entries are placed, so targets that appear later in
      // the array are found.
      FdfReader.ProcessReferences(objList, refAnnots);
    }

    private static void ProcessReferences(
      List<IContentStream2> annots,
      Dictionary<string, IContentStream2> refAnnots)
    {
      foreach (IContentStream2 pdfAnnotation in annots)
      {
        string name = pdfAnnotation.GetDictionary()[ResourceStrings.GetString(937216971)].GetAction().GetValue();
        IContentStream2 annotation;
        // A reference whose name was not registered keeps its stored name.
        if (!refAnnots.TryGetValue(name, out annotation))
          continue;
        pdfAnnotation.GetDictionary().Set(ResourceStrings.GetString(937216971), (IDocumentObject) annotation);
      }
    }

    private static void HandleAnnotationObject(
      Document document,
      int pageNumber,
      IDocumentObject annotation,
      List<IContentStream2> annots,
      Dictionary<string, IContentStream2> refAnnots)
    {
      Page page = document.Pages[pageNumber];
      IContentStream2 annotation1 = FdfReader.GetAnnotation(document, annotation);
      INamedObjectCollection dictionary = annotation1.GetDictionary();
      // An existing page entry is repointed to the target page's engine page, since the FDF's own
      // page reference is not valid in this document.
      if (dictionary.ContainsKey(ResourceStrings.GetString(936650958)))
        dictionary.Set(ResourceStrings.GetString(936650958), (IDocumentObject) page.EnginePage);
      if (dictionary.ContainsKey(ResourceStrings.GetString(937214642)))
        refAnnots.Add(dictionary[ResourceStrings.GetString(937214642)].GetAction().GetValue(), annotation1);
      if (dictionary.ContainsKey(ResourceStrings.GetString(937216971)))
        annots.Add(annotation1);
      // The page's annotation array is created on first use, and each imported annotation is
      // appended to it.
      if (page.EnginePage.GetAnnotationHolder().GetAnnots() == null)
        page.EnginePage.GetAnnotationHolder().SetAnnots(new DirectPdfArray((INodeBase) page.EnginePage));
      page.EnginePage.GetAnnotationHolder().GetAnnots().Add((IDocumentObject) annotation1);
    }

    private static string GetSubType(INamedObjectCollection annot)
    {
      // The first key wins when both are present; null means the entry is not treated as an
      // annotation.
      if (annot.ContainsKey(ResourceStrings.GetString(936656685)))
        return annot[ResourceStrings.GetString(936656685)].GetAttributes().GetValue();
      if (annot.ContainsKey(ResourceStrings.GetString(936799434)))
        return annot[ResourceStrings.GetString(936799434)].GetAction().GetText();
      return null;
    }

    private static IContentStream2 GetAnnotation(Document document, IDocumentObject obj)
    {
      obj = document.GetObjectImporter().Import(obj);
      // When the imported object reports IsString, the object from its GetDocument call is used
      // directly; otherwise it is wrapped in a new indirect object.
      if (obj.IsString())
        return obj.GetDocument();
      ITableLayout table = document.EngineDocument.GetPages().GetStyle();
      // The new object takes the table's current row count as its number and generation 0.
      return PdfObjectFactory.CreateIndirectObject((INodeBase) document.EngineDocument.GetPages(), table.GetRowCount(), 0, obj);
    }
  }
}
