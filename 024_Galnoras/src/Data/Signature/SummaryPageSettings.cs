/*
 * Sets up the summary page: a date format plus document and recipient template streams.
 */
using System.IO;

namespace Galnoras.Data.Signature
{
    public class SummaryPageSettings
    {
        public SummaryPageSettings()
        {
            // Month comes first, with a four-digit year and a 24-hour clock; both streams start
            // empty.
            DateFormat = "MM/dd/yyyy HH:mm:ss";
            DocumentTemplate = new MemoryStream();
            RecipientTemplate = new MemoryStream();
        }

        public string DateFormat { get; set; }
        public Stream DocumentTemplate { get; set; }
        public Stream RecipientTemplate { get; set; }
    }
}
