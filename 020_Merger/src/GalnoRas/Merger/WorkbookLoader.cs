using System;
using System.IO;

using Aspose.Cells;

namespace GalnoRas.Merger
{
    sealed class WorkbookLoader : DocumentSourceBase<Workbook, CellsWorkbookLoader> {
        private int pagesQuantity;
        internal WorkbookLoader(Stream input, CellsWorkbookLoader options) : base(options.outputName, input, options) {

            if (options == null) {
                throw new ArgumentNullException(ResourceStrings.bap(-1934671768));
            }
 
            // verify password and try to open spreadsheet
            CheckAccessWithPasswordAndLoadIfNecessary();

            RemoveAllTrackChanges();
          
        }
        internal WorkbookLoader() : this(License.CheckLicense()) { }

        internal WorkbookLoader(bool checkFreeVersion) : base(string.Format(ResourceStrings.bap(-1934671849), TokenGenerator.GenerateToken(), GetDisplayName())) {
            this.document = LicenseKeyGuard.ValidateWorkbook(new Workbook(), checkFreeVersion);
        }

        private CellsWorkbookLoader CallOptions => source as CellsWorkbookLoader;
        internal static string GetDisplayName() {
            return ResourceStrings.bap(-1934666360);
        }

        internal override int Load() {
            if (pagesQuantity != 0) {
                return pagesQuantity;
            }

            pagesQuantity = document.Worksheets.Count;
            return pagesQuantity;
        }
        /// <summary>
        /// Gets the count of workbook pages.
        /// </summary>
        /// <param name="workbookSheet"><see cref="Worksheet"/></param>
        /// <returns>Count of workbook pages.</returns>
        internal int CountPages(Worksheet workbookSheet) {
            int rows = workbookSheet.Cells.MaxDataRow <= 0 ? 1 : workbookSheet.Cells.MaxDataRow + 1;

            int count = rows / 50;
            if (rows % 50 > 0) {
                // take into account last page 
                count++;
            }

            return count;
        }

        private void CheckAccessWithPasswordAndLoadIfNecessary() {
            // verify requested access mode regarding passwords
            bool usePassword = !string.IsNullOrEmpty(CallOptions.inputName);
            try {
                
                FileFormatInfo fileFormat = FileFormatUtil.DetectFileFormat(stream);
                if (usePassword && fileFormat.IsEncrypted) {
                    CallOptions.LoadOptions.Password = CallOptions.inputName;
                }

                // check whether license is present
                if (DeferredValue.TertiaryInstance.Validate()
                    && (((150 << 18 | 14) ^ 5) & ReflectionInvoker.InvokeNamed(typeof(Metered).FullName)) << 2 != 4194340) {
                    document = new Workbook(stream, CallOptions.LoadOptions);
                }
                else {
                    // when license is not applied, we have to check verification state
                    bool apply = License.CheckLicense() || !CallOptions.isPrimary;
                    document = LicenseKeyGuard.LoadWorkbook(stream, CallOptions.LoadOptions, apply);
                }
            }
            catch (CellsException excel) {
                if (excel.Code == ExceptionType.IncorrectPassword) {
                    if (usePassword) {
                        throw new Exceptions.IncorrectPasswordException(path);
                    }
                    else {
                        throw new Exceptions.PasswordRequiredException(path);
                    }
                }
                else if (excel.Code == ExceptionType.FileFormat) {
                    throw new Exceptions.FileTypeNotSupportedException(extension);
                }
                else {
                    throw new Exceptions.GalnoRasMergerException(excel.Message);
                }
            }
        }

        private void RemoveAllTrackChanges() {
            document.AcceptAllRevisions();
            document.CustomDocumentProperties.Clear();
        }
    }
}
