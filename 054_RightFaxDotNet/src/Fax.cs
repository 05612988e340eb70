/*
 * Extends the web API Document with a temporary file path and a record time string. The
 * constructor sets Id, Comments, UniqueId and both new strings to empty rather than null; with
 * empty Comments, FaxStatus.GetFaxStatus reports a new fax as free. The read-only My* properties
 * expose Document fields under separate names.
 */
using Fax.WebApi;

namespace RightFaxDotNet
{
    public class Fax: Document
    {
        public Fax()
        {
            base.Id = string.Empty;
            base.Comments = string.Empty;
            base.UniqueId = string.Empty;
            this.TempFilePath = string.Empty;
            this.FaxRecordDateTime = string.Empty;
        }

        public string TempFilePath { get; set; }

        public string FaxRecordDateTime { get; set; }
        
        //WebApi DocumentId compatibility
        public string MyId { get => base.Id; }
        public string MyUniqueId { get => base.UniqueId; }
        /// <summary>
        /// Returns the value of the first tag named FromFaxNumber, or an empty string when Tags is
        /// null or no tag has that name.
        /// </summary>
        public string MyFromFaxNumber
        {
            get
            {
                string fromFaxNumber = "";
                if (base.Tags != null)
                {
                    Tag fromFaxNumberTag = base.Tags.Find(tag => tag.Name == "FromFaxNumber");

                    if (fromFaxNumberTag != null)
                    {
                        fromFaxNumber = fromFaxNumberTag.Value;
                    }
                }

                return fromFaxNumber;
            }
        }

        public string MyToFaxNumber { get => base.DidDnis; }
        public string MyDestination { get => base.Destination; }
        public int MyPageCount { get => base.PageCount; }
    }
}
