/*
 * Generic base for converters of a document type T0 with options type T1. The constructor captures
 * the request, the options cast to T1, and the output settings taken from the request context.
 * Whole-document and per-page conversion share one stream lifecycle. A stream is obtained from the
 * caller's factory and filled by the subclass's WriteOutput or WritePage. Its length is reported
 * as usage, it is rewound and handed to the callback, and then it is disposed. Subclasses supply
 * only the two write methods and the list of supported pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion
{
    internal abstract class ConverterBase<T0, T1> : Converter2 where T0 : IDocument where T1 : ConvertOptions
    {
        #region Private required members

        private ConversionRequest context;
        private T1 convertOptions;
        private ComposerFactory outputSettings;

        #endregion

        #region Protected required abstract methods

        protected abstract void WriteOutput(T0 a,
            Stream Stream, CancellationToken CancellationToken = default(CancellationToken));
        
        protected abstract void WritePage(T0 a,
            Stream Stream, int pageNumber, CancellationToken CancellationToken = default(CancellationToken));
        
        #endregion

        #region Constructor

        protected ConverterBase(ConversionRequest a)
        {
            SetContext(a);
            // The double cast throws InvalidCastException when the request carries options of a
            // type other than T1.
            SetConvertOptions((T1)(ConvertOptions) a.GetConvertOptions());
            SetOutputSettings(a.GetContext());
        }

        #endregion

        #region Protected members 

        protected ConversionRequest GetContext()
        {
            return this.context;
        }

        private void SetContext(ConversionRequest a)
        {
            this.context = a;
        }

        protected T1 GetConvertOptions()
        {
            return this.convertOptions;
        }

        private void SetConvertOptions(T1 a)
        {
            this.convertOptions = a;
        }

        protected ComposerFactory GetOutputSettings()
        {
            return this.outputSettings;
        }

        private void SetOutputSettings(ComposerFactory a)
        {
            this.outputSettings = a;
        }

        /// <summary>
        /// Cartesian product in source-major order: sources [A, B] and targets [X, Y, Z] give six
        /// pairs, A→X, A→Y, A→Z, B→X, and so on.
        /// </summary>
        protected static IEnumerable<KeyValuePair<FileType, FileType>> CreateSourceTargetPairs(IEnumerable<FileType> a, IEnumerable<FileType> b)
        {
            return a.SelectMany(sourceType => b, (sourceType, targetType) => new KeyValuePair<FileType, FileType>(sourceType, targetType));
        }
        #endregion

        #region Interface Converter2 realization

        /// <summary>
        /// Cancellation is checked only before the stream is created. Once WriteOutput starts, it
        /// is up to the subclass to observe the token.
        /// </summary>
        void Converter2.Convert(IDocument a, Func<SaveContext, Stream> createStream, Action<ConvertedContext> onConverted,
            CancellationToken cancellationToken)
        {
            Stream result = null;
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                SaveContext saveContext = new SaveContext(this.GetContext().GetSourcePath(), this.GetContext().GetFileType(), this.GetContext().GetTargetFileType(), this.GetContext().GetPageIndex(), this.GetContext().GetPageCount());
                result = createStream(saveContext);
                this.WriteOutput((T0)(IDocument) a, result, cancellationToken);
                Metered.ReportUsage(result.Length);
                // Rewinds after usage is reported, so the callback reads the output from its first
                // byte.
                result.Seek(0, SeekOrigin.Begin);
                ConvertedContext convertedContext = new ConvertedContext(this.GetContext().GetSourcePath(), this.GetContext().GetFileType(), this.GetContext().GetTargetFileType(), result, this.GetContext().GetPageIndex(), this.GetContext().GetPageCount());
                onConverted(convertedContext);
            }
            finally
            {
                // Disposed after the callback returns, so the callback must finish with the stream
                // and must not keep it.
                result?.Dispose();
            }
        }

        void Converter2.Convert(IDocument a,Func<SavePageContext, Stream> createPageStream, Action<ConvertedPageContext> onConverted,
            CancellationToken cancellationToken)
        {
            // With an explicit page list, position i (1-based) is written, labelled with the
            // listed number. For a list [5, 2], WritePage gets 1 then 2, and the contexts say 5
            // then 2.
            List<int> pageNumbers = ConvertOptionsReader.GetPages((ConvertOptions)GetConvertOptions());
            if (pageNumbers.Count > 0)
            {
                for (int i = 1; i <= pageNumbers.Count; i++)
                {
                    ConvertPage((T0)a, i, pageNumbers[i - 1], createPageStream, onConverted, cancellationToken);
                }
            }
            else
            {
                // Without a list, every page of the document is written and numbered from the
                // start page. With a start page of 3 and 2 pages, WritePage gets 1 and 2, and the
                // contexts say 3 and 4.
                var pageNumber = ConvertOptionsReader.GetPageNumber((ConvertOptions)GetConvertOptions());
                for (int i = 1; i <= a.GetPageCount2(); i++)
                {
                    ConvertPage((T0)a, i, pageNumber + i - 1, createPageStream, onConverted, cancellationToken);
                }
            }
        }

        #endregion

        /// <summary>
        /// b is the 1-based position passed to WritePage, and c is the page number the save and
        /// converted contexts report. Cancellation is checked before each page, so a cancelled run
        /// stops between pages.
        /// </summary>
        private void ConvertPage(T0 a, int b, int c, Func<SavePageContext, Stream> d, Action<ConvertedPageContext> e,
            CancellationToken f)
        {
            Stream result = null;
            try
            {
                f.ThrowIfCancellationRequested();
                SavePageContext savePageContext = new SavePageContext(this.GetContext().GetSourcePath(), this.GetContext().GetFileType(), c, this.GetContext().GetTargetFileType());
                result = d(savePageContext);
                WritePage((T0)(IDocument) a, result, b, f);
                Metered.ReportUsage(result.Length);
                result.Seek(0, SeekOrigin.Begin);
                ConvertedPageContext convertedPageContext = new ConvertedPageContext(this.GetContext().GetSourcePath(), this.GetContext().GetFileType(), c, this.GetContext().GetTargetFileType(), result);
                e(convertedPageContext);
            }
            finally
            { result?.Dispose(); }
        }

        /// <summary>
        /// Reads from the stream's current position until Read returns 0, in 16 KB chunks. An empty
        /// stream yields an empty array, and the source is left at its end.
        /// </summary>
        protected static byte[] ReadAllBytes(Stream a)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = a.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
    }
}
