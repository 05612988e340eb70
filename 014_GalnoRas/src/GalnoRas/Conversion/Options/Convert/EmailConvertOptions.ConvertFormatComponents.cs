using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    public partial class EmailConvertOptions : ConvertOptions<EmailFileType>
    {
        /// <summary>
        /// The attachment handler is compared as an object, so its own equality decides whether two
        /// options match.
        /// </summary>
        protected override IEnumerable<object> GetConvertFormatComponents()
        {
            yield return Format;
            yield return AttachmentContentHandler;
        }
    }
}
