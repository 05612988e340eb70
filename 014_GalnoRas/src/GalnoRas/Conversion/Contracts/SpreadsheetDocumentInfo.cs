/*
 * Copies summary data from an Aspose.Cells workbook: the built-in page count, author, creation
 * time, title, sheet names and sheet count. It also records the active sheet as a one-based number
 * and a password flag supplied by the caller.
 */
using System.Linq;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class SpreadsheetDocumentInfo : DocumentInfo
    {
        private string _title;

        private string[] _worksheets;

        private int _worksheetsCount;

        private string _author;
        
        private bool _isPasswordProtected;

        private int _activeWorksheetIndex;

        internal SpreadsheetDocumentInfo(Aspose.Cells.Workbook workbook, bool secondPassRequired, FileType fileType, long fileSize) : base(fileType, fileSize)
        {
            // Taken from the built-in Pages document property.
            PagesCount = workbook.BuiltInDocumentProperties.Pages;

            Author = workbook.BuiltInDocumentProperties.Author;
            CreationDate = workbook.BuiltInDocumentProperties.CreatedTime;
            Title = workbook.BuiltInDocumentProperties.Title;
            // Names keep the workbook's sheet order. Worksheets returns this same array, so
            // callers can change its elements.
            Worksheets = workbook.Worksheets.Select(sheet => sheet.Name).ToArray();
            WorksheetsCount = workbook.Worksheets.Count;
            // The flag is the caller's secondPassRequired value, not something read from the
            // workbook.
            IsPasswordProtected = secondPassRequired;
            // Converts the zero-based ActiveSheetIndex to a one-based number: when the first sheet
            // is active (index 0), the stored value is 1.
            ActiveWorksheetIndex = workbook.Worksheets.ActiveSheetIndex + 1;
        }

        public string Title
        {
            get
            {
                return _title;
            }

            private set
            {
                _title = value;
            }
        }

        public string[] Worksheets
        {
            get
            {
                return _worksheets;
            }

            private set
            {
                _worksheets = value;
            }
        }

        public int WorksheetsCount
        {
            get
            {
                return _worksheetsCount;
            }

            private set
            {
                _worksheetsCount = value;
            }
        }
        
        public string Author
        {
            get
            {
                return _author;
            }

            private set
            {
                _author = value;
            }
        }

        public bool IsPasswordProtected
        {
            get
            {
                return _isPasswordProtected;
            }
            
            private set
            {
                _isPasswordProtected = value;
            }
        }

        public int ActiveWorksheetIndex
        {
            get
            {
                return _activeWorksheetIndex;
            }

            private set
            {
                _activeWorksheetIndex = value;
            }
        }
    }
}
