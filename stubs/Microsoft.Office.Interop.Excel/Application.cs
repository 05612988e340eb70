// Stand-in for Excel's interop classes (COM, not served): only the members the parts of this repo
// call. A workbook is its file; ExportAsFixedFormat writes it as PDF through LibreOffice headless.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFixedFormatType
    {
        xlTypePDF = 0,
        xlTypeXPS = 1
    }

    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        public void Quit()
        {
            Workbooks.Items.Clear();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Items = new List<Workbook>();

        public int Count
        {
            get { return Items.Count; }
        }

        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null,
            object CorruptLoad = null)
        {
            string path = Path.GetFullPath(Filename);
            if (!File.Exists(path))
            {
                throw new System.Runtime.InteropServices.COMException("Excel could not find " + path);
            }
            Workbook workbook = new Workbook(this, path);
            Items.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        private readonly Workbooks _owner;

        internal Workbook(Workbooks owner, string fullName)
        {
            _owner = owner;
            FullName = fullName;
            Saved = true;
        }

        public string FullName { get; private set; }

        public bool Saved { get; set; }

        /// <summary>Writes the workbook as PDF; XPS is not available.</summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null,
            object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null)
        {
            if (Type != XlFixedFormatType.xlTypePDF)
            {
                throw new System.Runtime.InteropServices.COMException("Only PDF export is available.");
            }
            string target = Path.GetFullPath((string)Filename);
            string work = Path.Combine(Path.GetTempPath(), "excel-standin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            try
            {
                string source = Path.Combine(work, "book" + Path.GetExtension(FullName).ToLowerInvariant());
                File.Copy(FullName, source);
                File.Copy(OfficeStandIn.OfficeTools.Convert(source, "pdf", work), target, true);
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            _owner.Items.Remove(this);
        }
    }
}
