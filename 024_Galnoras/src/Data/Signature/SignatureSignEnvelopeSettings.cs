/*
 * Holds authentication data and a comment, both as strings, for an envelope signing step.
 */
namespace Galnoras.Data.Signature
{
    public class SignatureSignEnvelopeSettings
    {
        public SignatureSignEnvelopeSettings() { }

        public string AuthData { get; set; }

        public string Comment { get; set; }
    }
}
