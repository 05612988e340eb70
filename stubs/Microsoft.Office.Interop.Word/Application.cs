// Stand-in for Word's interop classes (COM, not served): only the members the parts of this repo
// call. A document is its file: Open reads it, Save writes the held content back, SaveAs writes a
// copy, converted by LibreOffice headless when the target's extension names another format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Microsoft.Office.Interop.Word
{
    public class Application : _Application
    {
        public Application()
        {
            Documents = new Documents(this);
        }

        public Documents Documents { get; private set; }

        public bool Visible { get; set; }

        /// <summary>The document opened last; COMException when none is open (as Word does).</summary>
        public Document ActiveDocument
        {
            get
            {
                if (Documents.Count == 0)
                {
                    throw new System.Runtime.InteropServices.COMException("This command is not available because no document is open.");
                }
                return Documents.Items[Documents.Items.Count - 1];
            }
        }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Documents.Items.Clear();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Documents : IEnumerable
    {
        private readonly Application _application;
        internal readonly List<Document> Items = new List<Document>();

        internal Documents(Application application)
        {
            _application = application;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            string path = Path.GetFullPath((string)FileName);
            if (!File.Exists(path))
            {
                throw new System.Runtime.InteropServices.COMException("Word could not find " + path);
            }
            Document document = new Document(this, path, File.ReadAllBytes(path));
            Items.Add(document);
            return document;
        }

        public Document Open(string FileName)
        {
            object name = FileName, missing = Missing.Value;
            return Open(ref name, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class Document
    {
        private readonly Documents _owner;
        private byte[] _content;

        internal Document(Documents owner, string fullName, byte[] content)
        {
            _owner = owner;
            FullName = fullName;
            _content = content;
            Saved = true;
        }

        public string FullName { get; private set; }

        public string Name
        {
            get { return System.IO.Path.GetFileName(FullName); }
        }

        /// <summary>The folder the document is stored in.</summary>
        public string Path
        {
            get { return System.IO.Path.GetDirectoryName(FullName); }
        }


        /// <summary>False while the held content has changes not yet written.</summary>
        public bool Saved { get; set; }

        /// <summary>Replaces the held content (what editing in Word does); the document is then unsaved.</summary>
        public void SetContent(byte[] content)
        {
            _content = content;
            Saved = false;
        }

        public void Save()
        {
            File.WriteAllBytes(FullName, _content);
            Saved = true;
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            string target = System.IO.Path.GetFullPath((string)FileName);
            string sourceExt = System.IO.Path.GetExtension(FullName).ToLowerInvariant();
            string targetExt = System.IO.Path.GetExtension(target).ToLowerInvariant();
            if (sourceExt == targetExt || targetExt.Length == 0)
            {
                File.WriteAllBytes(target, _content);
            }
            else
            {
                string work = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "word-standin-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(work);
                try
                {
                    string source = System.IO.Path.Combine(work, "doc" + sourceExt);
                    File.WriteAllBytes(source, _content);
                    File.Copy(OfficeStandIn.OfficeTools.Convert(source, targetExt.TrimStart('.'), work), target, true);
                }
                finally
                {
                    Directory.Delete(work, true);
                }
            }
            FullName = target;
            _content = File.ReadAllBytes(target);
            Saved = true;
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            _owner.Items.Remove(this);
        }

        /// <summary>Writes the document as PDF (LibreOffice headless); XPS is not available.</summary>
        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport = false,
            WdExportOptimizeFor OptimizeFor = WdExportOptimizeFor.wdExportOptimizeForPrint, WdExportRange Range = WdExportRange.wdExportAllDocument,
            int From = 1, int To = 1, WdExportItem Item = WdExportItem.wdExportDocumentContent)
        {
            if (ExportFormat != WdExportFormat.wdExportFormatPDF)
            {
                throw new System.Runtime.InteropServices.COMException("Only PDF export is available.");
            }
            string work = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "word-standin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            try
            {
                string source = System.IO.Path.Combine(work, "doc" + System.IO.Path.GetExtension(FullName).ToLowerInvariant());
                File.WriteAllBytes(source, _content);
                File.Copy(OfficeStandIn.OfficeTools.Convert(source, "pdf", work), System.IO.Path.GetFullPath(OutputFileName), true);
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }
    }
}
