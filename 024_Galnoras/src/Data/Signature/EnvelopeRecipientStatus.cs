/*
 * Recipient states. Expired and None are negative, and the others run from Waiting 0 to Signed 4.
 */
namespace Galnoras.Data.Signature
{
    public enum EnvelopeRecipientStatus
    {
        Expired = -2,
        None = -1,
        Waiting = 0,
        Notified = 1,
        Delegated = 2,
        Rejected = 3,
        Signed = 4
    }
}
