/*
 * Sends signature emails, one method per event. The envelope events are sent, signed, declined,
 * completed, reminder, step expiry, envelope expiry, cancel and failure. The form events are a
 * signed form and a participant validation code.
 */
using Galnoras.Data;
using Galnoras.Data.Domain.Document;
using Galnoras.Data.Domain.Signature;
using Galnoras.Data.Signature;
using Galnoras.Security;
using Galnoras.Utils;
using Galnoras.Utils.IO.Serialization;
using Galnoras.Utils.Json;
using Galnoras.Utils.Config;
using Galnoras.Storage;
using System.Net.Mail;
using Galnoras.Utils.Parameter;
using StructureMap;
using Galnoras.Threading;
using Galnoras.Utils.IO;

namespace Galnoras.Signature
{
    public interface ISignatureEmailSender
    {
        /// <summary>
        /// isNewUser is the only optional flag in this contract and defaults to false.
        /// </summary>
        void SendEnvelope(SignatureEnvelopeRecipient recipient, SignatureEnvelope envelope, bool isNewUser = false);
        /// <summary>
        /// Takes two recipients, the one being mailed and the signer. DeclineEnvelope follows the
        /// same pair shape with a decliner.
        /// </summary>
        void SignEnvelope(SignatureEnvelopeRecipient recipient, SignatureEnvelopeRecipient signer, SignatureEnvelope envelope);
        void DeclineEnvelope(SignatureEnvelopeRecipient recipient, SignatureEnvelopeRecipient decliner, SignatureEnvelope envelope);
        void CompletedEnvelope(SignatureEnvelopeRecipient recipient, SignatureEnvelope envelope);
        void SendReminderToRecipient(SignatureEnvelopeRecipient recipient, SignatureEnvelope envelope);
        void SendStepExpire(SignatureEnvelopeRecipient recipient, SignatureEnvelope envelope);
        /// <summary>
        /// Takes only the envelope, unlike every other envelope method here.
        /// </summary>
        void SendEnvelopeExpire(SignatureEnvelope envelope);
        void CancelEnvelope(SignatureEnvelopeRecipient recipient, SignatureEnvelope envelope);
        void FailedEnvelope(SignatureEnvelopeRecipient recipient, SignatureEnvelope envelope);
        void SignedForm(SignatureFormParticipant participant);
        void FormParticipantValidationCode(SignatureFormParticipant participant);
    }
}
