/*
 * Email template kinds numbered implicitly from 1 in declared order, so FormSignedTemplate is 11.
 * Inserting a member renumbers every member after it, including values passed around as int
 * templateType.
 */
namespace Galnoras.Data.Signature
{
    public enum SignatureEmailTemplateType
    {
        EnvelopeSentOwnerTemplate = 1,
        EnvelopeSentOtherTemplate,
        EnvelopeCompletedTemplate,
        EnvelopeSignedTemplate,
        EnvelopeCancelledTemplate,
        EnvelopeDeclinedTemplate,
        EnvelopeFailedTemplate,
        EnvelopeExpiredTemplate,
        EnvelopeStepExpiredTemplate,
        EnvelopeRecipientReminderTemplate,
        FormSignedTemplate
    }
}
