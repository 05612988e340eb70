/*
 * Holds authentication data, a comment and an email, all strings, for a form signing step.
 */
namespace Galnoras.Data.Signature
{
    public class SignatureSignFormSettings
    {
        public SignatureSignFormSettings() { }

        public string AuthData { get; set; }

        public string Comment { get; set; }

        public string Email { get; set; }
    }
}
