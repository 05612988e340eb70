/*
 * Reads and writes the metadata and comments of Word-family documents through the ZenbeMex
 * document model. InitInitialization checks the stream and records its load format in HelperClass.
 * The operations then rewind the stream and call LoadDocument, which parses a new
 * ZenbeMex.Document only when none is cached or documentChanged is set. Writes edit the loaded
 * document, and SaveDocument re-serializes it through a temporary file into a new stream;
 * documentChanged is then set so the next read reloads and the base class rebuilds its cached
 * DocMetadata. When GetDocument() returns false, the writes and comment reads do nothing and
 * property reads stop after MaxMetadataProperties entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.MetadataProperties;
using GalnoRas.Metadata.Standards.Doc;

namespace GalnoRas.Metadata.Formats.Document
{
    public sealed partial class DocFormat : DocumentFormat<DocMetadata, DocMetadataProperty>
    {
        /// <summary>
        /// Created by InitInitialization; LoadDocument and SaveDocument read the detected format
        /// from it, so InitInitialization has to run before either of them.
        /// </summary>
        private HelperClass helper;
        /// <summary>
        /// Cached parsed document; null until the first LoadDocument and reset to null by
        /// SetInitialization.
        /// </summary>
        private ZenbeMex.Document document;

        internal sealed partial class HelperClass
        {
            private ZenbeMex.LoadFormat loadFormat;
        }

        public override DocumentType Type
        {
            get { return DocumentType.Doc; }
        }

        public override DocMetadata DocumentProperties
        {
            get { return base.DocumentProperties; }
        }

        internal override bool InitInitialization()
        {
            {
                // An empty stream is rejected before format recognition is attempted.
                if (this.stream.Length == 0)
                    throw new InvalidFormatException("Unable to detect stream length.");
                DataRecognizer recognizer = new DataRecognizer();
                if (!recognizer.Recognize(this.stream))
                    throw new InvalidFormatException("Unable to detect stream format.");
                this.helper = new HelperClass();
                this.helper.SetLoadFormat(recognizer.GetLoadFormat());
                // Only these six Word formats are accepted; any other recognized format returns
                // false instead of throwing.
                switch (this.helper.GetLoadFormat())
                {
                    case ZenbeMex.LoadFormat.Doc:
                    case ZenbeMex.LoadFormat.Dot:
                    case ZenbeMex.LoadFormat.DocPreWord60:
                    case ZenbeMex.LoadFormat.Docx:
                    case ZenbeMex.LoadFormat.Docm:
                    case ZenbeMex.LoadFormat.Dotx:
                        return true;
                    default:
                        {
                            return false;
                        }
                }
            }
        }

        internal override void SetInitialization()
        {
            // Dropping the cached document forces the next LoadDocument to parse the stream again.
            this.document = null;
        }

        public override void CleanMetadata()
        {
            if (this.GetDocument() == false)
                return;
            //Reload in case settings changed
            this.stream.Seek(0, SeekOrigin.Begin);
            this.LoadDocument();
            // Both property collections are emptied and the comments removed, and then all of it
            // is written back as a new stream in a single save.
            this.document.BuiltInDocumentProperties.Clear();
            this.document.CustomDocumentProperties.Clear();
            this.RemoveComments();
            this.SaveDocument(this.document);
            // Setting the flag makes the next LoadDocument reparse the saved stream and makes the
            // base class's DocumentProperties rebuild its cache.
            this.documentChanged = true;
        }

        public override Metadata[] GetMetadata()
        {
            // Builds fresh metadata from the document instead of returning the cached
            // DocumentProperties.
            return new Metadata[] { this.GetDocumentProperties() };
        }

        public DocComment[] ExtractComments()
        {
            // A null author makes GetComments return every comment.
            return GetComments((string)null);
        }

        public DocComment[] ExtractComments(string author)
        {
            // An empty author is rejected here because GetComments would treat it as matching all
            // authors.
            if (String.IsNullOrEmpty(author))
                throw new ArgumentNullException("author");
            return GetComments((string)author);
        }

        public void ClearComments()
        {
            if (this.GetDocument() == false)
                return;
            // RemoveComments loads the document itself, and the rewind makes any reload start from
            // the beginning of the stream.
            this.stream.Seek(0, SeekOrigin.Begin);
            this.RemoveComments();
            this.SaveDocument(this.document);
            this.documentChanged = true;
        }

        public int GetWordsCount()
        {
            try
            {
                this.stream.Seek(0, SeekOrigin.Begin);
                this.LoadDocument();
                // The count is recalculated before it is read from the built-in properties, so it
                // reflects the current content rather than the stored figure.
                this.document.UpdateWordCount();
                ZenbeMex.Properties.BuiltInDocumentProperties props = this.document.BuiltInDocumentProperties;
                return props.Words;
            }
            catch (Exception ex)
            {
                // Any failure, loading included, surfaces as a GalnoRasException without the
                // original exception.
                Debug.IgnoreException(ex);
                throw new GalnoRasException("Cannot get word count.");
            }
        }

        public int GetPagesCount()
        {
            try
            {
                this.stream.Seek(0, SeekOrigin.Begin);
                this.LoadDocument();
                // UpdatePageLayout runs before Pages is read, so the page count comes from a
                // freshly built layout.
                this.document.UpdatePageLayout();
                ZenbeMex.Properties.BuiltInDocumentProperties props = this.document.BuiltInDocumentProperties;
                return props.Pages;
            }
            catch (Exception ex)
            {
                Debug.IgnoreException(ex);
                throw new GalnoRasException("Cannot get pages count.");
            }
        }

        /// <summary>Document Properties</summary>
        internal override DocMetadata GetDocumentProperties()
        {
            this.stream.Seek(0, SeekOrigin.Begin);
            this.LoadDocument();
            ZenbeMex.Properties.BuiltInDocumentProperties bprops = this.document.BuiltInDocumentProperties;
            ZenbeMex.Properties.CustomDocumentProperties cprops = this.document.CustomDocumentProperties;
            DocMetadata metadata = new DocMetadata();
            // Every non-indexed public property of the built-in collection is read once and the
            // result discarded; exceptions from any getter are swallowed so one failing getter
            // does not abort the read.
            foreach (var property in bprops.GetType().GetProperties())
            {
                System.Reflection.ParameterInfo[] parameters = property.GetIndexParameters();
                if (parameters.Length == 0)
                {
                    try
                    {
                        property.GetValue(bprops, null);
                    }
                    catch
                    {
                    }
                }
            }
            // itemIndex counts entries across both loops but caps the output only when
            // GetDocument() is false. With MaxMetadataProperties at 5 and three built-ins, the
            // first loop ends at 3 and the custom loop takes entries until the count reaches 5, so
            // at most two custom ones. With seven built-ins, the first loop breaks at 5 and the
            // custom loop stops at once.
            int itemIndex = 0;
            foreach (ZenbeMex.Properties.DocumentProperty bprop in bprops)
            {
                // Built-ins are added with the built-in flag set; Set throws GalnoRasException if
                // a name repeats case-insensitively.
                metadata.Set(bprop.Name, bprop.Value, true);
                if (!this.GetDocument())
                {
                    if (++itemIndex >= MaxMetadataProperties)
                        break;
                }
            }
            foreach (ZenbeMex.Properties.DocumentProperty cprop in cprops)
            {
                if (!this.GetDocument() && itemIndex >= MaxMetadataProperties)
                    break;
                // Custom properties with a null value are skipped but still counted in itemIndex.
                // A custom name that clashes case-insensitively with one already added is logged
                // and dropped rather than thrown on.
                if (cprop.Value != null)
                {
                    if (!metadata.ContainsKey(cprop.Name))
                        metadata.Set(cprop.Name, cprop.Value, false);
                    else
                        Debug.DebugMessage("Duplicate key " + cprop.Name);
                }
                itemIndex++;
            }
            if (this.GetDocument())
            {
                // Comments are attached only when GetDocument() is true.
                metadata.SetComments(this.GetComments((string)null));
            }
            // Marked initialized last, so the Set calls above do not count as changes and
            // IsUpdated stays false until the caller edits something.
            metadata.SetInitialized();
            return metadata;
        }

        internal override bool SetDocumentProperties(DocMetadata value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            if (this.GetDocument() == false)
                return false;
            //Reload in case settings changed
            this.stream.Seek(0, SeekOrigin.Begin);
            this.LoadDocument();

            ZenbeMex.Properties.BuiltInDocumentProperties bprops = this.document.BuiltInDocumentProperties;
            ZenbeMex.Properties.CustomDocumentProperties cprops = this.document.CustomDocumentProperties;
            // Custom properties are cleared first, so after saving the document holds only the
            // custom entries found in value; built-ins are overwritten in place and never removed.
            cprops.Clear();
            foreach (KeyValuePair<string, PropertyValue> property in value)
            {
                if (value.IsReadOnly(property.Key))
                    continue;
                PropertyValue propValue = property.Value;
                bool isBuiltIn = DocBuiltInProperties.IsBuiltInProperty(property.Key);
                // The direct lookup comes first. Only when it yields null for a name
                // DocBuiltInProperties lists as built-in is bprops scanned case-insensitively.
                ZenbeMex.Properties.DocumentProperty documentProperty = bprops[property.Key];
                if (isBuiltIn == true && documentProperty == null)
                {
                    foreach (ZenbeMex.Properties.DocumentProperty prop in bprops)
                    {
                        if (prop.Name.Equals(property.Key, StringComparison.OrdinalIgnoreCase))
                        {
                            documentProperty = prop;
                            break;
                        }
                    }
                }
                //Don't write known builtin property in custom
                //Also don't set null value - that means can't remove builtin property
                if (documentProperty != null)
                {
                    // A value is written only when its type matches the document property's type,
                    // so a string sent to a DateTime property is skipped silently. A null value
                    // becomes that type's default (DateTime.MinValue, 0 or an empty string), so
                    // the built-in is reset rather than removed.
                    switch (documentProperty.Type)
                    {
                        case ZenbeMex.Properties.PropertyType.DateTime:
                            if (propValue == null)
                                propValue = new PropertyValue((DateTime)DateTime.MinValue);
                            if (propValue.Type == MetadataPropertyType.DateTime)
                                documentProperty.Value = propValue.ToDateTime();
                            break;
                        case ZenbeMex.Properties.PropertyType.Double:
                            if (propValue == null)
                                propValue = new PropertyValue((double)0);
                            if (propValue.Type == MetadataPropertyType.Double)
                                documentProperty.Value = propValue.ToDouble();
                            break;
                        case ZenbeMex.Properties.PropertyType.Number:
                            if (propValue == null)
                                propValue = new PropertyValue((int)0);
                            if (propValue.Type == MetadataPropertyType.Integer)
                                documentProperty.Value = propValue.ToInt();
                            break;
                        case ZenbeMex.Properties.PropertyType.String:
                            if (propValue == null)
                                propValue = new PropertyValue((string)string.Empty);
                            if (propValue.Type == MetadataPropertyType.String)
                                documentProperty.Value = propValue.ToString();
                            break;
                        default:
                            break;
                    }
                    // A matched built-in is never also written as a custom property.
                    continue;
                }
                // A null custom value is stored as an empty string.
                if (propValue == null)
                    propValue = new PropertyValue((string)string.Empty);
                MetadataPropertyType type = propValue.Type;
                // Each typed case adds the value under its original key only when the conversion
                // yields a value; for example, an Integer 7 under "Project" is added as the number
                // 7.
                switch (type)
                {
                    case MetadataPropertyType.Boolean:
                        if (propValue == null)
                            propValue = new PropertyValue((bool)false);
                        bool? bvalue = propValue.ToBool();
                        if (propValue.Type == MetadataPropertyType.Boolean && (bvalue != null && bvalue.HasValue))
                            cprops.Add(property.Key, bvalue.Value);
                        break;
                    case MetadataPropertyType.DateTime:
                        if (propValue == null)
                            propValue = new PropertyValue(DateTime.MinValue);
                        DateTime? dvalue = propValue.ToDateTime();
                        if (propValue.Type == MetadataPropertyType.DateTime && (dvalue != null && dvalue.HasValue))
                            cprops.Add(property.Key, dvalue.Value);
                        break;
                    case MetadataPropertyType.Double:
                        if (propValue == null)
                            propValue = new PropertyValue((double)0);
                        double? nvalue = propValue.ToDouble();
                        if (propValue.Type == MetadataPropertyType.Double && (nvalue != null && nvalue.HasValue))
                            cprops.Add(property.Key, nvalue.Value);
                        break;
                    case MetadataPropertyType.Integer:
                        if (propValue == null)
                            propValue = new PropertyValue((int)0);
                        int? ivalue = propValue.ToInt();
                        if (propValue.Type == MetadataPropertyType.Integer && (ivalue != null && ivalue.HasValue))
                            cprops.Add(property.Key, ivalue.Value);
                        break;
                    case MetadataPropertyType.String:
                        if (propValue.Type == MetadataPropertyType.String)
                            cprops.Add(property.Key, propValue.ToString());
                        break;
                    default:
                        // Other metadata types are stored in their string form.
                        cprops.Add(property.Key, propValue == null ? null : propValue.ToString());
                        break;
                }
            }
            // The single save happens after all properties are applied, and the flag then makes
            // the next read reload the rewritten stream.
            this.SaveDocument(this.document);
            this.documentChanged = true;
            return true;
        }

        /// <summary>Private Methods</summary>
        private void LoadDocument()
        {
            // Reparses only when nothing is cached or a save set documentChanged; callers rewind
            // the stream first so parsing starts at its beginning.
            if (this.document == null || this.documentChanged == true)
            {
                ZenbeMex.LoadOptions loadOptions = new ZenbeMex.LoadOptions();
                loadOptions.LoadFormat = this.helper.GetLoadFormat();
                this.document = new ZenbeMex.Document(this.stream, loadOptions);
                this.documentChanged = false;
            }
        }

        private void SaveDocument(ZenbeMex.Document doc)
        {
            // Saves in the format that matches the one the document was loaded from, and uses that
            // format's extension for the temp file name.
            ZenbeMex.SaveFormat saveFormat = ZenbeMex.FileFormatUtil.LoadFormatToSaveFormat(this.helper.GetLoadFormat());
            string saveExtension = ZenbeMex.FileFormatUtil.SaveFormatToExtension(saveFormat);
            // The GUID makes the temp file name unique within the system temp folder.
            string tempFile = string.Format("{0}{1}.{2}", Path.GetTempPath(), Guid.NewGuid(), saveExtension);
            try
            {
                //Sure - tempFile not exists !
                this.io.DeleteTempOnError(tempFile);
                doc.Save(tempFile, saveFormat);
                using (FileStream fileStream = File.Open(tempFile, FileMode.Open))
                {
                    // The saved bytes replace this.stream, so later loads work on the rewritten
                    // document.
                    this.stream = this.io.CloneStreamAndClose(fileStream);
                }
                //Cleanup after success operation
                this.io.DeleteTempOnError(tempFile);
            }
            catch (Exception ex)
            {
                Debug.IgnoreException(ex);
                // Any failure removes the temp file and is rethrown as GalnoRasException, with the
                // cause kept as the inner exception.
                this.io.DeleteTempOnError(tempFile);
                throw new GalnoRasException("Cannot save new document.", ex);
            }
        }

        private DocComment[] GetComments(string author)
        {
            if (this.GetDocument() == false)
                return new DocComment[0];
            this.stream.Seek(0, SeekOrigin.Begin);
            this.LoadDocument();
            List<DocComment> metadata = new List<DocComment>();
            var comments = this.document.GetChildNodes(ZenbeMex.NodeType.Comment, true);
            foreach (ZenbeMex.Comment item in comments)
            {
                // A null or empty author matches every comment; otherwise authors are compared
                // case-insensitively.
                bool ok = string.IsNullOrEmpty(author) || author.Equals(item.Author, StringComparison.OrdinalIgnoreCase);
                if(ok == true)
                {
                    // Only the author, initials and timestamp are copied; the comment text is not.
                    DocComment comment = new DocComment(item.Author, item.Initial, item.DateTime);
                    metadata.Add(comment);
                }
            }
            return metadata.ToArray();
        }

        private void RemoveComments()
        {
            this.LoadDocument();
            var comments = this.document.GetChildNodes(ZenbeMex.NodeType.Comment, true);
            // Clears the collection of comment nodes; the change reaches the stream only when a
            // caller runs SaveDocument afterwards.
            comments.Clear();
        }
    }
}
