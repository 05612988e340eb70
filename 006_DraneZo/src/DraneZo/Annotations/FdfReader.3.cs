/*
 * Imports an FDF stream into a document in three passes. First, values from the FDF Fields tree
 * are copied into form fields found by dotted name. Next, the same Fields entries and then the
 * Annots entries are added as annotations to the pages they name. Within each AddWidgetAnnotations
 * call, IRT references that point at another entry's NM are relinked to the added object once all
 * of that list's entries exist. Entries without a Subtype or T, or without a Rect, are not added
 * to pages.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Reads data from a FDF document.
    /// </summary>
    public sealed class FdfReader
    {
        /// <summary>
        /// Reads forms data from a FDF document.
        /// </summary>
        /// <param name="stream">A stream containing a FDF document.</param>
        /// <param name="document">A form document.</param>
        public static void ReadAnnotations(Stream stream, Document document)
        {
            var fdfDoc = new FdfDocument(stream);
            var fdfFields = fdfDoc.GetPdfDocument().Outline().GetFdfDictionary().GetFields();
            ReadFdfFields(fdfFields, document.Form);

            // The Fields array is read a second time here, so field entries that carry a Subtype
            // or T and a Rect are added as page annotations in addition to having their values
            // applied.
            var fdfWidgets = fdfDoc.GetPdfDocument().Outline().GetFdfDictionary().GetFields();
            AddWidgetAnnotations(fdfWidgets, document, document.Form);

            var fdfAnnots = fdfDoc.GetPdfDocument().Outline().GetFdfDictionary().GetAnnotations();
            AddWidgetAnnotations(fdfAnnots, document, document.Form);
        }

        /// <summary>
        /// Walks the FDF field tree, looking each entry up by its T name. An entry with Kids is
        /// resolved within the matched field, or skipped when none matched, and its own V is not read.
        /// </summary>
        private static void ReadFdfFields(IItemCollection2 keys, ICollection<WidgetAnnotation> fields)
        {
            foreach (INode2 k in keys)
            {
                var dict = k.ToDictionary();
                string name = dict["T"].ToStringObject().GetUnicodeString();
                DraneZo.Forms.Field field = GetField(fields, name);
                if (dict.ContainsKey("Kids"))
                {
                    if (field != null)
                    {
                        ReadFdfFields(dict["Kids"].ToArray(), field);
                    }
                    continue;
                }

                if (dict.ContainsKey("V"))
                {
                    ReadFdfValue(dict, field);
                }
            }
        }

        /// <summary>
        /// Splits the name at its first dot: "a.b.c" looks for a field matching "a" and then
        /// resolves "b.c" inside it. The first field in the collection that yields a match wins.
        /// Non-field annotations are ignored, and null is returned when nothing matches.
        /// </summary>
        private static DraneZo.Forms.Field GetField(ICollection<WidgetAnnotation> collection, string partialName)
        {
            string soughtName = partialName;
            string partialName2 = string.Empty;
            int i = partialName.IndexOf('.');
            if (i != -1)
            {
                soughtName = partialName.Substring(0, i);
                partialName2 = partialName.Substring(i + 1, partialName.Length - i - 1);
            }

            DraneZo.Forms.Field suitedField = null;
            foreach (Annotation annotation in collection)
            {
                var field = annotation as DraneZo.Forms.Field;
                if (field == null)
                {
                    continue;
                }

                suitedField = GetField(partialName, soughtName, partialName2, field);
                if (suitedField != null)
                {
                    return suitedField;
                }
            }

            return suitedField;
        }

        /// <summary>
        /// Tests one field in three steps, in this order. An exact PartialName match returns the
        /// field itself. A match between the index-stripped name and the first segment either
        /// returns the field or descends with the rest of the name. A name made only of an index,
        /// such as "[0]", is searched through with the whole name.
        /// </summary>
        private static DraneZo.Forms.Field GetField(string partialName, string soughtName, string partialName2, DraneZo.Forms.Field field)
        {
            // A trailing index suffix such as "[0]" is dropped before this name is compared with the first name segment.
            string noVisualName = field.PartialName;
            if (noVisualName.EndsWith("]"))
            {
                //remove indexing 
                int indexStart = noVisualName.LastIndexOf('[');
                // With no '[' present, only the final ']' is removed, so "x]" compares as "x".
                noVisualName = indexStart >= 0 ? noVisualName.Substring(0, indexStart) : noVisualName.Remove(noVisualName.Length - 1, 1);
            }

            if (field.PartialName == partialName)
            {
                return field;
            }

            if (noVisualName == soughtName)
            {
                if (partialName2 != string.Empty)
                {
                    return GetField(field, partialName2);
                }

                return field;
            }

            if (field.PartialName.StartsWith("["))
            {
                //field has no more pecific name than index
                return GetField(field, partialName);
            }

            return null;
        }

        private static void ReadFdfValue(INameValueMap fdfFldDict, DraneZo.Forms.Field field)
        {
            if (!fdfFldDict.ContainsKey("V"))
            {
                return;
            }

            var valueObj = fdfFldDict["V"];
            string value = string.Empty;
            // Names are converted with ToString and strings with GetString; values of any other
            // type are ignored. The value is read before the null check on field, so an unmatched
            // entry is dropped only at that point.
            if (valueObj.IsName())
            {
                value = valueObj.ToName().ToString();
            }
            else if (valueObj.IsString())
            {
                value = valueObj.ToStringObject().GetString();
            }
            else
            {
                return;
            }

            if (field == null)
            {
                return;
            }

            // A checkbox with no child widgets is set by comparing the value with its check value,
            // so any other value unchecks it. Every other field gets the text as its Value.
            if (field is DraneZo.Forms.CheckboxField && field.Count == 0)
            {
                ((DraneZo.Forms.CheckboxField)field).Checked = value == ((DraneZo.Forms.CheckboxField)field).GetCheckValue();
            }
            else
            {
                field.Value = value;
            }
        }

        /// <summary>
        /// The NM-to-annotation map and the list of entries with IRT are local to one call, so
        /// replies are linked only to entries from the same array.
        /// </summary>
        internal static void AddWidgetAnnotations(IItemCollection2 keys, Document document, ICollection<WidgetAnnotation> fields)
        {
            var formAnnots = new List<IFontInfo2>();
            var FormToAnnotMap = new Dictionary<string, IFontInfo2>();
            foreach (INode2 annotIndObj in keys)
            {
                var annotDict = annotIndObj.ToDictionary();
                if (GetNameAnnotationDict(annotDict) == null || !annotDict.ContainsKey("Rect"))
                {
                    continue;
                }

                int pageNum = 1;
                if (annotDict["Page"] != null)
                {
                    // The FDF Page entry is zero-based, so 0 becomes page 1. Entries without Page
                    // also go to page 1.
                    pageNum = annotDict["Page"].ToNumber().ToInt() + 1;
                }

                if (pageNum > document.Pages.Count)
                {
                    //incorrect page number, so skip annotation;
                    continue;
                }

                ReadFdfAnnotation(document, pageNum, annotIndObj, formAnnots, FormToAnnotMap);
            }

            ResolvePopupLinks(formAnnots, FormToAnnotMap);
        }

        /// <summary>
        /// This runs after every entry has been read, so a reply can be linked to a parent that
        /// appears later in the array. An IRT whose string matches no NM keeps its original value.
        /// </summary>
        private static void ResolvePopupLinks(List<IFontInfo2> formAnnots, Dictionary<string, IFontInfo2> formToAnnotMap)
        {
            IFontInfo2 annot;
            string parentRef;
            foreach (IFontInfo2 formAnnot in formAnnots)
            {
                parentRef = formAnnot.ToDictionary()["IRT"].ToStringObject().GetValue();

                if (formToAnnotMap.TryGetValue(parentRef, out annot))
                {
                    formAnnot.ToDictionary().Set("IRT", (INode2)annot);
                }
            }
        }

        private static void ReadFdfAnnotation(Document document,
                                              int pageNum,
                                              INode2 annotIndObj,
                                              List<IFontInfo2> formAnnots,
                                              Dictionary<string, IFontInfo2> FormToAnnotMap)
        {
            Page page = document.Pages[pageNum];
            IFontInfo2 annot = GetRegistry(document, annotIndObj);
            INameValueMap annotDict = annot.ToDictionary();

            // P is repointed to the target page only if the entry already has one; it is not added
            // otherwise.
            if (annotDict.ContainsKey("P"))
            {
                annotDict.Set("P", page.pageObj);
            }

            if (annotDict.ContainsKey("NM"))
            {
                string name = annotDict["NM"].ToStringObject().GetValue();
                // Dictionary.Add throws when a second entry uses an NM already seen in this call.
                FormToAnnotMap.Add(name, annot);
            }

            if (annotDict.ContainsKey("IRT"))
            {
                formAnnots.Add(annot);
            }

            // Pages that have no annotations array get an empty one first, so the Add below always
            // has a list to append to.
            if (page.pageObj.GetAnnotationStorage().GetAnnotations() == null)
            {
                page.pageObj.GetAnnotationStorage().SetAnnotations(new AnnotationsChangedNotice((IDocumentContext)page.pageObj));
            }

            page.pageObj.GetAnnotationStorage().GetAnnotations().Add((INode2)annot);
        }

        /// <summary>
        /// The returned name serves only as a presence test by the caller: entries with neither
        /// Subtype nor T are skipped.
        /// </summary>
        private static string GetNameAnnotationDict(INameValueMap annotDict)
        {
            if (annotDict.ContainsKey("Subtype"))
            {
                return annotDict["Subtype"].ToName().GetValue();
            }

            if (annotDict.ContainsKey("T"))
            {
                return annotDict["T"].ToStringObject().GetUnicodeString();
            }

            return null;
        }

        /// <summary>
        /// The node first passes through the document's annotation history keeper. An indirect
        /// result is used as it is. Otherwise a new annotation object is built from the node within
        /// the document's scope.
        /// </summary>
        private static IFontInfo2 GetRegistry(Document document, INode2 annotIndObj)
        {
            annotIndObj = document.GetAnnotationsHistoryKeeper().LookupAndSynchronize(annotIndObj);
            if (annotIndObj.IsIndirect())
            {
                return annotIndObj.ToIndirectObject();
            }

            IContentBuilder map = document.PdfDocument.Outline().Scope();
            return FontFactory.BuildAnnotation((IDocumentContext)document.PdfDocument.Outline(), map.GetAnnotationsRegistry(), 0, annotIndObj);
        }
    }
}
