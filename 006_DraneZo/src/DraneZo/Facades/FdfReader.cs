/*
 * Imports form data and annotations from an FDF stream into a document. ReadAnnotations parses the
 * stream once and makes three passes over it. The first copies field values into the document's
 * form by matching names recursively. The second adds the FDF field entries as page annotations,
 * and the third does the same for the FDF annotation entries. Within each AttachAnnotations call,
 * imported entries are indexed by a string key and queued by another key, and ResolveParents links
 * them only after every entry of that call has been added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DraneZo.Forms;
using DraneZo.Annotations;

namespace DraneZo.Facades
{
    /// <summary>
    /// This class extracts forms data from Fdf files
    /// </summary>
    public sealed class FdfReader
    {
        /// <summary>
        /// Reads the document from the .Stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public static void ReadAnnotations(Stream stream, Document document)
        {
            var bind = new FdfDocument(stream);

            var annots = bind.GetDocument().GetCatalog().GetFdfDictionary().GetFields();
            Form form = document.Form;
            ImportFields(annots, form);

            // The same field list is fetched again, so each FDF field is handled twice: once for
            // its value and once as a page object.
            var annots_v1 = bind.GetDocument().GetCatalog().GetFdfDictionary().GetFields();
            Document docv1 = document;
            Form formv1 = document.Form;
            AttachAnnotations(annots_v1, docv1, formv1);

            // Each AttachAnnotations call builds its own name map, so string references are
            // resolved only against entries imported in the same call.
            var annots_v2 = bind.GetDocument().GetCatalog().GetFdfDictionary().GetAnnotations();
            Document docv2 = document;
            Form formv2 = document.Form;
            AttachAnnotations(annots_v2, docv2, formv2);
        }

        /// <summary>
        /// Reads each entry's name and finds the matching field among the parent's children. It
        /// recurses into kids only when a match exists, using that field as the new parent
        /// collection. SetFieldValue is still called on a miss and returns early because the field
        /// is null.
        /// </summary>
        private static void ImportFields(IItemList3 fields, ICollection<WidgetAnnotation> parent)
        {
            foreach (PdfObject item in fields)
            {
                var kids = item.AsDictionary();
                string name = kids[StringTable5.Lookup(-844883867)].AsString().GetUnicodeText();
                Field newField = FindField(parent, name);
                if (kids.Contains(StringTable5.Lookup(-845035597))) //kid of this field
                {
                    if (newField != null)
                    {
                        ImportFields(kids[StringTable5.Lookup(-845035597)].AsArray(), newField);
                    }
                }
                if (kids.Contains(StringTable5.Lookup(-844883851)))
                {
                    SetFieldValue(kids, newField);
                }
            }
        }

        /// <summary>
        /// The name is split at the first occurrence of the separator (IndexOf, not LastIndexOf).
        /// For example, head+sep+rest gives actualFullname head and partialName rest, and a name
        /// with no separator leaves partialName empty. The first field in parent order that
        /// MatchField accepts is returned; otherwise the result is null.
        /// </summary>
        private static Field FindField(ICollection<WidgetAnnotation> parent, string name)
        {
            var actualFullname = name;
            var partialName = "" ;
            var lastIndx = name.IndexOf(StringTable5.Lookup(-844757322));
            if (lastIndx != -1)
            {
                actualFullname = name.Substring(0, lastIndx);
                partialName = name.Substring(lastIndx + 1, name.Length - lastIndx - 1);
            }
            Field newField = null;
            foreach (WidgetAnnotation obj in parent)
            {
                Field field = obj as Field;
                if (field != null)
                {
                    newField = MatchField(name, actualFullname, partialName, field);
                    if (newField != null)
                    {
                        return newField;
                    }
                }
            }
            return newField;
        }

        /// <summary>
        /// Tries three rules in order. First, the raw partial name equals the whole name. Second,
        /// the partial name, with its last character removed when it ends with the suffix, equals
        /// the head; the search then descends with the rest, or returns the field if there is no
        /// rest. Third, the partial name starts with the prefix, and its children are searched with
        /// the whole name.
        /// </summary>
        private static Field MatchField(string name, string aname, string pname, Field field)
        {
            var fieldName = field.PartialName;
            if (fieldName.EndsWith(StringTable5.Lookup(-844751177)))
            {
                fieldName = fieldName.Remove(fieldName.Length - 1, 1);
            }
            if (field.PartialName == name)
            {
                return field;
            }
            if (fieldName == aname)
            {
                if (pname != string.Empty)
                {
                    return FindField(field, pname);
                }
                return field;
            }
            if (field.PartialName.StartsWith(StringTable5.Lookup(-844751025)))
            {
                return FindField(field, name);
            }
            return null;
        }

        private static void SetFieldValue(INamedNodeCollection kids, Field field)
        {
            if (!kids.Contains(StringTable5.Lookup(-844883851)))
            {
                return;
            }
            var rObj = kids[StringTable5.Lookup(-844883851)];
            string value = string.Empty;
            // Only name and string values are taken; any other value type leaves the field
            // untouched.
            if (rObj.IsName())
            {
                value = rObj.AsName().ToString();
            }
            else if (rObj.IsString())
            {
                value = rObj.AsString().GetDisplayText();
            }
            else
            {
                return;
            }

            if (field == null)
            {
                return;
            }
            // A checkbox with no child widgets is set by comparing the value with its on-state
            // name; every other field receives the text directly.
            if (field is CheckboxField && field.Count == 0)
            {
                (field as CheckboxField).Checked = ( value == (field as CheckboxField).GetOnStateName());
            }
            else
            {
                field.Value = value;
            }
        }

        internal static void AttachAnnotations(IItemList3 annotations, Document doc, ICollection<WidgetAnnotation> fields)
        {
            var formRefs = new List<IFlowNode>();
            var fieldMap = new Dictionary<string, IFlowNode>();

            foreach (PdfObject grObj in annotations)
            {
                var aDic = grObj.AsDictionary();
                // Entries with no kind or without the required key are skipped.
                if (GetAnnotationKind(aDic) == null || !aDic.Contains(StringTable5.Lookup(-845039016)))
                {
                    continue;
                }
                // The stored page index is zero-based and defaults to the first page. For example,
                // a stored 0 gives page 1, and a stored 4 in a three-page document gives 5, which
                // is skipped.
                int pageNum = 1;
                if (aDic[StringTable5.Lookup(-844767457)] != null)
                {
                    pageNum = aDic[StringTable5.Lookup(-844767457)].AsNumber().GetInt() + 1;
                }
                if (pageNum <= doc.Pages.Count)
                {
                    AddAnnotation(doc, pageNum, grObj, formRefs, fieldMap);
                }
            }
            // Resolution runs after the loop, so an entry may refer to one imported later in the
            // list.
            ResolveParents(formRefs, fieldMap);
        }

        /// <summary>
        /// Replaces each queued entry's string value with the imported object that has that name;
        /// unknown names keep their string.
        /// </summary>
        private static void ResolveParents(List<IFlowNode> formRefs, Dictionary<string, IFlowNode> fieldMap)
        {
            foreach (IFlowNode formRef in formRefs)
            {
                string name = formRef.AsDictionary()[StringTable5.Lookup(-844185754)].AsString().GetValue();
                IFlowNode actualField;
                if (!fieldMap.TryGetValue(name, out actualField))
                {
                    continue;
                }
                formRef.AsDictionary().Set(StringTable5.Lookup(-844185754), (PdfObject)actualField);
            }
        }

        private static void AddAnnotation(Document doc, int pageNum, PdfObject anAnnot, List<IFlowNode> formRefs, Dictionary<string, IFlowNode> fieldMap)
        {
            Page page = doc.Pages[pageNum];
            IFlowNode newAnnot = ImportAnnotation(doc, anAnnot);
            var annotDic = newAnnot.AsDictionary();
            // This entry is rewritten to the target page only when the imported dictionary already
            // has it.
            if (annotDic.Contains(StringTable5.Lookup(-844735391)))
            {
                annotDic.Set(StringTable5.Lookup(-844735391), page.PageObject);
            }
            if (annotDic.Contains(StringTable5.Lookup(-844187939)))
            {
                string name = annotDic[StringTable5.Lookup(-844187939)].AsString().GetValue();
                // Dictionary.Add throws ArgumentException if two entries in one call share a name.
                fieldMap.Add(name, newAnnot);
            }
            if (annotDic.Contains(StringTable5.Lookup(-844185754)))
            {
                formRefs.Add(newAnnot);
            }
            // The page's annotation array is created on first use and then appended to.
            if (page.PageObject.AsPage().GetAnnotations() == null)
            {
                page.PageObject.AsPage().SetAnnotations(new PdfArray2(page.PageObject));
            }
            page.PageObject.AsPage().GetAnnotations().Append((PdfObject)newAnnot);
        }

        /// <summary>
        /// Prefers a name-typed entry, then falls back to the same string key ImportFields uses for
        /// field names; returns null when neither key is present.
        /// </summary>
        private static string GetAnnotationKind(INamedNodeCollection map)
        {
            if (map.Contains(StringTable5.Lookup(-844737472)))
            {
                return map[StringTable5.Lookup(-844737472)].AsName().GetValue();
            }
            if (map.Contains(StringTable5.Lookup(-844883867)))
            {
                return map[StringTable5.Lookup(-844883867)].AsString().GetUnicodeText();
            }
            return null;
        }

        private static IFlowNode ImportAnnotation(Document doc, PdfObject field)
        {
            // The imported object is used as is if it is already a reference; otherwise it is
            // wrapped in a new indirect object so pages and other entries can point to it.
            field = doc.GetResourceOptimizer().Import(field);
            if (field.IsReference())
            {
                return field.AsReference();
            }
            PageTree catalog = doc.coreDocument.GetCatalog().GetStyle();
            return PdfObjectFactory.CreateIndirectObject(doc.coreDocument.GetCatalog(), catalog.GetContext(), 0, field);
        }
    }
}
