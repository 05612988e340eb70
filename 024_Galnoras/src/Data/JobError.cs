/*
 * Records an error code and expected format for one original document of a job, with links to
 * both.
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
