/*
 * Envelope audit actions with explicit values, mostly spaced by ten from CreateEnvelope 10 to
 * EmailEnvelopeFailed 230. The Email-prefixed actions start at 150.
 */
namespace Galnoras.Data.Signature
{
    public enum SignatureEnvelopeAuditLogActionType
    {
        CreateEnvelope = 10,
        DocumentAdded = 20,
        DocumentRemoved = 30,
        RecipientAdded = 40,
        RecipientRemoved = 50,
        FieldAdded = 60,
        FieldRemoved = 70,
        DocumentSigned = 80,
        DocumentDownloaded = 90,
        DocumentViewed = 100,
        ArchiveEnvelope = 110,
        RestartEnvelope = 120,
        /// <summary>
        /// The value 125 fits between RestartEnvelope 120 and SendEnvelope 130 without shifting any
        /// other value.
        /// </summary>
        CancelEnvelope = 125,
        SendEnvelope = 130,
        SignEnvelope = 140,
        EmailEnvelopeSend = 150,
        EmailEnvelopeSign = 160,
        EmailEnvelopeDecline = 170,
        EmailEnvelopeComplete = 180,
        EmailEnvelopeReminder = 190,
        EmailEnvelopeStepExpire = 200,
        EmailEnvelopeExpire = 210,
        RetrySignEnvelope = 220,
        EmailEnvelopeFailed = 230
    }
}
