/*
 * Imports FDF data into a document in two passes over the FDF contents. The first pass walks the
 * FDF field tree and assigns values to form fields whose names match the form's field hierarchy.
 * The second pass copies FDF fields and annotations onto pages of the document. While copying,
 * annotations carrying a named key and those referring to a name are collected. Only after every
 * entry is placed are the name references swapped for direct object references, so a reference can
 * point to an entry that appears later in the array.
 */
using System.Collections.Generic;
using System.IO;
using DraneZo.Forms;
namespace DraneZo.Annotations
{
  /// <summary>Allow importing FDF data files to PDF. See FdfReader.ReadAnnotations</summary>
  public sealed class FdfReader
  {
    /// <summary>Reads FDF data and set Field.Widgets Values in PDF document.</summary>
    /// <param name="stream">Input FDF stream.</param>
    /// <param name="document">Pdf document.</param>
    public static void ReadAnnotations(Stream stream, Document document)
    {
      // The FDF root is read three times: once to set values, then twice to copy the field and
      // annotation arrays as page annotations.
      PdfDocumentFile documentFile = new PdfDocumentFile(stream);
      PdfArray fieldValues = documentFile.GetTable().GetRootNode().GetFdf().GetFields();
      DraneZo.Forms.Form form = document.Form;
      FdfReader.ReadFields(fieldValues, (ICollection<WidgetAnnotation>) form);
      PdfArray fields = documentFile.GetTable().GetRootNode().GetFdf().GetFields();
      FdfReader.ImportWidgets(fields, document, (ICollection<WidgetAnnotation>) document.Form);
      PdfArray annotations = documentFile.GetTable().GetRootNode().GetFdf().GetAnnotations();
      FdfReader.ImportWidgets(annotations, document, (ICollection<WidgetAnnotation>) document.Form);
    }

    private static void ReadFields(PdfArray values, ICollection<WidgetAnnotation> fields)
    {
      foreach (IDocumentNode2 item in values)
      {
        IObjectDictionary dictionary = item.GetCollection();
        // The name is read before any lookup, so every entry in the values array must carry it.
        string name = dictionary[StringTable2.GetString2(-1499532387)].AsString().ToUnicodeString();
        DraneZo.Forms.Field field = FdfReader.FindField(fields, name);
        // An entry with this key is a parent: its children are matched only inside the found
        // field, and a parent with no matching field drops its whole subtree.
        if (dictionary.ContainsKey(StringTable2.GetString2(-1499779703)))
        {
          if (field != null)
            FdfReader.ReadFields(dictionary[StringTable2.GetString2(-1499779703)].GetRange(), (ICollection<WidgetAnnotation>) field);
          continue;
        }
        if (dictionary.ContainsKey(StringTable2.GetString2(-1499532403)))
          FdfReader.SetFieldValue(dictionary, field);
      }
    }

    private static DraneZo.Forms.Field FindField(ICollection<WidgetAnnotation> fields, string fullName)
    {
      string partialName = fullName;
      string fieldName = string.Empty;
      // Only the first separator splits the name, and the rest is kept whole for the recursive
      // lookup; the separator is taken as one character long, since the remainder starts at length
      // + 1.
      int length = fullName.IndexOf(StringTable2.GetString2(-1499665088));
      if (length != -1)
      {
        partialName = fullName.Substring(0, length);
        fieldName = fullName.Substring(length + 1, fullName.Length - length - 1);
      }
      DraneZo.Forms.Field field = (DraneZo.Forms.Field) null;
      // Widgets that are not Field instances are skipped, and the first field that matches wins.
      foreach (WidgetAnnotation widget in fields)
      {
        DraneZo.Forms.Field leaf = widget as DraneZo.Forms.Field;
        if (leaf != null)
        {
          field = FdfReader.MatchField(fullName, partialName, fieldName, leaf);
          if (field != null)
            return field;
        }
      }
      return field;
    }

    private static DraneZo.Forms.Field MatchField(
      string fullName,
      string partialName,
      string name,
      DraneZo.Forms.Field field)
    {
      string str1 = field.PartialName;
      // Only a single trailing character is removed before the partial-name comparison.
      if (str1.EndsWith(StringTable2.GetString2(-1499663082)))
        str1 = str1.Remove(str1.Length - 1, 1);
      // An exact match on the untrimmed partial name returns the field before any split-based
      // matching is tried.
      if (field.PartialName == fullName)
        return field;
      if (str1 == partialName)
      {
        // With text left after the separator, the search moves down into this field's children
        // using only that remainder.
        if (name != string.Empty)
          return FdfReader.FindField((ICollection<WidgetAnnotation>) field, name);
        return field;
      }
      // A field with this prefix does not consume a name part, so its children are searched with
      // the whole name.
      if (field.PartialName.StartsWith(StringTable2.GetString2(-1499663042)))
        return FdfReader.FindField((ICollection<WidgetAnnotation>) field, fullName);
      return (DraneZo.Forms.Field) null;
    }

    private static void SetFieldValue(IObjectDictionary dictionary, DraneZo.Forms.Field field)
    {
      if (!dictionary.ContainsKey(StringTable2.GetString2(-1499532403)))
        return;
      IDocumentNode2 valueNode = dictionary[StringTable2.GetString2(-1499532403)];
      string str = string.Empty;
      // Only locked or dirty value nodes are read; any other node leaves the field unchanged.
      if (valueNode.IsLocked())
        str = valueNode.GetChildren2().ToString();
      else if (valueNode.IsDirty())
        str = valueNode.AsString().GetValue();
      else
        return;
      if (field == null)
        return;
      // A checkbox with no child widgets is checked only when the value equals its on-state name,
      // and otherwise it is unchecked.
      if (field is DraneZo.Forms.CheckboxField && field.Count == 0)
      {
        (field as DraneZo.Forms.CheckboxField).Checked = str == (field as DraneZo.Forms.CheckboxField).GetOnStateName();
        return;
      }
      field.Value = str;
    }

    internal static void ImportWidgets(PdfArray fields, Document doc, ICollection<WidgetAnnotation> widgets)
    {
      List<IDrawingContext> destinationList = new List<IDrawingContext>();
      Dictionary<string, IDrawingContext> h_dict = new Dictionary<string, IDrawingContext>();
      foreach (IDocumentNode2 item in fields)
      {
        IObjectDictionary dictionary = item.GetCollection();
        if (FdfReader.GetFieldType(dictionary) != null && dictionary.ContainsKey(StringTable2.GetString2(-1499769950)))
        {
          // The stored page index is zero-based, so one is added; entries without it go to page 1.
          int num = 1;
          if (dictionary[StringTable2.GetString2(-1499515840)] != null)
            num = dictionary[StringTable2.GetString2(-1499515840)].AsNumber().ToInt32() + 1;
          // Entries pointing past the last page are skipped rather than added.
          if (num <= doc.Pages.Count)
            FdfReader.AddAnnotation(doc, num, item, destinationList, h_dict);
        }
      }
      // Linking runs after the loop so that targets added later in the array can still be found.
      FdfReader.LinkDestinations(destinationList, h_dict);
    }

    private static void LinkDestinations(List<IDrawingContext> h_list, Dictionary<string, IDrawingContext> h_dict)
    {
      foreach (IDrawingContext annotation in h_list)
      {
        // The reference is stored as a string at this point and is replaced by the copied object;
        // a name with no target keeps its string.
        string key = annotation.GetCollection()[StringTable2.GetString2(-1500236411)].AsString().GetString();
        IDrawingContext target;
        if (!h_dict.TryGetValue(key, out target))
          continue;
        annotation.GetCollection().SetValue(StringTable2.GetString2(-1500236411), (IDocumentNode2) target);
      }
    }

    private static void AddAnnotation(
      Document doc,
      int page,
      IDocumentNode2 fdfField,
      List<IDrawingContext> h_list,
      Dictionary<string, IDrawingContext> h_dict)
    {
      Page page1 = doc.Pages[page];
      IDrawingContext resultDict = FdfReader.CopyAnnotation(doc, fdfField);
      IObjectDictionary dictionary = resultDict.GetCollection();
      // The page entry of the copy is pointed at the target page of this document, replacing
      // whatever page the FDF named.
      if (dictionary.ContainsKey(StringTable2.GetString2(-1499678746)))
        dictionary.SetValue(StringTable2.GetString2(-1499678746), (IDocumentNode2) page1.EnginePage);
      if (dictionary.ContainsKey(StringTable2.GetString2(-1500234027)))
      {
        string value = dictionary[StringTable2.GetString2(-1500234027)].AsString().GetString();
        // Dictionary.Add throws if two copied annotations carry the same name.
        h_dict.Add(value, resultDict);
      }
      if (dictionary.ContainsKey(StringTable2.GetString2(-1500236411)))
        h_list.Add(resultDict);
      // The page's annotations array is created on first use before the copy is appended.
      if (page1.EnginePage.GetPageEntries().GetAnnotations() == null)
        page1.EnginePage.GetPageEntries().SetAnnotations(new AnnotationReference((IDocumentNode) page1.EnginePage));
      page1.EnginePage.GetPageEntries().GetAnnotations().Add((IDocumentNode2) resultDict);
    }

    private static string GetFieldType(IObjectDictionary dict)
    {
      // The type entry takes precedence over the name as the non-null result that ImportWidgets
      // requires.
      if (dict.ContainsKey(StringTable2.GetString2(-1499676679)))
        return dict[StringTable2.GetString2(-1499676679)].GetChildren2().GetString();
      if (dict.ContainsKey(StringTable2.GetString2(-1499532387)))
        return dict[StringTable2.GetString2(-1499532387)].AsString().ToUnicodeString();
      return (string) null;
    }

    private static IDrawingContext CopyAnnotation(Document doc, IDocumentNode2 obj)
    {
      obj = doc.GetObjectImporter().Import(obj);
      // An imported indirect object is reused as is; a direct one gets a new object number with
      // generation 0.
      if (obj.IsIndirect())
        return obj.GetOwnerStyle();
      IContentBuilder builder = doc.EngineDocument.GetRootNode().GetParent();
      return PdfObjectFactory.CreateIndirect((IDocumentNode) doc.EngineDocument.GetRootNode(), builder.GetNextObjectNumber(), 0, obj);
    }
  }
}
