using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;
using System.Text;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for VCF file types.
    /// </summary>
    [Serializable]
    public sealed class VcfLoadOptions : LoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VcfLoadOptions"></see> class.
        /// </summary>        
        public VcfLoadOptions()
        {
            // The format is fixed to Vcf because the public Format property has no setter.
            SetVcfFormat(EmailFileType.Vcf);
            // Encoding.Default is the system's active ANSI code page on .NET Framework, so the
            // same file can be read differently on differently configured machines.
            Encoding = Encoding.Default;
        }

        /// <summary>
        /// Gets the format.
        /// </summary>
        public new EmailFileType Format
        {
            get { return (EmailFileType)base.Format; }
        }

        private void SetVcfFormat(EmailFileType format)
        {
            base.Format = format;
        }

        /// <summary>
        /// Gets or sets the encoding of the source VCF file (Default encoding is Encoding.Default).
        /// </summary>
        public Encoding Encoding { get; set; }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return Encoding;
        }
    }
}
