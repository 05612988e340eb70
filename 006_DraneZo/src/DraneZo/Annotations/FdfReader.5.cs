using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraneZo.Forms;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Allows to read form data from the FDF file. Does not implement any other features like encoding determination, 
    /// error recovery, etc. yet.
    /// </summary>
    /// <example> 
    /// This example demonstrates how you can use the <see cref="FdfReader"/>.
    /// <code>
    /// //Import Annotation Data from FDF
    /// // Create the Document
    /// var doc = new Document(Path.Combine(RootDir, "Encrypted_ARCFourEncryption_owner.pdf"),
    /// new[] { "abcd", "xyz" });
    /// // We have to pass non-empty password as here we are encrypting with 'abcd' (owner password)
    /// // In reality we can open it with empty password until we encrypt it with any password
    /// var reader = new FdfReader();
    /// // Reading the annotation from using the Stream
    /// reader.ReadAnnotations(new FileStream(Path.Combine(RootDir, "Encrypted_ARCFourEncryption_owner.fdf"),
    /// FileMode.Open, FileAccess.Read), doc);
    /// // Generated a new PDF
    /// doc.Encrypt("u1", "o1", 0, CryptoAlgorithm.ARCFOUR, false);
    /// </code>
    /// 
    /// This example demonstrates how you can use the <see cref="FdfReader"/>
    /// <code>
    /// 	//Importing annotation data from FDF.
    /// 	  // Open document.
    ///      Document doc = new Document(dataDir + "AnnotFGen.pdf");
    ///      // Instantiate FDF reader and open the results of the form submission.
    ///      FdfReader reader = new FdfReader();
    ///      reader.ReadAnnotations(new FileStream(dataDir + "Fgen.fdf", FileMode.Open, FileAccess.Read), doc);
    ///      // Save the update document
    ///      doc.Save(dataDir + "FgenFDF_out.pdf");
    /// </code>
    /// 
    /// This example demonstrates how you can use the <see cref="FdfReader"/>
    /// <code>
    /// // Open document.
    ///     Document document = new Document(dataDir + "FGen.pdf");
    ///     // Instantiate FDF reader and open the results of the form submission.
    ///    FdfReader reader = new FdfReader();
    ///   reader.ReadAnnotations(new FileStream(dataDir + "Fgen.fdf", FileMode.Open, FileAccess.Read), document);
    ///   // Save the update document
    ///   document.Save(dataDir + "FGen_out.pdf");
    /// </code>
    /// 
    /// This example demonstrates how you can use the <see cref="FdfReader"/>
    /// <code>
    /// 	//Importing annotation data from FDF.
    /// 	  // Open document.
    ///      Document doc = new Document(dataDir + "AnnotFGen.pdf");
    ///      // Instantiate FDF reader and open the results of the form submission.
    ///      FdfReader reader = new FdfReader();
    ///      reader.ReadAnnotations(new FileStream(dataDir + "Fgen.fdf", FileMode.Open, FileAccess.Read), doc);
    ///      // Save the update document
    ///      doc.Save(dataDir + "FgenFDF_out.pdf");
    /// </code>
    /// </example>
    public sealed class FdfReader
    {
        /// <summary>
        /// Read annotation from FDF file.
        /// </summary>
        /// <param name="stream">Input stream - FDF file</param>
        /// <param name="document">PDF document</param>
        /// <example>
        /// This example shows how to read from KeyName.fdf to apply dataset to Keyname.pdf
        /// <code source="ExamplesFullSet/2015/CSharp/Annotations/HandlingAnnotation.cs" region="Open_PDF_File" lang="C#" />
        /// </example>
        public static void ReadAnnotations(Stream stream, Document document)
        {
            // Field values are set first, then the field entries are added as widgets, then the
            // annotation entries. Each pass reads its list anew from the FDF dictionary.
            var top = new PdfDocumentReader(stream);
            var annots = top.GetDocument().GetInfo().GetFdfDictionary().GetFields();
            var fields = document.Form;
            HandleAnnotations(annots, fields);
            annots = top.GetDocument().GetInfo().GetFdfDictionary().GetFields();
            ReadAnnotationsIntoPages(annots, document, fields);
            annots = top.GetDocument().GetInfo().GetFdfDictionary().GetAnnots();
            ReadAnnotationsIntoPages(annots, document, fields);
        }
        /// <summary>
        /// Handle annotations
        /// </summary>
        /// <param name="array">Array of annotations from file</param>
        /// <param name="fields">Form of Document</param>
        private static void HandleAnnotations(INodeList array, ICollection<WidgetAnnotation> fields)
        {
            // An entry with children never sets its own value. Its children are matched inside the
            // field found for its name, and are skipped when no field matched.
            foreach (IStyleContext2 obj in array)
            {
                PdfDictionary dict = obj.GetCanvas();
                //get field name
                string name = dict[StringTable.GetString(-293089309)].GetTarget().GetText();
                //get field by name
                DraneZo.Forms.Field field = GetField(fields, name);
                if (dict.ContainsKey(StringTable.GetString(-293442108)))
                {
                    if (field != null)
                        HandleAnnotations(dict[StringTable.GetString(-293442108)].GetArray(), field);
                    continue;
                }
                // Entries without a value key leave the field unchanged.
                if (dict.ContainsKey(StringTable.GetString(-293089293)))
                    //set field value
                    SetFieldValue(dict, field);
            }
        }
        /// <summary>
        /// Get field by name
        /// </summary>
        /// <param name="fields">Form</param>
        /// <param name="name">Full name of field</param>
        /// <returns>PDF field</returns>
        private static DraneZo.Forms.Field GetField(ICollection<WidgetAnnotation> fields, string name)
        {
            // The name is split at the first separator: for x<sep>y<sep>z, first_name is x and
            // last_name is y<sep>z.
            int end = name.IndexOf(StringTable.GetString(-293218563));
            string first_name = name;
            string last_name = string.Empty;
            if (end != -1)
            {
                first_name = name.Substring(0, end);
                last_name = name.Substring(end + 1, name.Length - end - 1);
            }

            DraneZo.Forms.Field field = null;

            // With no collection the result is null, and SetFieldValue then drops the value.
            if (fields == null)
            {
                return field;
            }

            // Items that are not fields are skipped, and the first match in collection order wins.
            foreach (var field_name in fields)
            {
                DraneZo.Forms.Field f = field_name as DraneZo.Forms.Field;

                if (f != null)
                {
                    field = GetField(name, first_name, last_name, f);

                    if (field != null) return field;
                }
            }
            return field; //if field == null, then field in document not found, or annotation not added to field.
        }
        private static DraneZo.Forms.Field GetField(string name, string first_name, string last_name, DraneZo.Forms.Field f)
        {
            string f_name = f.PartialName;

            // A trailing one-character suffix is removed before the comparison with first_name;
            // the exact full-name check still uses the unmodified name.
            if (f_name.EndsWith(StringTable.GetString(-293220669)))
            {
                f_name = f_name.Remove(f_name.Length - 1, 1);
            }
            if (f.PartialName == name)
            {
                return f;
            }
            if (f_name == first_name)
            {
                if (last_name != string.Empty)
                {
                    // Continues the search in this field's children with the rest of the path.
                    return GetField(f, last_name);
                }

                return f;
            }
            // Fields whose name has this prefix are treated as pass-through levels and searched
            // with the full name.
            if (f.PartialName.StartsWith(StringTable.GetString(-293220629)))
            {
                return GetField(f, name);
            }
            return null;
        }
        private static void SetFieldValue(PdfDictionary dictionary, DraneZo.Forms.Field field)
        {
            if (!dictionary.ContainsKey(StringTable.GetString(-293089293)))
            {
                return;
            }

            IStyleContext2 VALUE_OBJ = dictionary[StringTable.GetString(-293089293)];
            string VALUE = string.Empty;

            // Only these two value kinds are read; any other kind returns without touching the
            // field.
            if (VALUE_OBJ.IsVisible())
            {
                VALUE = VALUE_OBJ.GetFont().ToString();
            }
            else if (VALUE_OBJ.IsHidden())
            {
                VALUE = VALUE_OBJ.GetTarget().GetDecodedText();
            }
            else return;
            if (field == null)
            {
                return;
            }
            // A checkbox without child widgets is checked only when the value equals its
            // checked-state name. Every other field gets the raw string.
            if (field is CheckboxField && field.Count == 0)
            {
                ((CheckboxField)field).Checked = VALUE == ((CheckboxField)field).GetCheckedStateName();
            }
            else
            {
                field.Value = VALUE;
            }
        }
        /// <summary>
        /// Handling annotations from file.
        /// </summary>
        /// <param name="collection">Annotation collection</param>
        /// <param name="document">Document</param>
        /// <param name="fields">Form of document</param>
        internal static void ReadAnnotationsIntoPages(INodeList collection, Document document, ICollection<WidgetAnnotation> fields)
        {
            var widgetsCollection = new List<IContentElement>();
            var widgetNamesCollection = new Dictionary<string, IContentElement>();
            foreach (IStyleContext2 item in collection)
            {
                PdfDictionary dictionary = item.GetCanvas();
                // skip annotations that are not widget
                if (GetSubtype(dictionary) == null || !dictionary.ContainsKey(StringTable.GetString(-293443585))) continue;
                // The page entry is a zero-based index: 0 gives page 1. Entries without one go to
                // page 1, and entries past the last page are dropped.
                var widgetPageNumber = 1;
                if (dictionary[StringTable.GetString(-293207389)] != null)
                {
                    widgetPageNumber = dictionary[StringTable.GetString(-293207389)].ToNumber().IntValue() + 1;
                }
                if (widgetPageNumber > document.Pages.Count)
                {
                    continue;
                }

                AddWidgetToPage(document, widgetPageNumber, item, widgetsCollection, widgetNamesCollection);
            }
            // Parents are linked only after every widget is added, so a parent listed after its
            // child is still found.
            LinkWidgetParents(widgetsCollection, widgetNamesCollection);
        }
        private static void LinkWidgetParents(List<IContentElement> widgetsCollection, Dictionary<string, IContentElement> widgetNamesCollection)
        {
            foreach (var item in widgetsCollection) //here we check widgets which have inheritable keys
            {
                // The parent is replaced by a reference only when a widget with that name was
                // collected in this call; otherwise the string stays.
                string parentName = item.GetCanvas()[StringTable.GetString(-292717786)].GetTarget().GetStringValue(); //if widget is a part of terminal field - it has Parent name
                IContentElement parent;
                if (!widgetNamesCollection.TryGetValue(parentName, out parent)) continue;
                item.GetCanvas().AddItem(StringTable.GetString(-292717786), parent); //change Parent from string to reference
            }
        }
        private static void AddWidgetToPage(Document document, int pageNumber, IStyleContext2 obj, List<IContentElement> widgetsCollection, Dictionary<string, IContentElement> widgetNamesCollection)
        {
            Page page = document.Pages[pageNumber];
            var lk = MakeWidget(document, obj);
            PdfDictionary dictionary = lk.GetCanvas();
            //add page to widget
            if (dictionary.ContainsKey(StringTable.GetString(-293237751)))
            {
                // The page entry is overwritten only when the widget already has one.
                dictionary.AddItem(StringTable.GetString(-293237751), page.EnginePage);
            }
            if (dictionary.ContainsKey(StringTable.GetString(-292719978)))
            {
                string nameKey = dictionary[StringTable.GetString(-292719978)].GetTarget().GetStringValue();
                // A second widget with the same name throws ArgumentException from Dictionary.Add.
                widgetNamesCollection.Add(nameKey, lk);
            }
            if (dictionary.ContainsKey(StringTable.GetString(-292717786)))
            {
                widgetsCollection.Add(lk);
            }
            // Pages without an annotation array get a new one before the widget is appended.
            if (page.EnginePage.GetPageObject().GetAnnotations() == null)
            {
                page.EnginePage.GetPageObject().SetAnnotations(new PdfArrayImpl(page.EnginePage));
            }
            page.EnginePage.GetPageObject().GetAnnotations().Add(lk);
        }
        private static string GetSubtype(PdfDictionary d)
        {
            // Returns the type name, or else the name entry's text. Null marks the entry as not a
            // widget.
            if (d.ContainsKey(StringTable.GetString(-293233686))) //this check is based with description of annotation dictionaries(in PDF reference)
            {
                return d[StringTable.GetString(-293233686)].GetFont().GetStringValue();
            }
            if (d.ContainsKey(StringTable.GetString(-293089309)))
            {
                return d[StringTable.GetString(-293089309)].GetTarget().GetText();
            }
            return null;
        }

        private static IContentElement MakeWidget(Document doc, IStyleContext2 obj)
        {
            // When the resolved object reports IsSelected, its value is reused. Otherwise it is
            // wrapped in a new indirect object numbered by the current xref count with generation
            // 0; for a count of 42, the new object is 42 0.
            obj = doc.GetObjectResolver().EnsureReference(obj); //ensures that reference, not actual object goes to constructor
            if (obj.IsSelected())
            {
                return obj.GetValue();
            } //if not annotation object, try to make new annotation

            IElementList xref = doc.EngineDocument.GetInfo().GetXref();
            return PdfObjectFactory.CreateIndirectObject(doc.EngineDocument.GetInfo(), xref.GetCount(), 0, obj);
        }
    }
}
