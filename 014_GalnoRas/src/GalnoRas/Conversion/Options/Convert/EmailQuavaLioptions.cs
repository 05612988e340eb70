using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;
using System.IO;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents conversion options for email messages.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.QuavaLioptions{GalnoRas.Conversion.FileTypes.EmailFileType}" />
    [Serializable]
    public class EmailQuavaLioptions : QuavaLioptions<EmailFileType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmailQuavaLioptions"/> class.
        /// </summary>
        /// <remarks>
        /// Defaults:
        /// <list type="bullet">
        /// <item>
        /// <see cref="QuavaLioptions{TFileTypes}.Format"/> is set to
        /// <see cref="EmailFileType">EmailFileTypes Eml</see> </item>
        /// </list>
        /// </remarks>
        public EmailQuavaLioptions()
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
