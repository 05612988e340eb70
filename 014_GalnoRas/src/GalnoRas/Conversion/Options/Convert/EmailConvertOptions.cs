using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;
using System.IO;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents conversion options for email messages.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.ConvertOptions{GalnoRas.Conversion.FileTypes.EmailFileType}" />
    [Serializable]
    public class EmailConvertOptions : ConvertOptions<EmailFileType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmailConvertOptions"/> class.
        /// </summary>
        /// <remarks>
        /// Defaults:
        /// <list type="bullet">
        /// <item>
        /// <see cref="ConvertOptions{TFileTypes}.Format"/> is set to
        /// <see cref="EmailFileType">EmailFileTypes Eml</see> </item>
        /// </list>
        /// </remarks>
        public EmailConvertOptions()
        {            
            Format = EmailFileType.Eml;
        }

        /// <summary>
        /// Gets or sets the attachment content handler.
        /// The first input parameter contains the name of the attachment.
        /// The second input parameter contains the content type of the attachment.
        /// The third input parameter contains the content of the attachment.
        /// The returned content stream will be used instead for the attachment.
        /// </summary>
        /// <value>
        /// The attachment content handler.
        /// </value>
        public Func<string, string, Stream, Stream> AttachmentContentHandler { get; set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return base.GetEqualityComponents();
        }
    }
}
