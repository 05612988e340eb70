/*
 * Imports form data from an FDF stream into a Document. The public entry parses the stream and
 * reads one array of FDF entries. Each entry is matched by its dotted title to a field of
 * document.Form, and its value is written to that field. That array and a second one are then
 * passed to ImportAnnotations, which copies each qualifying entry onto the page given by its
 * stored zero-based index. Cross-references between imported annotations are resolved only after a
 * whole array has been copied, using ids collected while copying.
 */
namespace DraneZo
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Annotations;

    /// <summary>
    /// Provides basic tools for importing form data from FDF files to PDF forms.
    /// </summary>
    public sealed class FdfReader
    {
        /// <summary>
        /// Reads the annotations.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="document">The document.</param>
        public static void ReadAnnotations(Stream stream, Document document)
        {
            // read FDF file content
            FdfDocument fdfDocument = new FdfDocument(stream);

            IPdfArray dictionaryObjects = fdfDocument.__n4f51b3e3d4108f2bef24083d().GetPages().bgwx().dckl();

            // process all annotations and link them with the existing form fields
            ReadAnnotations(dictionaryObjects, document.Form);

            // The array is fetched again from the FDF document instead of reusing the one the
            // value pass walked.
            dictionaryObjects = fdfDocument.__n4f51b3e3d4108f2bef24083d().GetPages().bgwx().dckl();

            ImportAnnotations(dictionaryObjects, document, document.Form);

            dictionaryObjects = fdfDocument.__n4f51b3e3d4108f2bef24083d().GetPages().bgwx().dckm();

            ImportAnnotations(dictionaryObjects, document, document.Form);
        }

        /// <summary>
        /// Walks the entries recursively. An entry with a kids key is not given a value itself;
        /// instead its kids are matched against the children of the field found for its title. Kids
        /// of an entry whose title matches no field are skipped entirely.
        /// </summary>
        private static void ReadAnnotations(IPdfArray annotations, System.Collections.Generic.ICollection<WidgetAnnotation> formFields)
        {
            foreach (IDocumentNode annotationNode in annotations)
            {
                INamedNodeCollection annotationDict = annotationNode.GetOwner2();

                string title = annotationDict[StringTable.bcuv(516134088)].__n7601832ecaa4c57ffc60a7ae().__nca1989a9802e67a4f488277c();

                Forms.Field field = FindAcroField(formFields, title);

                // if annotation has kid widget annotation, process them
                if (annotationDict.Contains(StringTable.bcuv(516312494)))
                {
                    if (field != null)
                    {
                        // The found field is passed as the collection to search, so kid titles are
                        // resolved relative to that field.
                        ReadAnnotations(annotationDict[StringTable.bcuv(516312494)].GetMetadata(), field);
                    }
                    continue;
                }

                // the value of annotation
                if (annotationDict.Contains(StringTable.bcuv(516134104)))
                {
                    // LoadValue does nothing when field is null, so unmatched titles are read but
                    // discarded.
                    LoadValue(annotationDict, field);
                }
            }
        }

        /// <summary>
        /// Splits the title at the first occurrence of the separator string into a head and the
        /// remainder. For example, a 5-character title with the separator at index 1 gives name =
        /// the first character and child = the last 3 characters, since 5 - 1 - 1 = 3. Without a
        /// separator, name is the whole title and child stays empty.
        /// </summary>
        private static Forms.Field FindAcroField(ICollection<WidgetAnnotation> formFields,
                                                 string title)
        {
            string name = title;
            string child = string.Empty;

            int dotIndex = title.IndexOf(StringTable.bcuv(516001238));
            if (dotIndex != -1)
            {
                name = title.Substring(0, dotIndex);
                child = title.Substring(dotIndex + 1, title.Length - dotIndex - 1);
            }

            // The first top-level Field that the four-argument overload accepts wins. The result
            // is null if none matches, including when the collection is empty.
            Forms.Field field = null;
            foreach (WidgetAnnotation annotation in formFields)
            {
                if (annotation is Forms.Field)
                {
                    field = FindAcroField(title, name, child, annotation as Forms.Field);
                    if (field != null)
                    {
                        return field;
                    }
                }
            }

            return field;
        }

        /// <summary>
        /// Checks in order: the unmodified PartialName equal to the whole title; then PartialName,
        /// with its last character dropped when it ends with the suffix string, equal to the head
        /// part, descending into the field when a child part remains; then, for fields whose
        /// PartialName has the prefix string, a search within the field using the whole title.
        /// </summary>
        private static Forms.Field FindAcroField(string title, string name, string child, Forms.Field field)
        {
            string partialName = field.PartialName;
            if (partialName.EndsWith(StringTable.bcuv(516003304)))
            {
                partialName = partialName.Remove(partialName.Length - 1, 1);
            }

            if (field.PartialName == title)
            {
                return field;
            }
            else if (partialName == name)
            {
                if (child != string.Empty)
                {
                    return FindAcroField(field, child);
                }
                else
                {
                    return field;
                }
            }
            else if (field.PartialName.StartsWith(StringTable.bcuv(516003264)))
            {
                return FindAcroField(field, title);
            }

            return null;
        }

        /// <summary>
        /// Only two kinds of value node are used: the first branch takes the node's name text, and
        /// the second takes its string text. Any other kind leaves the field untouched.
        /// </summary>
        private static void LoadValue(INamedNodeCollection annotationDict, Forms.Field anField)
        {
            if (!annotationDict.Contains(StringTable.bcuv(516134104)))
            {
                return;
            }

            IDocumentNode valueObject = annotationDict[StringTable.bcuv(516134104)];

            string value = string.Empty;

            if (valueObject.IsHidden())
            {
                value = valueObject.GetNamedItem().ToString();
            }
            else if (valueObject.__n20a834d76e90ac865bfab932())
            {
                value = valueObject.__n7601832ecaa4c57ffc60a7ae().__n8b14022015b427d1ce141dbb();
            }
            else
            {
                return;
            }

            if (anField == null)
            {
                return;
            }

            // A checkbox with no kids is set checked only when the value equals the string
            // returned by hfaw(); any other value unchecks it.
            if (anField is Forms.CheckboxField && anField.Count == 0)
            {
                (anField as Forms.CheckboxField).Checked = (value == (anField as Forms.CheckboxField).hfaw());
            }
            else
            {
                anField.Value = value;
            }
        }

        /// <summary>
        /// Only entries that have a subtype and contain the required key are imported. The page
        /// number is the stored zero-based index plus one; for example, a stored 0 targets page 1.
        /// When that key is absent the number defaults to 1. Entries whose page number exceeds
        /// document.Pages.Count are dropped.
        /// </summary>
        internal static void ImportAnnotations(IPdfArray widgets, Document document, ICollection<WidgetAnnotation> formFields)
        {
            List<IGraphicsNode> annotPostList = new List<IGraphicsNode>();
            Dictionary<string, IGraphicsNode> annotPostDict = new Dictionary<string, IGraphicsNode>();
            foreach (IDocumentNode widget in widgets)
            {
                INamedNodeCollection pandWidget = widget.GetOwner2();
                if ((GetSubtype(pandWidget) != null) && pandWidget.Contains(StringTable.bcuv(516305811)))
                {
                    int pNumber = 1;
                    if (pandWidget[StringTable.bcuv(516051971)] != null)
                    {
                        pNumber = pandWidget[StringTable.bcuv(516051971)].__ne0ed6a0e31708bedd3f22f73().ReadInt() + 1;
                    }

                    if (pNumber <= document.Pages.Count)
                    {
                        AddAnnotationToPage(document, pNumber, widget, annotPostList, annotPostDict);
                    }
                }
            }

            // Runs after the loop so that an annotation can refer to one that appears later in the
            // array.
            SetAnnotPostAction(annotPostList, annotPostDict);
        }

        /// <summary>
        /// For each queued annotation, the id text stored under the reference key is looked up
        /// among the registered ids. When found, the entry is replaced by the imported annotation
        /// object; unresolved ids stay as they were.
        /// </summary>
        private static void SetAnnotPostAction(List<IGraphicsNode> annotPostList, Dictionary<string, IGraphicsNode> annotPostDict)
        {
            foreach (IGraphicsNode postAnnot in annotPostList)
            {
                string id = postAnnot.GetOwner2()[StringTable.bcuv(516502855)].__n7601832ecaa4c57ffc60a7ae().GetNext();
                IGraphicsNode findAnnot;
                if (annotPostDict.TryGetValue(id, out findAnnot))
                {
                    postAnnot.GetOwner2().Set(StringTable.bcuv(516502855), (IDocumentNode)findAnnot);
                }
            }
        }

        /// <summary>
        /// Builds the annotation and points its page key, if present, at the target page node. It
        /// registers the annotation's id and queues it when it refers to another annotation, then
        /// appends it to the page's annotation array.
        /// </summary>
        private static void AddAnnotationToPage(Document document, int pageNumber, IDocumentNode widget,
            List<IGraphicsNode> annotPostList, Dictionary<string, IGraphicsNode> annotPostDict)
        {
            Page page = document.Pages[pageNumber];
            IGraphicsNode annotation = CreateWidget(document, widget);
            INamedNodeCollection annotationDict = annotation.GetOwner2();
            if (annotationDict.Contains(StringTable.bcuv(516020002)))
            {
                annotationDict.Set(StringTable.bcuv(516020002), (IDocumentNode)page.hhjn);
            }

            if (annotationDict.Contains(StringTable.bcuv(516505342)))
            {
                string id = annotationDict[StringTable.bcuv(516505342)].__n7601832ecaa4c57ffc60a7ae().GetNext();
                // Dictionary.Add throws on a duplicate key, so two imported annotations with the
                // same id abort the import.
                annotPostDict.Add(id, annotation);
            }

            if (annotationDict.Contains(StringTable.bcuv(516502855)))
            {
                annotPostList.Add(annotation);
            }

            if (page.hhjn.__ne8c2fbaffcc3ce4989dce0a5().__n182869ff8b03a0590e3f6dfc() != null)
            {
                page.hhjn.__ne8c2fbaffcc3ce4989dce0a5().__n182869ff8b03a0590e3f6dfc().Put((IDocumentNode)annotation);
            }
            else
            {
                // The page has no annotation array yet, so an empty one is attached first and then
                // filled.
                page.hhjn.__ne8c2fbaffcc3ce4989dce0a5().__nfe51e570be3d952560bdfc0e(new PdfArray((INodeBase)page.hhjn));
                page.hhjn.__ne8c2fbaffcc3ce4989dce0a5().__n182869ff8b03a0590e3f6dfc().Put((IDocumentNode)annotation);
            }
        }

        /// <summary>
        /// The result is the name under the first key, otherwise the string under the second key,
        /// otherwise null. A null result makes ImportAnnotations skip the entry.
        /// </summary>
        private static string GetSubtype(INamedNodeCollection pDict)
        {
            if (pDict.Contains(StringTable.bcuv(516014273)))
            {
                return pDict[StringTable.bcuv(516014273)].GetNamedItem().GetNext();
            }
            else if (pDict.Contains(StringTable.bcuv(516134088)))
            {
                return pDict[StringTable.bcuv(516134088)].__n7601832ecaa4c57ffc60a7ae().__nca1989a9802e67a4f488277c();
            }
            return null;
        }

        /// <summary>
        /// The node is first passed through the document's dtsj. If the result reports IsDefault,
        /// its attribute set is used directly; otherwise a new node is built by FontLoader.aprb
        /// from the page tree and the count its GetStyle() reports.
        /// </summary>
        private static IGraphicsNode CreateWidget(Document document, IDocumentNode annotRef)
        {
            annotRef = document.hdav().dtsj(annotRef);
            if (annotRef.IsDefault())
            {
                return annotRef.GetAttributeSet();
            }

            IPageContent pages = document.hcwg.GetPages().GetStyle();
            return FontLoader.aprb((INodeBase)document.hcwg.GetPages(), pages.GetCount(), 0, annotRef);
        }
    }
}
