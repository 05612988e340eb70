/*
 * Envelope states with explicit values. Draft is -1, Annotation to Archived run 0 to 6, and
 * Scheduled is 99.
 */
namespace Galnoras.Data.Signature
{
    public enum EnvelopeStatus
    {
        Draft = -1,
        Annotation = 0,
        Inprogress = 1,
        Expired = 2,
        Canceled = 3,
        Failed = 4,
        Completed = 5,
        Archived = 6,
        Scheduled = 99
    }
}
