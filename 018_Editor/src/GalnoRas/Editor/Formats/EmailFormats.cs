using System;
using System.Collections.Generic;
using System.Linq;

using GalnoRas.Editor.Formats.Abstraction;

namespace GalnoRas.Editor.Formats
{
    /// <summary>
    /// Represents Email document formats.
    /// 
    /// </summary>
    public class EmailFormats : DocumentFormatBase
    {
        /// <summary>
        /// Private, so the twelve static fields are the full set of email formats, all tagged
        /// Email. Several of them pass the same description entry. Html and Mhtml share their media
        /// type entries with TextualFormats, so neither value identifies a single format or its
        /// family.
        /// </summary>
        private EmailFormats(int value, string name, string description, string mimeType)
            : base(value, name, description, mimeType, FormatFamilies.Email)
        {
        }

        /// <summary>
        /// Represents Transport Neutral Encapsulation Format (TNEF) email format.
        /// 
        /// </summary>
        public static readonly EmailFormats Tnef = new EmailFormats(1, StringTable.Lookup(2080115029), StringTable.Lookup(2080115081), StringTable.Lookup(2080115115));

        /// <summary>
        /// Represents Electronic Mail (EML) email format.
        /// 
        /// </summary>
        public static readonly EmailFormats Eml = new EmailFormats(2, StringTable.Lookup(2080115126), StringTable.Lookup(2080115178), StringTable.Lookup(2080114699));

        /// <summary>
        /// Represents Apple (Macintosh) Mail EMLX email format.
        /// 
        /// </summary>
        public static readonly EmailFormats Emlx = new EmailFormats(3, StringTable.Lookup(2080114705), StringTable.Lookup(2080114729), StringTable.Lookup(2080114760));

        /// <summary>
        /// Represents Microsoft Mail Message (MSG) email format.
        /// 
        /// </summary>
        public static readonly EmailFormats Msg = new EmailFormats(4, StringTable.Lookup(2080114775), StringTable.Lookup(2080114729), StringTable.Lookup(2080114809));

        /// <summary>
        /// Represents Hyper Text Markup Language (HTML) email format.
        /// 
        /// </summary>
        public static readonly EmailFormats Html = new EmailFormats(5, StringTable.Lookup(2080114823), StringTable.Lookup(2080114729), StringTable.Lookup(2080114926));

        /// <summary>
        /// Represents Mail HTML (MHTML) email format.
        /// 
        /// </summary>
        public static readonly EmailFormats Mhtml = new EmailFormats(6, StringTable.Lookup(2080114933), StringTable.Lookup(2080114729), StringTable.Lookup(2080117690));

        /// <summary>
        /// Represents iCalendar (ICS) email format.
        /// 
        /// </summary>
        public static readonly EmailFormats Ics = new EmailFormats(7, StringTable.Lookup(2080115544), StringTable.Lookup(2080115223), StringTable.Lookup(2080115243));

        /// <summary>
        /// Represents vCard (VCF) email format.
        /// 
        /// </summary>
        public static readonly EmailFormats Vcf = new EmailFormats(8, StringTable.Lookup(2080115249), StringTable.Lookup(2080115361), StringTable.Lookup(2080115382));

        /// <summary>
        /// Represents Personal Storage Table (PST) email format.
        /// 
        /// </summary>
        public static readonly EmailFormats Pst = new EmailFormats(9, StringTable.Lookup(2080115388), StringTable.Lookup(2080115417), StringTable.Lookup(2080115454));

        /// <summary>
        /// Represents Mailbox (MBOX) email format.
        /// 
        /// </summary>
        public static readonly EmailFormats Mbox = new EmailFormats(10, StringTable.Lookup(2080115972), StringTable.Lookup(2080116085), StringTable.Lookup(2080116108));

        /// <summary>
        /// Represents Outlook Offline Folder (OFT) email format.
        /// 
        /// </summary>
        public static readonly EmailFormats Oft = new EmailFormats(11, StringTable.Lookup(2080116123), StringTable.Lookup(2080114729), StringTable.Lookup(2080116212));

        /// <summary>
        /// Represents Outlook Data Storage Table (OST) email format.
        /// 
        /// </summary>
        public static readonly EmailFormats Ost = new EmailFormats(12, StringTable.Lookup(2080115714), StringTable.Lookup(2080114729), StringTable.Lookup(2080115742));

        /// <summary>
        /// Gets a collection of all available email formats.
        /// 
        /// </summary>
        public static IEnumerable<EmailFormats> All
        {
            get
            {
                // Delegates on every read of All; nothing is cached in this class.
                return FormatFamilyBase.GetAll<EmailFormats>();
            }
        }

        /// <summary>
        /// Gets the email format by extension name.
        /// 
        /// </summary>
        /// <param name="extension">Format extension.</param><exception cref="T:System.ArgumentNullException"><paramref name="extension" /> must not be <c>null</c>.</exception><exception cref="T:GalnoRas.Editor.UnableDetermineFormatException">Email format was not found by specified <paramref name="extension" />.</exception>
        public static EmailFormats FromExtension(string extension)
        {
            // The extension is passed on unchanged; only the cast operator first cuts a file name
            // down to its last segment.
            return DocumentFormatBase.FromExtension<EmailFormats>(extension);
        }

        /// <summary>
        /// Explicit, so a string never becomes a format without a visible cast. The input may be a
        /// bare extension or a file name, as long as the extension follows the last dot.
        /// </summary>
        public static explicit operator EmailFormats(string extension)
        {
            // Rejects null before Split, which would otherwise throw NullReferenceException.
            if (extension == null)
                throw new ArgumentNullException(StringTable.Lookup(2080115748));

            // Only the last dot-separated part is used: "mail.backup.msg" gives "msg", while "" or
            // "inbox." give an empty string, which goes to the lookup as is.
            return DocumentFormatBase.FromExtension<EmailFormats>(extension.Split('.').Last());
        }
    }
}
