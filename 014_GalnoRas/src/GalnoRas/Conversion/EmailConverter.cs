using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion
{
    /// <summary>
    /// Converter from email documents. It pairs each email source type with every MSG and email
    /// type. Per-page output is refused.
    /// </summary>
    internal sealed class EmailConverter : ConverterBase<EmailDocumentLoader,EmailConvertOptions>
    {
        public EmailConverter(ConversionRequest a) : base(a)
        {
        }

        /// <summary>
        /// Targets include the email types themselves, so email-to-email pairs are declared as
        /// well.
        /// </summary>
        public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(EmailLoader.CanLoad, MsgLoader.CanLoad.Concat(EmailLoader.CanLoad));

        /// <summary>
        /// Always throws, so page-by-page conversion fails on the first page, after that page's
        /// stream has been created.
        /// </summary>
        protected override void WritePage(EmailDocumentLoader a,System.IO.Stream b, int c, System.Threading.CancellationToken d = default(System.Threading.CancellationToken))
        {
            throw new NotSupportedException(ResourceStrings.GetString(1061102719));
        }
    }
}
