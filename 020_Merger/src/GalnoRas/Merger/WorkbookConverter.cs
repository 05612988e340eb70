using System;
using System.IO;

using Aspose.Cells;

namespace GalnoRas.Merger
{
    sealed class WorkbookConverter : ExporterBase {

        /// <summary>
        /// Processes Excel file stream and returns result Excel stream.
        /// </summary>
        /// <param name="input">Excel file stream.</param>
        /// <param name="options">Processing options.</param>
        /// <returns>Result Excel stream.</returns>
        public Stream Convert(Stream input, AddPasswordParameters options)
        {
            var loadOptions = new CellsWorkbookLoader(options.GetFormat(), (string)null);
            using (var book = new WorkbookLoader(input, loadOptions).document)
            {
                book.Settings.Password = options.GetName();
                WorkbookHelper.RemoveExtraSheets(book);
                var res = new MemoryStream();
                var format = FormatMapper3.csx(options.GetFormat());
                book.Save(res, format);
                res.Position = 0;
                return res;
            }
        }

        /// <summary>
        /// Processes Excel file stream and returns result Excel stream.
        /// </summary>
        /// <param name="input">Excel file stream.</param>
        /// <param name="options">Processing options.</param>
        /// <returns>Result Excel stream.</returns>
        public Stream Convert(Stream input, LabeledSource options)
        {
            var loadOptions = new CellsWorkbookLoader(options.GetFormat(), options.GetName());
            using (var book = new WorkbookLoader(input, loadOptions).document)
            {
                book.Settings.Password = options.Label;
                WorkbookHelper.RemoveExtraSheets(book);
                var res = new MemoryStream();
                var format = FormatMapper3.csx(options.GetFormat());
                book.Save(res, format);
                res.Position = 0;
                return res;
            }
        }

        /// <summary>
        /// Processes Excel file stream and returns result Excel stream.
        /// </summary>
        /// <param name="input">Excel file stream.</param>
        /// <param name="options">Processing options.</param>
        /// <returns>Result Excel stream.</returns>
        public Stream Convert(Stream input, IDecryptOptions options)
        {
            var loadOptions = new CellsWorkbookLoader(options.GetFormat(), options.GetName());
            using (var book = new WorkbookLoader(input, loadOptions).document)
            {
                book.Settings.Password = string.Empty;
                WorkbookHelper.RemoveExtraSheets(book);

                var res = new MemoryStream();
                var format = FormatMapper3.csx(options.GetFormat());
                book.Save(res, format);
                res.Position = 0;
                return res;
            }
        }

        public bool IsEncrypted(Stream file, FileFormat2 options)
        {
            var fileInfo = Aspose.Cells.FileFormatUtil.DetectFileFormat(file);
            return fileInfo.IsEncrypted;
        }
    }
}
