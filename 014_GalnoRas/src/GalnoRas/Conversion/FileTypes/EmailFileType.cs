/*
 * Lists email and mailbox formats as static EmailFileType instances with family "Email". The
 * load-options factory branches on which static instance it is called on, giving mailbox, contact,
 * storage and archive formats their own option types. The convert factory treats all formats
 * alike. No exclusion arrays are declared, so the filtering helpers have nothing to drop for this
 * family.
 */
using System;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    ///  Supported Email File Type
    /// </summary>
    [Serializable]
    public sealed class EmailFileType : FileType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmailFileType"/> class.
        /// </summary>
        public EmailFileType()
        {
        }

        private EmailFileType(string extension, string fileFormat) : base(extension, "Email", fileFormat)
        {
        }

        #region ====== Email ======

        public static readonly EmailFileType Msg = new EmailFileType("msg", "application/vnd.ms-outlook");
        public static readonly EmailFileType Eml = new EmailFileType("eml", "message/rfc822");
        public static readonly EmailFileType Emlx = new EmailFileType("emlx", "application/mac-binhex40");
        public static readonly EmailFileType Vcf = new EmailFileType("vcf", "text/vcard");
        public static readonly EmailFileType Mbox = new EmailFileType("mbox", "application/mbox");
        public static readonly EmailFileType Pst = new EmailFileType("pst", "mail/x-outlook-pst");
        public static readonly EmailFileType Ost = new EmailFileType("ost", "mail/x-outlook-ost");
        public static readonly EmailFileType Olm = new EmailFileType("olm", "application/octet-stream");
        #endregion

        #region ====== internal ======

        /// <summary>
        /// The checks run in order against the static instances. Msg, Eml and Emlx match none of
        /// them and reach the generic EmailLoadOptions at the end.
        /// </summary>
        internal override LoadOptions CreateLoadOptions()
        {
            // Mbox, Vcf and Olm each get their own options type, and none of them has Format
            // assigned.
            if (this == Mbox)
                return new MboxLoadOptions();
            if (this == Vcf)
                return new VcfLoadOptions();
            // Pst and Ost share one options type, and setting Format is what tells the two apart.
            if (this == Pst)
                return new PersonalStorageLoadOptions { Format = this };
            if (this == Ost)
                return new PersonalStorageLoadOptions { Format = this };
            if (this == Olm)
                return new OlmLoadOptions();

            return new EmailLoadOptions { Format = this };
        }

        internal override ConvertOptions CreateConvertOptions()
        {
            return new EmailConvertOptions { Format = this };
        }

        #endregion
    }
}
