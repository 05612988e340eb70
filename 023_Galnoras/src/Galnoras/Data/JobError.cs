/*
 * Records an error code and an expected format against a job and an original document, keyed by
 * both ids.
 */
namespace Galnoras.Data
{
    public class JobError
    {
        public decimal JobId { get; set; }
        public decimal OriginalDocumentId { get; set; }
        public int ErrorCode { get; set; }
        public string ExpectedFormat { get; set; }

        public virtual Document Document { get; set; }
        public virtual Job Job { get; set; }
    }
}
