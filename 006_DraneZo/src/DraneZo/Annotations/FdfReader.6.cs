/*
 * Imports an FDF stream into a document in three passes. First, field values are copied into
 * matching form fields. Then the FDF's field list, and after it its annotation list, are each
 * copied onto document pages as annotations. Value import walks the FDF field tree alongside the
 * form, matching names through FindField and MatchField and assigning through SetFieldValue.
 * Annotation import copies each entry with CopyAnnotation, attaches it to its page, and collects
 * named annotations and entries that refer to them; ResolveReferences links these once all are
 * added.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Annotations;

public sealed class FdfReader
{
    public static void ReadAnnotations(Stream stream, Document document)
    {
        FdfDocument fdfDocument = new FdfDocument(stream);
        IItemList2 list = fdfDocument.GetFile().GetForms().GetFdfDictionary().GetFieldList();
        Forms.Form value = document.Form;
        ImportFieldValues(list, value);
        IItemList2 list2 = fdfDocument.GetFile().GetForms().GetFdfDictionary().GetFieldList();
        Document document2 = document;
        Forms.Form value2 = document.Form;
        ImportFields(list2, document2, value2);
        IItemList2 list3 = fdfDocument.GetFile().GetForms().GetFdfDictionary().GetAnnotationList();
        Document document3 = document;
        Forms.Form value3 = document.Form;
        ImportFields(list3, document3, value3);
    }

    /// <summary>
    /// An FDF entry with kids recurses into them, searching the matched field next, and is skipped
    /// when no field matched. An entry without kids but with a value goes to SetFieldValue, which
    /// ignores a null field.
    /// </summary>
    private static void ImportFieldValues(IItemList2 fields, ICollection<WidgetAnnotation> widgets)
    {
        foreach (IDocumentNode3 item in fields)
        {
            IPdfDictionary dictionary = item.AsDictionary();
            string text = dictionary[ResourceStrings.GetString(643999219)].AsString().ToUnicodeString();
            Forms.Field field = FindField(widgets, text);
            if (dictionary.ContainsKey(ResourceStrings.GetString(644288246)))
            {
                if (field != null)
                {
                    ImportFieldValues(dictionary[ResourceStrings.GetString(644288246)].AsArray(), field);
                }
            }
            else if (dictionary.ContainsKey(ResourceStrings.GetString(643999203)))
            {
                SetFieldValue(dictionary, field);
            }
        }
    }

    /// <summary>
    /// Splits the name at the first separator into head and tail, with the tail starting one
    /// character past the separator's index; a name without a separator has an empty tail. Returns
    /// the first field that MatchField accepts, or null.
    /// </summary>
    private static Forms.Field FindField(ICollection<WidgetAnnotation> widgets, string name)
    {
        string head = name;
        string tail = string.Empty;
        int num = name.IndexOf(ResourceStrings.GetString(643874021));
        if (num != -1)
        {
            head = name.Substring(0, num);
            tail = name.Substring(num + 1, name.Length - num - 1);
        }
        Forms.Field result = null;
        foreach (WidgetAnnotation item in widgets)
        {
            Forms.Field field = item as Forms.Field;
            if (field != null)
            {
                result = MatchField(name, head, tail, field);
                if (result != null)
                {
                    return result;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Tries these in order. First, the full name equals the partial name. Second, the partial
    /// name, with one trailing suffix character removed, equals the head; then a non-empty tail is
    /// searched for inside that field. Third, a partial name with the given prefix is searched
    /// through using the whole name. Otherwise it returns null.
    /// </summary>
    private static Forms.Field MatchField(string name, string head, string tail, Forms.Field field)
    {
        string text = field.PartialName;
        if (text.EndsWith(ResourceStrings.GetString(643867859)))
        {
            text = text.Remove(text.Length - 1, 1);
        }
        if (field.PartialName == name)
        {
            return field;
        }
        if (text == head)
        {
            if (!(tail == string.Empty))
            {
                return FindField(field, tail);
            }
            return field;
        }
        if (field.PartialName.StartsWith(ResourceStrings.GetString(643867899)))
        {
            return FindField(field, name);
        }
        return null;
    }

    /// <summary>
    /// Accepts a name or a string value and ignores any other kind. A checkbox with no child
    /// widgets is checked only when the text equals its on-state name and cleared otherwise; every
    /// other field gets the text as its value.
    /// </summary>
    private static void SetFieldValue(IPdfDictionary dictionary, Forms.Field field)
    {
        if (!dictionary.ContainsKey(ResourceStrings.GetString(643999203)))
        {
            return;
        }
        IDocumentNode3 node = dictionary[ResourceStrings.GetString(643999203)];
        string text = string.Empty;
        if (node.IsName())
        {
            text = node.AsName().ToString();
        }
        else
        {
            if (!node.IsString())
            {
                return;
            }
            text = node.AsString().GetText();
        }
        if (field == null)
        {
            return;
        }
        if (field is Forms.CheckboxField && field.Count == 0)
        {
            ((Forms.CheckboxField)field).Checked = text == ((Forms.CheckboxField)field).GetOnStateName();
        }
        else
        {
            field.Value = text;
        }
    }

    /// <summary>
    /// Skips entries with no type or without the required key. The page entry is zero-based in the
    /// FDF, so 0 gives page 1, and a null entry keeps page 1; pages past the document's count are
    /// skipped. References are resolved only after the loop, so an entry can point to one that
    /// appears later.
    /// </summary>
    internal static void ImportFields(IItemList2 annotations, Document document, ICollection<WidgetAnnotation> widgets)
    {
        List<ITreeNode2> list = new List<ITreeNode2>();
        Dictionary<string, ITreeNode2> dictionary = new Dictionary<string, ITreeNode2>();
        foreach (IDocumentNode3 item in annotations)
        {
            IPdfDictionary annotation = item.AsDictionary();
            if (GetAnnotationType(annotation) == null || !annotation.ContainsKey(ResourceStrings.GetString(644289801)))
            {
                continue;
            }
            int num = 1;
            if (annotation[ResourceStrings.GetString(644049705)] != null)
            {
                num = annotation[ResourceStrings.GetString(644049705)].AsNumber().ToInt32() + 1;
            }
            if (num <= document.Pages.Count)
            {
                AddAnnotationToPage(document, num, item, list, dictionary);
            }
        }
        ResolveReferences(list, dictionary);
    }

    /// <summary>
    /// Replaces each pending entry's string reference with the node registered under that name; a
    /// name with no match keeps its string.
    /// </summary>
    private static void ResolveReferences(List<ITreeNode2> pending, Dictionary<string, ITreeNode2> named)
    {
        foreach (ITreeNode2 node in pending)
        {
            string text = node.AsDictionary()[ResourceStrings.GetString(644357509)].AsString().GetValue();
            ITreeNode2 value;
            if (named.TryGetValue(text, out value))
            {
                node.AsDictionary().Add(ResourceStrings.GetString(644357509), value);
            }
        }
    }

    /// <summary>
    /// When the copied annotation has a page entry, it is pointed at the target page. Named
    /// annotations are registered with Dictionary.Add, which throws on a duplicate name. The page
    /// gets an annotations array if it has none, and then the node is appended.
    /// </summary>
    private static void AddAnnotationToPage(Document document, int pageNumber, IDocumentNode3 annotation, List<ITreeNode2> pending, Dictionary<string, ITreeNode2> named)
    {
        Page page = document.Pages[pageNumber];
        ITreeNode2 node = CopyAnnotation(document, annotation);
        IPdfDictionary dictionary = node.AsDictionary();
        if (dictionary.ContainsKey(ResourceStrings.GetString(643884569)))
        {
            dictionary.Add(ResourceStrings.GetString(643884569), page.EnginePage);
        }
        if (dictionary.ContainsKey(ResourceStrings.GetString(644359445)))
        {
            string key = dictionary[ResourceStrings.GetString(644359445)].AsString().GetValue();
            named.Add(key, node);
        }
        if (dictionary.ContainsKey(ResourceStrings.GetString(644357509)))
        {
            pending.Add(node);
        }
        if (page.EnginePage.GetPageObject().GetAnnotations() == null)
        {
            page.EnginePage.GetPageObject().SetAnnotations(new PdfArray(page.EnginePage));
        }
        page.EnginePage.GetPageObject().GetAnnotations().Add(node);
    }

    /// <summary>
    /// The type comes from the type name entry, else from the name string entry, else null, which
    /// makes ImportFields skip the entry.
    /// </summary>
    private static string GetAnnotationType(IPdfDictionary dictionary)
    {
        if (dictionary.ContainsKey(ResourceStrings.GetString(643887610)))
        {
            return dictionary[ResourceStrings.GetString(643887610)].AsName().GetValue();
        }
        if (dictionary.ContainsKey(ResourceStrings.GetString(643999219)))
        {
            return dictionary[ResourceStrings.GetString(643999219)].AsString().ToUnicodeString();
        }
        return null;
    }

    /// <summary>
    /// Imports the node into the document. A result that is already indirect is returned as is;
    /// otherwise it is wrapped in a new indirect object with the next object number and generation
    /// 0.
    /// </summary>
    private static ITreeNode2 CopyAnnotation(Document document, IDocumentNode3 annotation)
    {
        annotation = document.GetObjectImporter().Import(annotation);
        if (annotation.IsTreeNode())
        {
            return annotation.AsTreeNode();
        }
        IContentBuilder builder = document.EngineDocument.GetForms().GetBuilder();
        return NativeConverter.CreateIndirectObject(document.EngineDocument.GetForms(), builder.GetNextObjectNumber(), 0, annotation);
    }
}
