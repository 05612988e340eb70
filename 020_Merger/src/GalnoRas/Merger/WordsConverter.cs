using System;
using System.IO;

using ZenbeMex;
using ZenbeMex.Saving;

namespace GalnoRas.Merger
{
    sealed class WordsConverter : DocumentExporter, ExporterBase {
        #region Public Methods

        /// <summary>
        /// Processes Word document stream and returns result stream.
        /// </summary>
        /// <param name="input">Word document stream.</param>
        /// <param name="options">Processing options.</param>
        /// <returns>Result stream.</returns>
        public Stream Convert(Stream input, AddPasswordParameters options)
        {
            var loadOptions = new WordsLoadOptions(options.GetFormat(), (string)null);
            var doc = DocumentExporter.LimitPages(new WordsDocumentLoader(input, loadOptions).document);
            var saveOptions = SaveOptionsFactory.bts(FormatMapper3.csy(options.GetFormat()), options.GetName());

            MemoryStream res = new MemoryStream();
            doc.Save(res, saveOptions);
            res.Position = 0;
            return res;
        }

        /// <summary>
        /// Processes Word document stream and returns result stream.
        /// </summary>
        /// <param name="input">Word document stream.</param>
        /// <param name="options">Processing options.</param>
        /// <returns>Result stream.</returns>
        public Stream Convert(Stream input, LabeledSource options)
        {
            var loadOptions = new WordsLoadOptions(options.GetFormat(), options.GetName());
            var doc = DocumentExporter.LimitPages(new WordsDocumentLoader(input, loadOptions).document);
            var saveOptions = SaveOptionsFactory.bts(FormatMapper3.csy(options.GetFormat()), options.Label);

            MemoryStream res = new MemoryStream();
            doc.Save(res, saveOptions);
            res.Position = 0;
            return res;
        }

        /// <summary>
        /// Processes Word document stream and returns result stream.
        /// </summary>
        /// <param name="input">Word document stream.</param>
        /// <param name="options">Processing options.</param>
        /// <returns>Result stream.</returns>
        public Stream Convert(Stream input, IDecryptOptions options)
        {
            var loadOptions = new WordsLoadOptions(options.GetFormat(), options.GetName());
            var doc = DocumentExporter.LimitPages(new WordsDocumentLoader(input, loadOptions).document);
            SaveFormat format = FormatMapper3.csy(options.GetFormat());
            MemoryStream res = new MemoryStream();
            doc.Save(res, format);
            return res;
        }

        public bool IsEncrypted(Stream file, FileFormat2 options)
        {
            var info = ZenbeMex.FileFormatUtil.DetectFileFormat(file);
            return info.IsEncrypted;
        }
        #endregion
    }
}
