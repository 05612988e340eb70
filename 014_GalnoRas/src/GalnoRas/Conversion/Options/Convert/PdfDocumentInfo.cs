using GalnoRas.Conversion.Contracts;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// PDF document information.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Contracts.ValueObject" />
    [Serializable]
    public sealed class PdfDocumentInfo: ValueObject
    {
        /// <summary>
        /// Gets or sets  the name of the person who create the document.
        /// </summary>
        /// <value>
        /// The author.
        /// </value>
        /// <seealso cref="PdfDocumentInfo.CreationDate"/>
        public string Author { get; set; }

        /// <summary>
        /// Gets or sets the document creation date. This is equivalent to
        /// using GetCreationDateFromPdf to retrieve the CreationDate.
        /// <para/>
        /// For custom use of the CreationDate, use this method to override
        /// the CreationDate value.
        /// </summary>
        /// <value>
        /// The creation date.
        /// </value>
        /// <seealso cref="PdfDocumentInfo.Author"/>
        public DateTime? CreationDate { get; set; }

        /// <summary>
        /// Gets or sets the time zone (offset) for the creation date.
        /// </summary>
        /// <value>
        /// The creation time zone.
        /// </value>
        public TimeSpan? CreationTimeZone { get; set; }

        /// <summary>
        /// Gets or sets the name of the product that created the original document from which the PDF was converted.
        /// </summary>
        /// <value>
        /// The creator.
        /// </value>        
        public string Creator { get; set; }

        /// <summary>
        /// Gets or sets the keywords that are associated with the document as a whole.
        /// </summary>
        /// <value>
        /// The keywords.
        /// </value>
        public string Keywords { get; set; }

        /// <summary>
        /// Gets or sets the document modification date. This value is set
        /// automatically if the document considered “edited.” It is sometimes
        /// necessary to explicitly set the date value.
        /// <para/>
        /// It is possible to disable this behavior by using 
        /// <see cref="PdfSaveOptions.UpdateCreationAndModificationDate"/> 
        /// property and set it to false so you could manually sets these new dates.
        /// </summary>
        /// <value>
        /// The ModDate.
        /// </value>
        public DateTime? ModDate { get; set; }

        /// <summary>
        /// Gets or sets the time zone (offset) for the modification date.
        /// </summary>
        /// <value>
        /// The ModTimeZone.
        /// </value>
        /// <inheritdoc />
        public TimeSpan? ModTimeZone { get; set; }

        /// <summary>
        /// Gets or sets the name of the product that converted the PDF.
        /// <para/>
        /// If the PDF was converted to PDF by this API, this key will
        /// be set to the current API version unless this property is set.
        /// </summary>
        /// <value>
        /// The producer.
        /// </value>            
        public string Producer { get; set; }

        /// <summary>
        /// Gets or sets the subject of the document.
        /// </summary>
        /// <value>
        /// The subject.
        /// </value>
        public string Subject { get; set; }

        /// <summary>
        /// Gets or sets the document’s title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return this.Author;
            yield return this.CreationDate;
            yield return this.CreationTimeZone;
            yield return this.Creator;
            yield return this.Keywords;
            yield return this.ModDate;
            yield return this.ModTimeZone;
            yield return this.Producer;
            yield return this.Subject;
            yield return this.Title;
        }
    }
}
