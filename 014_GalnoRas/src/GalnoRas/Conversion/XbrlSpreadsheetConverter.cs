/*
 * Converter that saves a loaded XBRL document to XLSX using options from CreateSaveOptions. Xlsx
 * is the only declared target, and per-page output is refused.
 */
using System;
using System.Collections.Generic;
using Aspose.Finance.Xbrl;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion
{
    internal sealed partial class XbrlSpreadsheetConverter : ConverterBase<XbrlDocumentLoader,SpreadsheetConvertOptions> 
    {
        public XbrlSpreadsheetConverter(ConversionRequest a) : base(a)
        {
        }

        public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(XbrlLoader.CanLoad, new FileType[] { SpreadsheetFileType.Xlsx });

        /// <summary>
        /// Writes the whole document straight to the output stream with no intermediate buffer.
        /// </summary>
        protected override void WriteOutput(XbrlDocumentLoader a,System.IO.Stream b, System.Threading.CancellationToken c = default(System.Threading.CancellationToken))
        {
            XbrlDocumentLoader loader = a;
            SaveOptions saveOptions = CreateSaveOptions(loader.GetDocument());
            loader.GetDocument().Save(b, saveOptions);
        }

        /// <summary>
        /// Always throws, so only whole-document conversion works.
        /// </summary>
        protected override void WritePage(XbrlDocumentLoader a,System.IO.Stream b, int c, System.Threading.CancellationToken d = default(System.Threading.CancellationToken))
        {
            throw new NotSupportedException(ResourceStrings.GetString(1061106632));
        }
    }
}
